using UnityEngine;

/// <summary>
/// Singleton for one scene: Instance is the scene's copy, or null when the scene has none. Nothing
/// is created and nothing is kept across scene loads.
/// </summary>
public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            // A subclass with its own Awake never runs the one below, so the scene is searched.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this as T;
    }
}
