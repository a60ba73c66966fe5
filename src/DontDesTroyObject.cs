/*
 * Keeps its GameObject alive across scene loads from Start onward.
 */
using UnityEngine;

public class DontDesTroyObject : MonoBehaviour {
    void Start(){
        DontDestroyOnLoad(this.gameObject);
    }
}
