/*
 * Spins the camera around the world origin on the z axis while the game is playing, and can snap
 * it back to the pose recorded in Awake.
 */
using UnityEngine;

public class CameraManager : BaseController
{
    Vector3 OriginPosition;
    Quaternion OriginRotation;

    public float PlanetSpeed = 10;

    public override void Awake()
    {
        MainController.CameraManager = this;
        OriginPosition = transform.localPosition;
        OriginRotation = transform.localRotation;
    }

    public override void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (MainController.GameController.IsPlaying)
        {
            // PlanetSpeed is in degrees per second, so 10 gives one full turn every 36 s.
            transform.RotateAround(Vector3.zero, Vector3.forward, PlanetSpeed * Time.deltaTime);
        }
    }

    public void ResetCamera()
    {
        transform.localPosition = OriginPosition;
        transform.localRotation = OriginRotation;
    }
}
