/*
 * Loading popup with an optional message and a spinning image.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupLoading : BasePopup {

    public TMP_Text LoadingText;
    public Image LoadingImage;

    public override void Awake()
    {
        base.Awake();
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 5 degrees per frame, so the speed follows the frame rate: 300 degrees a second at
        // 60 fps.
        LoadingImage.transform.eulerAngles += Vector3.back * 5;
    }

    public void Show(string loadText = "")
    {
        base.Show();
        LoadingText.text = loadText;
    }
}
