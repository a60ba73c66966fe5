/*
 * Fills one leaderboard row: Start picks the current player, a global-rank entry or a country-rank
 * entry and writes its name, flag and stats into the UI. Rank rows also derive a PvP medal and
 * star count from pvpPoint. The avatar is fetched asynchronously from the Facebook Graph API and
 * kept in ava, which the click handler passes to the profile popup. The current-player row also
 * offers a login button that refreshes name and id after login.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class NewLeaerBoard : MonoBehaviour
{
	/// <summary>
	/// One-based rank; rows index GAMESTATE.USall or UScontry at top - 1, so top must be at least
	/// 1.
	/// </summary>
	public int top;
	public bool Globla;
	/// <summary>
	/// Checked before Globla in Start, so it wins when both are set.
	/// </summary>
	public bool CurrentUser;
	Sprite ava;
	public User user = new User ();
	public Friends fr = new Friends ();
	public Text name;
	public Image avatar;
	public Image Flag;
	public Text Level;
	public Text Star;
	public Text EndLess;
	public List<Image> star;
	public Image medal;
	public Sprite activeStar;
	public Sprite unActiveStar;
	public List<Sprite> typeMedal;
	public Button    loginFB;
	public Button    btnInfoUser;
	void Start ()
	{
		if (CurrentUser) {
			if (FB.IsLoggedIn) {
				loginFB.gameObject.SetActive (false);
			} else {
				loginFB.gameObject.SetActive (true);
			}
			loginFB.onClick.AddListener (ClickLoginFB);
			user = GAMESTATE.Us;
			showFunctionUser ();
			

		} else if (Globla) {
			user = GAMESTATE.USall [top - 1];
			show_function ();
		} else {
			user = GAMESTATE.UScontry [top - 1];
			show_function ();
		}

	}

	void ShowFr ()
	{
		name.text = fr.name;
		Level.text = fr.level.ToString ();
		Star.text = string.Empty;
		EndLess.text = fr.highWaveEndless.ToString ();
		string strUrl = fr.id;
		Setimagewithid (strUrl);
	}

	void show_function ()
	{
		Flag.sprite = FlagManager.Instance.GetCountryFlag (user.idCountry);
		name.text    = user.n;
		Level.text = user.c.ToString ();
		Star.text = user.d.ToString ();
		EndLess.text = user.b.ToString ();

		// Each medal covers three levels: level 5 gives numStar (4 % 3) + 1 = 2 and typeMedalLevel
		// 4 / 3 = 1, the second medal sprite.
		int level = RoomManager.GetLevelPvP (user.pvpPoint);
		int numStar = (level - 1) % 3 + 1;
		int typeMedalLevel = (level - 1) / 3;
		medal.sprite = typeMedal [typeMedalLevel];
		// Only stars up to numStar are switched to activeStar; the rest keep whatever sprite they
		// already have.
		for (int i = 0; i < 3; i++) {
			if (i + 1 <= numStar) {
				star [i].sprite = activeStar;
			}
		}
		string strUrl = user.k;
		Setimagewithid (strUrl);

	}

	void showFunctionUser ()
	{
		Flag.sprite = FlagManager.Instance.GetCountryFlag (user.idCountry);
		name.text    = user.n;
		Level.text = user.c.ToString ();
		Star.text = user.d.ToString ();
		EndLess.text = user.b.ToString ();
		string strUrl = user.k;
		// The current player may have no id before logging in, so the picture request is skipped
		// when it is empty.
		if (!string.IsNullOrEmpty (strUrl)) {
			Setimagewithid (strUrl);

		}

	}

	public void ClickLoginFB ()
	{
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK, false);
		// The callback ignores its bool argument and copies the stored first name and id
		// regardless; the button is hidden right after the request starts, not when it finishes.
		SingletonGame<FBManager>.Instance.OnLoginClick (delegate(bool obj) {
			user.n       = GAMESTATE.user_firts_name;
			user.k         = GAMESTATE.user_id;
			showFunctionUser ();
		});

		loginFB.gameObject.SetActive (false);
	}

	public void Setimagewithid (string id)
	{
		// On error the request logs and stops; otherwise a 111 by 111 sprite is built and kept
		// both on the Image and in ava for the popup.
		FB.API (Getpicture (id, 111, 111), HttpMethod.GET, delegate(IGraphResult result) {
			if (result.Error != null) {
				Debug.LogError (result.Error + ": for friend " + id);
				return;
			}
			if (result.Texture == null) {
				Debug.Log ("LoadFriendImg: No Texture returned");
			}

			if (result.Texture != null) {
				Sprite ava = Sprite.Create (result.Texture, new Rect (0f, 0f, 111, 111), new Vector2 (0.5f, 0.5f));
				this.avatar.sprite = ava;
				this.ava = ava;
			}
		});
	}

	/// <summary>
	/// Query parts each start with "&amp;", so the fixed "?g" prefix keeps the URL well formed: id
	/// X with 111 and 111 gives "/X/picture?g&amp;width=111&amp;height=111".
	/// </summary>
	public static string Getpicture (string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
	{
		string url = string.Format ("/{0}/picture", facebookID);
		string query = width != null ? "&width=" + width.ToString () : string.Empty;
		query += height != null ? "&height=" + height.ToString () : string.Empty;
		query += type != null ? "&type=" + type : string.Empty;
		query += onlyURL ? "&redirect=false" : string.Empty;
		if (query != string.Empty)
			url += ("?g" + query);
		return url;
	}

	void OnMouseUpAsButton ()
	{
		Debug.Log ("userProfile");
		SoundManager.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK, false);
		load ();
	}

	void load ()
	{
		// Other players' rows always open the popup; the current player's row does so only when
		// logged in. ava is null until the picture arrives.
		if (CurrentUser == false) {
			SingletonPopup<UIFriendLeaderboard>.Instance.Show (user, ava);
		} else {
			if (FB.IsLoggedIn) {
				SingletonPopup<UIFriendLeaderboard>.Instance.Show (user, ava);
			}
		}

	}
}
