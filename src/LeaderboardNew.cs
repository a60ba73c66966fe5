/*
 * On a click released over this object's collider, plays the SoundClick object's sound if one
 * exists. It then loads the NewLeaderBoard scene when Facebook login is active, otherwise it shows
 * NewBotton.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Localization;

public class LeaderboardNew : MonoBehaviour
{

    public GameObject NewBotton;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnMouseUpAsButton()
    {
        if (GameObject.Find("SoundClick") != null)
        {
            GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
        }
        if (FB.IsLoggedIn)
        {
            WaitScene.Instance.LoadScene("NewLeaderBoard");
        }
        else
        {
            NewBotton.SetActive(true);
        }
    }


}
