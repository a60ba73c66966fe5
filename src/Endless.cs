/*
 * Fills one row of the endless leaderboard. On Start it reads entry rank - 1 of GAMESTATE.ENDLESS,
 * writes the name, high wave, formatted time and country flag, then asks the Facebook Graph API
 * for the profile picture, which sets the avatar asynchronously when it arrives.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class Endless : MonoBehaviour
{
    public UserEndless thisUser;
    public int rank;
    public Text time;
    public Text highWave;
    public Text name;
    public Image avatar;
    public Image Flag;
    // Use this for initialization
    void Start()
    {
        // rank is 1-based: rank 1 reads the first entry.
        thisUser = GAMESTATE.ENDLESS[rank - 1];
        name.text = thisUser.name;
        highWave.text = thisUser.hightWave.ToString();
        Setimagewithid(thisUser.id);

        time.text = ReturnTime(thisUser.Second);
        Flag.sprite = FlagManager.Instance.GetCountryFlag(thisUser.idCountry);

    }

    /// <summary>
    /// The span is exactly `second` seconds. t.Hours holds only the hours part, so days are left
    /// out: 90061 s (1 day, 1 h, 1 min, 1 s) prints "1:01:01".
    /// </summary>
    public string ReturnTime(int second)
    {
        System.DateTime now = UnbiasedTime.Instance.Now();
        System.TimeSpan t = now.AddSeconds(second) - now;

        string result = string.Format("{0}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        return result;
    }

    public void Setimagewithid(string id)
    {
         FB.API(Getpicture(id, 111, 111), HttpMethod.GET, result =>
         {
             if (result.Error != null)
             {
             Debug.LogError(result.Error + ": for friend " + id);
                 return;
             }
             if (result.Texture == null)
             {
             Debug.Log("LoadFriendImg: No Texture returned");
                 return;
             }

             if (result.Texture != null)
             {
                 // The crop rect assumes the returned texture is at least 111 by 111 pixels, the
                 // size requested above.
                 avatar.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 111, 111), new Vector2(0.5f, 0.5f));

             }


         });
    }


   
   // Returns the url of a user's picture based on their facebook ID.
    public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        // Each present option adds an "&name=value" pair. For example, Getpicture("42", 111, 111)
        // returns "/42/picture?g&width=111&height=111", and with no options it returns
        // "/42/picture".
        string url = string.Format("/{0}/picture", facebookID);
        string query = width != null ? "&width=" + width.ToString() : "";
        query += height != null ? "&height=" + height.ToString() : "";
        query += type != null ? "&type=" + type : "";
        if (onlyURL)
        {
            query += "&redirect=false";
        }
        if (query != "")
        {
            url = url + "?g" + query;
        }
        return url;
    }
}
