/*
 * Covers a scene load with a fade. The image goes from clear to opaque in 0.3 seconds, the scene
 * loads, and then the image fades back out in 0.3 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SceneTransitionController : BaseController
{
    public Image TransitionImage;

    public override void Awake()
    {
        base.Awake();
        TransitionImage = GetComponent<Image>();
    }

    public void LoadScene(string sceneName)
    {
        TransitionImage.color = new Color(1, 1, 1, 0);

        TransitionImage.DOFade(1, .3f).OnComplete(() =>
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
            TransitionImage.DOFade(0, .3f);
        });
    }
}
