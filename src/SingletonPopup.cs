/*
 * Gives each popup type a static instance that is looked up on first use. The getter first
 * searches the scene. If none is found, it uses an existing PopupManager or creates and preloads
 * one, has the manager instantiate the prefab for T, and then searches again.
 */
using UnityEngine;

public class SingletonPopup<T> : BasePopup where T : BasePopup
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (SingletonPopup<T>._instance == null)
            {
                SingletonPopup<T>._instance = FindObjectOfType<T>();
                if (SingletonPopup<T>._instance == null)
                {
                    PopupManager manager = FindObjectOfType<PopupManager>();
                    if (manager == null)
                    {
                        manager = PopupManager.Instance;
                        manager.Preload();
                    }
                    manager.LoadPrefab<T>();
                    SingletonPopup<T>._instance = FindObjectOfType<T>();
                }
            }

            return SingletonPopup<T>._instance;
        }
    }
}
