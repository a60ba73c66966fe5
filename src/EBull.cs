using UnityEngine;

/// <summary>
/// Enemy shot from the "BullEnemy" pool. It falls straight down at speed, which the shooter sets
/// after spawning, and goes back to the pool when it reaches the floor below the screen or hits
/// the player.
/// </summary>
public class EBull : MonoBehaviour
{
    public float speed;

    private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    void Update()
    {
        mTransform.Translate(Vector3.down * Time.deltaTime * speed);
        if (mTransform.position.y <= -6.5f) HitFlore();
    }

    public void HitFlore()
    {
        PoolUtils.Despawn(mTransform, 0);
    }
}
