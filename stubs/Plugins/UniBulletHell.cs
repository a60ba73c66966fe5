// Stand-in for Uni Bullet Hell's UbhSingletonMonoBehavior<T>, UbhTimer and UbhSpaceship: the
// timer keeps its own clock that stops while paused; a spaceship's explosion puts its explosion
// prefab where the ship is.
using UnityEngine;

public class UbhSingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    /// <summary>The scene's instance, or a new one in the scene.</summary>
    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>();
            if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

public class UbhTimer : UbhSingletonMonoBehavior<UbhTimer>
{
    bool pausing;
    float clock;

    /// <summary>The game's frame time, or 0 while paused.</summary>
    public float deltaTime
    {
        get { return pausing ? 0f : Time.deltaTime; }
    }

    /// <summary>Seconds run on the timer's own clock, which stops while paused.</summary>
    public float time
    {
        get { return clock; }
    }

    public void Pause()
    {
        pausing = true;
    }

    public void Resume()
    {
        pausing = false;
    }

    void Update()
    {
        clock += deltaTime;
    }
}

public class UbhSpaceship : MonoBehaviour
{
    /// <summary>Set by the prefab table; with none, the explosion shows nothing.</summary>
    public GameObject explosionPrefab;

    public void Explosion()
    {
        if (explosionPrefab != null) Instantiate(explosionPrefab, transform.position, transform.rotation);
    }
}
