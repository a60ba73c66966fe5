using UnityEngine;

/// <summary>
/// Turns on one slot per endless ranking entry; listUser must have at least as many slots as
/// GAMESTATE.ENDLESS holds.
/// </summary>
public class ControllerEndLess : MonoBehaviour
{
    /// <summary>
    /// Friend game user e
    /// </summary>
    public GameObject[] listUser;
    // Use this for initialization
    void Start()
    {
        int Count = GAMESTATE.ENDLESS.Count;
        for (int i = 0; i < Count; i++)
        {
            listUser[i].SetActive(true);
        }
    }
}
