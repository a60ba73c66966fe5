/*
 * Spins the object about its local z axis at speedRoll degrees per second, starting each time it
 * is enabled from its current rotation.
 */
using UnityEngine;

public class RollObject : MonoBehaviour
{
    private bool roll;
    private Vector3 tmp;
    private Transform mTransform;
    public float speedRoll;

    void Awake()
    {
        mTransform = transform;
    }

    void OnEnable()
    {
        roll = true;
        tmp = transform.localRotation.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        if (roll)
        {
            tmp.z += Time.deltaTime * speedRoll;
            mTransform.localRotation = Quaternion.Euler(tmp);
        }
    }
}
