/*
 * Holds one leaderboard row. show copies profile.n, d, b, c, k, f, g, h and e into public fields,
 * writes four of them to TextMesh labels, and requests the Facebook avatar. show2 displays
 * whatever the public fields already hold. Start blanks the labels first, so a row stays empty
 * until one of these is called.
 */
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
public class leaderboad : MonoBehaviour {


    public int score;
    public string username;
    public int sumstart;
    public int highwave;
    public string id;
    public int level;
    public string power;
    public string limit;
    public string powercombat;
    public int spaceship;
    public TextMesh name;
    public TextMesh star;
    public TextMesh Endlesss;
    public TextMesh Level;
    public SpriteRenderer avatar;
    public Sprite ava;
    public User profile = new User();

	
	// Use this for initialization
	void Start () {
       
        name.text = string.Empty;
        star.text = string.Empty;
        Endlesss.text = string.Empty;
        Level.text = string.Empty;
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void show2()
    {
        name.text = username;
        star.text = sumstart.ToString();
        Endlesss.text = highwave.ToString();
        Level.text = level.ToString();
        Setimagewithid(id);
    }
    /// <summary>
    /// A null profile only logs a message; labels keep their previous text.
    /// </summary>
    public void show()
    {
        if (profile != null)
        {
            username = profile.n;
            sumstart = profile.d;
            highwave = profile.b;
            level = profile.c;
            id = profile.k;
             limit = profile.f.ToString();
             power  = profile.g.ToString();
             spaceship = profile.h;
             // e is scaled by ten before it becomes text: 7 becomes "70".
             powercombat  = (profile.e * 10).ToString();


            name.text = username;
            star.text = sumstart.ToString();
            Endlesss.text = highwave.ToString();
            Level.text = level.ToString();
            Setimagewithid(id);
        }
        else
        {
            UnityEngine.Debug.Log("gai tri NUll");
        }
       
    }
    public void Setimagewithid(string id)
    {
        // Requests a 111 x 111 picture. The sprite takes the 100 x 100 area from the texture's
        // bottom-left corner.
        FB.API(Getpicture(id, 111, 111), HttpMethod.GET, delegate (IGraphResult result)
        {
            if (result.Error != null)
            {
                UnityEngine.Debug.LogError(result.Error + ": for friend " + id);
                return;
            }
            else if (result.Texture == null)
            {
                UnityEngine.Debug.Log("LoadFriendImg: No Texture returned");
            }
            else
            {
                if ((Texture2D)result.Texture != null)
                {
                    var sprite1 = Sprite.Create(result.Texture,
                     new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
                    avatar.sprite = sprite1;
                    // ava keeps a reference to the same sprite that was given to avatar.
                    ava = sprite1;
                }
            }
        });
    }

    /// <summary>
    /// Path format matches LevelItem.Getpicture: "/{id}/picture", plus "?g" and "&amp;name=value"
    /// for each option given.
    /// </summary>
    public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {

        string url = string.Format("/{0}/picture", facebookID);

        string query = width != null ? ("&width=" + width.ToString()) : string.Empty;
        query += height != null ? ("&height=" + height.ToString()) : string.Empty;
        query += type != null ? ("&type=" + type) : string.Empty;
        query += onlyURL ? "&redirect=false" : string.Empty;

        if (query != string.Empty)
            url += ("?g" + query);

        return url;
    }
}
