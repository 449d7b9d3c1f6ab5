using UnityEngine;

/// <summary>
/// Small math for the 2D play field.
/// </summary>
public static class MathHelper
{
    /// <summary>
    /// The z rotation that turns an object's up axis from that position to the world origin.
    /// </summary>
    public static Quaternion Look2DCenter(Vector3 position)
    {
        return Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(position.x, -position.y) * Mathf.Rad2Deg));
    }
}
