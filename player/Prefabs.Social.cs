// Part of the prefab table (Prefabs.cs): the Facebook popups and the friend's avatar on the level map.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    /// <summary>The invite rewards: a claim button and a gold picture per milestone (1, 3, 10, 20 friends).</summary>
    static UILoginFBReward LoginFBReward()
    {
        UILoginFBReward reward = Popup<UILoginFBReward>();
        reward.listBtnClaim = Scenes.Many<Button>(reward, "btnClaim", 4, typeof(Image)).ToList();
        reward.listImgClaim = reward.listBtnClaim.Select(b => b.GetComponent<Image>()).ToList();
        reward.listImgGold = Scenes.Many<Image>(reward, "imgGold", 4).ToList();
        return reward;
    }

    /// <summary>A friend's profile: a look per ship.</summary>
    static UIProfileFriend ProfileFriend()
    {
        UIProfileFriend profile = Popup<UIProfileFriend>();
        profile.listSpaceship = Scenes.Sprites("ship", 15).ToList();
        return profile;
    }

    /// <summary>A friend's avatar over a level: tapped for the profile (or the list when several), its picture the first child.</summary>
    static void FriendAvatar(GameObject go)
    {
        go.AddComponent<Canvas>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<EventClickButton>();
        Scenes.Child<Image>(go.transform, "picture");
    }
}
