using UnityEngine;

/// <summary>
/// Holds references to the music and sound buttons.
/// </summary>
public class Popupsetting : BaseController {

    public ButtonMusic ButtonMusic;
    public ButtonSound ButtonSound;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
