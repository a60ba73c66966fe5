/*
 * Fills a PvP profile card from a player's data: name, CP, win percentage, points, country flag
 * and ship avatar. The rank frame, medal and star count all come from the level that RoomManager
 * computes from PvP points. ClearData puts the card into a placeholder state with "..." text, an
 * unknown flag and a coroutine that cycles the avatar sprites until SetData stops it. The
 * animation flag and the stored coroutine handle let StartAnimateAvatar restart the cycle without
 * running two copies.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PvPPlayerProfile : MonoBehaviour {

    public ImageChange rankLayout;
    public ImageChange medal;
    public ImageChange[] stars;

    public ImageChange avata;
    public Image flagCountry;
    public Text nickname;
    public Text cp;
    public Text win;
    public Text pvpPoint;

    bool mAvatarAnimateEnable;
    Coroutine mIChangeAvatar;

    public void SetData (PvPPlayerData playerData) {
        nickname.text = playerData.name;
        cp.text = playerData.cp.ToString ();
        win.text = playerData.winPercent.ToString ();
        pvpPoint.text = playerData.pvpPoint.ToString();
        
        flagCountry.sprite = TSingleton<FlagManager>.Instance.GetCountryFlag(playerData.countryCode);
        ChangeAvatar(playerData.ownedShip);

        ChangeRankLayout(playerData.pvpPoint);
        SetActiveStar(playerData.pvpPoint);
        UpdateMedal(playerData.pvpPoint);
        // Ends any placeholder cycle started by ClearData, which would otherwise overwrite the
        // ship avatar on its next tick.
        StopAnimateAvatar();
    }

    /// <summary>
    /// Keeps the first 10 characters. Shorter names are returned unchanged.
    /// </summary>
    public static string SubStringName(string name)
    {
        if (name.Length > 10)
        {
            name = name.Substring(0, 10);
        }
        return name;
    }

    public void ClearData () {
        nickname.text = "...";
        cp.text = "...";
        win.text = "...";
        pvpPoint.text = "...";
        // -1 is the value ChangeRankLayout maps straight to frame 0, without asking RoomManager
        // for a level.
        ChangeRankLayout (-1);
        SetActiveStar (0);
        UpdateMedal(0);
        StartAnimateAvatar ();
        flagCountry.sprite = TSingleton<FlagManager>.Instance.GetCountryFlag("unknown");
    }

    public void StopAnimateAvatar () {
        mAvatarAnimateEnable = false;
        if (mIChangeAvatar != null) {
            StopCoroutine (mIChangeAvatar);
        }
    }

    public void StartAnimateAvatar () {
        mAvatarAnimateEnable = true;
        if (mIChangeAvatar != null) {
            StopCoroutine (mIChangeAvatar);
        }
        mIChangeAvatar = StartCoroutine (IChangeAvatar (0.1f));
    }

    void UpdateMedal (int pvpPoint) {
        int levelPlayer = RoomManager.GetLevelPvP (pvpPoint);
        // Three levels share one medal: levels 1 to 3 give medal 0, levels 4 to 6 give 1, and
        // level 7 gives 2.
        int medalLevel = (levelPlayer - 1) / 3;
        medal.ChangeImageUI (medalLevel);
    }

    IEnumerator IChangeAvatar (float speed) {
        int index = 0;
        // The flag is checked only after each wait and image change. Clearing it mid-wait would
        // still allow one more change, so StopAnimateAvatar also stops the coroutine directly.
        while (mAvatarAnimateEnable) {
            yield return new WaitForSeconds (speed);
            avata.ChangeImageUI (index);
            index++;
            // Wraps to the first sprite after the last one: with 4 sprites the index runs 0, 1, 2,
            // 3, 0.
            if (index == avata.listSprite.Length) {
                index = 0;
            }

        }
    }

    // Cứ 3 mức sẽ update một lần
    void SetActiveStar (int pvpPoint) {
        int player = RoomManager.GetLevelPvP (pvpPoint);
        // Gives 1 to 3 stars within each group of 3 levels. Stars beyond that count are hidden.
        int numStar = ((player - 1) % 3) + 1;
        // Level 5 gives (4 % 3) + 1 = 2, so stars 0 and 1 are shown with image 0.
        for (int i = 0; i < stars.Length; i++) {
            stars[i].gameObject.SetActive (i < numStar);
            if (i < numStar) {
                stars[i].ChangeImageUI (0);
            }
        }
    }

    void ChangeRankLayout (int pvpPoint) {
        if (pvpPoint != -1) {
            int levelPlayer = RoomManager.GetLevelPvP (pvpPoint);
            int levelRank = (levelPlayer - 1) / 3;
            rankLayout.ChangeImageUI (levelRank);
        } else {
            rankLayout.ChangeImageUI (0);
        }
    }

    /// <summary>
    /// Besides setting the avatar to the ship index, this resets the rank frame to image 0. The
    /// real rank therefore has to be applied afterwards, as SetData does with ChangeRankLayout.
    /// </summary>
    void ChangeAvatar (int shipIndex) {
        int levelRank = 0;
        avata.ChangeImageUI (shipIndex);
        rankLayout.ChangeImageUI (levelRank);
    }
}
