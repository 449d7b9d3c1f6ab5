using UnityEngine;

/// <summary>
/// A rocket flies along its up axis, pulled toward the planet, and blows a hole where it meets the
/// planet outside the holes already there; one that meets nothing is gone after a few seconds.
/// </summary>
public class Rocket : BaseController
{
    public float LifeTime = 6f;

    private Vector3 m_Velocity;

    public override void Start()
    {
        m_Velocity = transform.up * MainController.IncrementalManager.GetSpeedMultiplier();
        Destroy(gameObject, LifeTime);
    }

    void Update()
    {
        Vector3 position = transform.position;
        m_Velocity -= position.normalized * (MainController.IncrementalManager.GetGravityMultiplier() * Time.deltaTime);
        position += m_Velocity * Time.deltaTime;
        transform.position = position;

        if (IsInsidePlanet(position) && !IsInsideHole(position))
        {
            MainController.HoleManager.RegisterExplode(position, DataManager.Instance.CurrentPowerParam.Value);
            Destroy(gameObject);
            enabled = false;
        }
    }

    private bool IsInsidePlanet(Vector3 position)
    {
        CircleCollider2D planet = MainController.GameController.PlanetParentObject.GetComponentInChildren<CircleCollider2D>();
        return planet != null && Vector3.Distance(position, planet.transform.position) <= planet.radius * planet.transform.lossyScale.x;
    }

    private bool IsInsideHole(Vector3 position)
    {
        foreach (GameObject hole in MainController.HoleManager.m_HolesInstantiate)
        {
            // The list keeps the holes of levels already cleared, which are destroyed.
            if (hole == null)
            {
                continue;
            }
            float radius = hole.transform.localScale.x * hole.GetComponent<CircleCollider2D>().radius;
            if (Vector3.Distance(position, hole.transform.position) < radius)
            {
                return true;
            }
        }
        return false;
    }
}
