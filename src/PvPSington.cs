using UnityEngine;

/// <summary>
/// Lazy scene singleton. It reuses an instance already in the scene, otherwise it creates a
/// persistent GameObject named after the type.
/// </summary>
public class PvPSington<T> : Photon.PunBehaviour where T : Photon.PunBehaviour
{

    private static T _instance;
    // Static Getter
    public static T Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed instance as missing, so a new
            // one is found or created.
            if (_instance == null)
            {
                // Try to find instance in scene
                _instance = FindObjectOfType<T>();

                // Create new instance it it's missing
                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    go.name = "[" + typeof(T).Name + "]";
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
