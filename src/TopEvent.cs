/*
 * Shows one event leaderboard row. Start takes entry top from GAMESTATE.EV, or, when top is 30,
 * builds an entry for the local player from the stored name, id and the LevelEventD and Dcoin
 * preferences. Show writes name, level and coin text, and in leaderboard mode requests the
 * Facebook picture, which arrives later in a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class TopEvent : MonoBehaviour
{
    public EventGame Infor;
    public Image Avatar;
    public Text Name;
    public Text Level;
    public Text Acoin;
	public bool LeaderBoard = true;
    Sprite avatar;
	public int top;

	void Start ()
	{
		// Here top indexes EV directly from zero; 30 is reserved for the local player's own row.
		if (top != 30) {
			Infor = GAMESTATE.EV [top]; 
			Show ();
		} else {
			string _firtname = GAMESTATE.user_firts_name + GAMESTATE.user_last_name;
			Infor = new EventGame(1000, _firtname, GAMESTATE.user_id, PlayerPrefs.GetInt("LevelEventD"), PlayerPrefs.GetInt("Dcoin"));
			Show ();
		}
	}

    void Update ()
    {

    }

    public void Show ()
    {
		// With LeaderBoard false the text is filled but no picture is requested.
		if (LeaderBoard) {
			Name.text = Infor.b;
			Level.text = Infor.d.ToString ();
			Acoin.text = Infor.e.ToString ();
			Setimagewithid (Infor.c);
		} else {
			Name.text = Infor.b;
			Level.text = Infor.d.ToString ();
			Acoin.text = Infor.e.ToString ();
		}
    }

    public void Setimagewithid (string id)
    {
        // On error the callback logs and stops; a returned texture is cut to a 100 by 100 sprite
        // from its bottom-left corner and kept on the Image and in avatar.
        FB.API(Getpicture(id, 111, 111), HttpMethod.GET, delegate (IGraphResult result)
       {
           if (result.Error != null)
           {
               Debug.LogError(result.Error + ": for friend " + id);
               return;
           }
           if (result.Texture == null)
           {
               Debug.Log("LoadFriendImg: No Texture returned");
           }

           if (result.Texture != null)
           {

               Sprite ava = Sprite.Create(result.Texture, new Rect(0f, 0f, 100, 100), new Vector2(0.5f, 0.5f));
               this.Avatar.sprite = ava;
               this.avatar = ava;
           }

       });
    }

   

    /// <summary>
    /// Same builder as the leaderboard row: id X with 111 and 111 gives
    /// "/X/picture?g&amp;width=111&amp;height=111".
    /// </summary>
    public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        string url = string.Format("/{0}/picture", facebookID);
        string query = width != null ? "&width=" + width.ToString() : "";
        query += height != null ? "&height=" + height.ToString() : "";
        query += type != null ? "&type=" + type : "";
        query += onlyURL ? "&redirect=false" : "";
        if (query != "")
            url += ("?g" + query);
        return url;
    }

    
}
