using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ManagerLD : MonoBehaviour {
	
	public leaderboad[] listLD;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Both list loaders are empty here; the filled versions live in demo.
    /// </summary>
    public void loadlistall() {
	}
	public void loadlistfre() {
	}


}
