// Part of the prefab table (Prefabs.cs): the loadout's campaign parts, which its endless form
// (UICustomItem.Show(true)) hides. The endless waves and boss mode's bosses are the level, wave and
// boss prefabs of Prefabs.Gameplay.cs, under the names LevelManager and GameManager give them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    /// <summary>The level title, and the difficulty, reward and star requirement at the bottom.</summary>
    static void CustomItemCampaign(UICustomItem custom)
    {
        custom.titleCampaign = Scenes.Child<Transform>(custom, "titleCampaign").gameObject;
        custom.txtLevelCampaign = Scenes.Child<Text>(custom.titleCampaign.transform, "txtLevelCampaign");
        Transform bottom = Scenes.Child<Transform>(custom, "botContentCampaign");
        custom.botContentCampaign = bottom.gameObject;
        custom.imgMode = Scenes.Child<Image>(bottom, "imgMode");
        custom.btnBack = Scenes.Child<Button>(bottom, "btnBack");
        custom.btnNext = Scenes.Child<Button>(bottom, "btnNext");
        custom.txtGoldAward = Scenes.Child<Text>(bottom, "txtGoldAward");
        custom.txtGoldAwardBonus = Scenes.Child<Text>(bottom, "txtGoldAwardBonus");
        custom.starRequire = Scenes.Child<Transform>(bottom, "starRequire").gameObject;
        custom.txtRequire = Scenes.Child<Text>(custom.starRequire.transform, "txtRequire");
    }
}
