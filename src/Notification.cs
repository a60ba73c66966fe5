using UnityEngine;
using Firebase;
using Firebase.Database;

/// <summary>
/// Scene component holding a Firebase dependency status, unavailable by default.
/// </summary>
public class Notification : MonoBehaviour
{
    private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    // Start is called before the first frame update
    void Start()
    {
    }

    void InitializeFirebase()
    {
    }
}
