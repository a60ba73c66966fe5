/*
 * Acts as a Facebook login button: a press plays the SoundClick sound if that object is found,
 * then starts FBManager's login. Update hides the object on the first frame FB.IsLoggedIn is true,
 * and check limits that to once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class NewBottonleaderboard : MonoBehaviour
{

    bool check;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (FB.IsLoggedIn)
        {
            if (!check)
            {
                gameObject.SetActive(false);
                check = true;
            }
        }
    }

    void OnMouseDown()
    {


        if (GameObject.Find("SoundClick") != null)
        {
            GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
        }

        FBManager.Instance.OnLoginClick(null);

    }

    IEnumerator abc()
    {
        yield return new WaitForSeconds(1.0f);
        gameObject.SetActive(false);
    }
}
