using UnityEngine;

/// <summary>
/// Has no behaviour yet. Its Start and Update bodies are empty.
/// </summary>
public class QuestManager : MonoBehaviour {
  

  
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
