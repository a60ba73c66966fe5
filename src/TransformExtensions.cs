using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Sets the world rotation's z angle, keeping x and y.
    /// </summary>
    public static void SetEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 angles = transform.eulerAngles;
        angles.z = z;
        transform.eulerAngles = angles;
    }
}
