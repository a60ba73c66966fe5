/*
 * Lazily resolves one instance of T per type. It first searches the loaded objects; if none
 * exists, it creates a persistent GameObject named after T and adds T to it.
 */
using UnityEngine;

public class TSingleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				_instance = (T) FindObjectOfType(typeof(T));

				if (_instance == null) {
					GameObject singleton = new GameObject();
					singleton.name = "[" + typeof(T).Name + "]";
					DontDestroyOnLoad(singleton);
					_instance = singleton.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}
