/*
 * Gives each component type T one shared Instance. The getter returns the cached one, or else
 * finds one in the scene, or else creates a new GameObject that survives scene loads. Awake
 * overwrites the cache, so the component of T that woke most recently becomes Instance.
 */
using UnityEngine;

namespace Localization
{
		public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
		{
				protected static T _instance;

				public static T Instance
				{
						get
						{
								if (_instance == null)
								{
										_instance = Object.FindObjectOfType<T> ();
										if (_instance == null)
										{
												GameObject singletonObject = new GameObject ();
												Object.DontDestroyOnLoad (singletonObject);
												_instance = singletonObject.AddComponent<T> ();
										}
								}
								return _instance;
						}
				}

				protected virtual void Awake ()
				{
						_instance = this as T;
				}
		}
}
