/*
 * Slides a friend's profile panel into view and fills it with the friend's name, high wave, level,
 * best ship icon, and derived limit, power and combat power. The avatar is fetched from the
 * Facebook Graph picture endpoint. Hide snaps the panel back to the position saved in Start, and
 * checkShow stays true for half a second longer until SetDefault clears it.
 */
using UnityEngine;
using DG.Tweening;
using Facebook.Unity;
using System.Collections.Generic;
public class ProfileFriendView : Singleton <ProfileFriendView>
{
    public SpriteRenderer avata;
    public TextMesh txtName;
    public TextMesh txtHighWave;
    public TextMesh txtLevel;
    public ImageChange bestSpaceship;

    public TextMesh txtLimit;
    public TextMesh txtPower;
    public TextMesh txtCombatPower;
    public EventClickButton btnClose;
    public bool checkShow = false;
    Vector3 savePosition;

    void Start()
    {
        // Hide restores this saved position, so Start must run before the panel is shown or
        // hidden. The close button is wired to Hide here.
        savePosition = this.transform.position;
        btnClose.OnClickButton += Hide;
    }
    public void Hide()
    {
        this.transform.position = savePosition;
        Invoke("SetDefault", 0.5f);
    }
    void SetDefault()
    {
        checkShow = false;
    }
    public void Show(Friends friend)
    {
        checkShow = true;
        // Tweens only the Y coordinate to 0 over 0.3 s. Hide restores the position instantly.
        transform.DOMoveY(0, 0.3f).SetEase(Ease.OutQuad);
        Setimagewithid(friend.id);
        string _name = friend.name;
        // Names longer than 16 characters are cut to 16 for display only; the friend object keeps
        // the full name.
        if (friend.name.Length > 16)
        {
            _name = friend.name.Substring(0, 16);
        }
        txtName.text = _name;
        txtHighWave.text = "" + friend.highWaveEndless;
        txtLevel.text = friend.level + string.Empty;
        {
            // Raises bestSpaceship to at least 3 on the friend object itself, so later lines use
            // the raised value. The icon index is one less, so 3 gives image 2.
            if (friend.bestSpaceship < 3)
                friend.bestSpaceship = 3;
            bestSpaceship.ChangeImage(friend.bestSpaceship - 1);
        }

        // Shown values are offsets: the limit shows limit + 10, and power shows power + 10 plus
        // ships beyond 3 (power 2 with best ship 5 shows 14). Combat power gets "000" appended as
        // text, so 12 shows "12000".
        txtLimit.text = "" + (friend.limit+10);
        txtPower.text = "" + (friend.power + 10 + friend.bestSpaceship-3);
        txtCombatPower.text = friend.combatPower +"000";
    }
    public void Show(List<Friends> friend)
    {

    }
    public void Setimagewithid(string id)
    {
      // The callback runs after the request returns, not during Show. On an error or a missing
      // texture, the previous sprite stays.
      FB.API(Getpicture(id, 128, 128), HttpMethod.GET, delegate (IGraphResult result)
        {
            if (result.Error != null)
            {

                Debug.LogError(result.Error.ToString()+": for friend "+id);
                return;
            }
            if (result.Texture == null)
            {
                Debug.Log("LoadFriendImg: No Texture returned");
                return;
            }
            if (result.Texture != null)
            {
                // The sprite rect covers 128×128 pixels with a centred pivot, matching the size
                // requested above.
                avata.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f)); //creates a sprite from a texture provided in the response from FB
            }
            return;
        });
    }

/// <summary>
/// Builds a Graph path such as "/{id}/picture?g&amp;width=128&amp;height=128". Each optional
/// parameter is appended only when given, and with none the path has no query part.
/// </summary>
public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        string query = string.Format("/{0}/picture", facebookID);
        string q = width != null ? "&width=" + width.ToString() : string.Empty;
        q += height != null ? "&height=" + height.ToString() : string.Empty;
        q += type != null ? "&type=" + type : string.Empty;
        if (onlyURL)
        {
            q += "&redirect=false";
        }
        if (q != string.Empty)
        {
            query += ("?g" + q);
        }
        return query;
    }
}
