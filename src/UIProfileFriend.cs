/*
 * Shows a Facebook friend's stats in a popup. Show fills the texts and the spaceship image from a
 * Friends record. It also starts an asynchronous Graph API request, and the popup opens before the
 * picture arrives; the result later replaces the avatar sprite.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UIProfileFriend : SingletonPopup<UIProfileFriend>
{
	public Image imgAvatar;
	public Text txtName;
	public Text txtCampaign;
	public Text txtEndless;
	public Image imgSpaceship;
	public Text txtLimit;
	public Text txtPower;
	public Text txtCombat;
	public Button btnClose;
	public List<Sprite> listSpaceship;

	void Start()
	{
		btnClose.onClick.AddListener(delegate { ClickClose(); });
	}

	void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI (GAMESTATE.SOUND_CLICK);
		Hide();
	}

	public void Show(Friends friend)
	{
		Setimagewithid(friend.id);
		string name = friend.name;
		if(friend.name.Length > 16)
		{
			name = friend.name.Substring(0, 16);
		}
		txtName.text = name;
		txtEndless.text = "" + friend.highWaveEndless;
		txtCampaign.text = friend.level + "";

		// This raises bestSpaceship to at least 3 on the record itself. The sprite index is one
		// less, so 3 selects listSpaceship[2]. Power adds 10 plus any excess over 3: power 5 with
		// ship 4 shows 16.
		if (friend.bestSpaceship < 3)
		{
			friend.bestSpaceship = 3;
		}
		imgSpaceship.sprite = listSpaceship[friend.bestSpaceship - 1];
		txtLimit.text = "" + (friend.limit + 10);
		txtPower.text = "" + (friend.power + 10 + friend.bestSpaceship - 3);
		txtCombat.text = friend.combatPower + "000";

		this.Show();
	}

	public void Setimagewithid(string id)
	{
		FB.API(Getpicture(id, 128, 128), HttpMethod.GET, delegate (IGraphResult result)
		{
			if (result.Error != null)
			{
				return;
			}
			if (result.Texture == null)
			{
				return;
			}
			if (result.Texture != null)
			{
				// The sprite rectangle assumes the returned texture is at least 128 by 128.
				imgAvatar.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
			}
		});
	}

	public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
	{
		string querystring = string.Format("/{0}/picture", facebookID);
		string param = width != null ? "&width=" + width.ToString() : "";
		param += height != null ? "&height=" + height.ToString() : "";
		param += type != null ? "&type=" + type : "";
		if (onlyURL) param += "&redirect=false";
		// Getpicture(id, 128, 128) returns "/id/picture?g&width=128&height=128".
		if (param != "")
		{
			querystring += "?g" + param;
		}
		return querystring;
	}
}
