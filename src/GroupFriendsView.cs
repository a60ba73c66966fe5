/*
 * A slide-in panel for up to five friends. Show stores the list, moves the panel to x 0 and
 * requests each friend's 128x128 profile picture from the Facebook Graph API for the matching
 * avatar image. Hide returns the panel to the position saved in Start and clears checkShow half a
 * second later. Start wires Show1 to Show5 to the five listFriend buttons, and each opens the
 * profile popup for its slot only if the list reaches that slot.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Facebook.Unity;

public class GroupFriendsView : Singleton<GroupFriendsView>
{
	public EventClickButton btnClose;
	public bool checkShow;
	private Vector3 savePosition;
	public EventClickButton[] listFriend;
	public Image[] avataList;
	private List<Friends> friends;
	private void Start()
	{
		this.friends = new List<Friends>();
		this.savePosition = base.transform.position;
		this.btnClose.OnClickButton += new EventClickButton.ClickButton(this.Hide);
		this.listFriend[0].OnClickButton += new EventClickButton.ClickButton(this.Show1);
		this.listFriend[1].OnClickButton += new EventClickButton.ClickButton(this.Show2);
		this.listFriend[2].OnClickButton += new EventClickButton.ClickButton(this.Show3);
		this.listFriend[3].OnClickButton += new EventClickButton.ClickButton(this.Show4);
		this.listFriend[4].OnClickButton += new EventClickButton.ClickButton(this.Show5);
	}
	public void Hide()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		// The panel snaps back at once, but checkShow stays true for another 0.5 seconds until the
		// delayed SetDefault call.
		base.transform.position = this.savePosition;
		base.Invoke("SetDefault", 0.5f);
	}
	private void SetDefault()
	{
		this.checkShow = false;
	}
	public void Show1()
	{
		if (this.friends.Count > 0)
		{
			SingletonPopup<UIProfileFriend>.Instance.Show(this.friends[0]);
		}
	}
	public void Show2()
	{
		if (this.friends.Count > 1)
		{
			SingletonPopup<UIProfileFriend>.Instance.Show(this.friends[1]);
		}
	}
	public void Show3()
	{
		if (this.friends.Count > 2)
		{
			SingletonPopup<UIProfileFriend>.Instance.Show(this.friends[2]);
		}
	}
	public void Show4()
	{
		if (this.friends.Count > 3)
		{
			SingletonPopup<UIProfileFriend>.Instance.Show(this.friends[3]);
		}
	}
	public void Show5()
	{
		if (this.friends.Count > 4)
		{
			SingletonPopup<UIProfileFriend>.Instance.Show(this.friends[4]);
		}
	}
	public void Show(List<Friends> friend)
	{
		this.friends = friend;
		this.checkShow = true;
		base.transform.DOMoveX(0f, 0.3f, false).SetEase(Ease.OutQuad);
		// The loop fills at most five avatar slots. Later friends stay in the list without a
		// picture, and slots past a shorter list keep their earlier sprite.
		for (int i = 0; i < friend.Count; i++)
		{
			if (i < 5)
			{
				this.Setimagewithid(friend[i].id, this.avataList[i]);
			}
		}
	}
	public void Setimagewithid(string id, Image img)
	{
		// The reply arrives later in the callback, which captures id and img. Errors and missing
		// textures are only logged and leave the image unchanged.
		FB.API(GroupFriendsView.Getpicture(id, new int?(128), new int?(128), null, false), HttpMethod.GET, delegate(IGraphResult result)
		{
			if (result.Error != null)
			{
				Debug.LogError(result.Error + ": for friend " + id);
			}
			else if (result.Texture == null)
			{
				Debug.Log("LoadFriendImg: No Texture returned");
			}
			else if (result.Texture != null)
			{
				// The sprite rect matches the 128x128 size requested in the path.
				img.sprite = Sprite.Create(result.Texture, new Rect(0f, 0f, 128f, 128f), new Vector2(0.5f, 0.5f));
			}
		}, null);
	}
	public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
	{
		// Example: id 42 with width and height 128 gives /42/picture?g&width=128&height=128. With
		// no options, nothing is appended after /picture.
		string str = string.Format("/{0}/picture", facebookID);
		string str2 = (width == null) ? string.Empty : ("&width=" + width);
		str2 += ((height == null) ? string.Empty : ("&height=" + height));
		str2 += ((type == null) ? string.Empty : ("&type=" + type));
		if (onlyURL)
		{
			str2 += "&redirect=false";
		}
		if (str2 != string.Empty)
		{
			str = str + "?g" + str2;
		}
		return str;
	}
}
