using UnityEngine;

/// <summary>
/// The global name for Localization.Singleton, which holds the behaviour: the scene's instance, or
/// a persistent one created on first use.
/// </summary>
public class Singleton<T> : Localization.Singleton<T> where T : MonoBehaviour
{
}
