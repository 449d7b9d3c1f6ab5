/*
 * Startup scene that immediately loads the Boot scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeginController : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(SCENE.BOOT);
    }

}
