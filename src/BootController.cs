/*
 * Loads the Game scene through MainController when this component starts.
 */
using UnityEngine;

public class BootController : BaseController
{

    void Start()
    {
        MainController.LoadScene(SCENE.GAME);
    }
}
