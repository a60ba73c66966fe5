// Part of the scene table (Scenes.cs): the endless and boss modes. EndLess plays LevelManager's
// endless waves with three lives and ends on the endless result (the run's time and gold, the high
// wave, the endless board); BossCampaign fights the boss chosen on ChoseLevel's boss tab. ChoseLevel
// gets its endless tab and the boss tab's chest here.
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The endless tab (high wave, best time, milestone chests, play), the boss tab's chest and its pages' boss levels.</summary>
    static void ChoseLevelEndless(UIChooseLevel choose, ChoselevelManager tabs, OnlyBossTypeManager bosses)
    {
        // UIChooseLevel switches the tabs, which open on the campaign: the boss tab (its pages too)
        // and the endless tab start closed. The older collider-button tab switcher is closed like
        // the older pickers: its Start would reopen the campaign over the boss tab after a fight.
        tabs.gameObject.SetActive(false);
        bosses.transform.SetParent(choose.groupBoss.transform, false);
        choose.groupBoss.SetActive(false);
        Transform group = Child<Transform>(choose.transform.parent, "groupEndless");
        choose.groupEndless = group.gameObject;
        group.gameObject.SetActive(false);
        choose.txtDataWave = Child<Text>(group, "txtDataWave");
        choose.txtTimeEndless = Child<Text>(group, "txtTimeEndless");
        choose.btnPlayEndless = Child<Button>(group, "btnPlayEndless");
        // A chest a milestone (20 waves apart): normal chests up to wave 100, then epic ones.
        EndlessReward reward = Child<EndlessReward>(group, "EndlessReward");
        reward.list = Enumerable.Range(0, 10).Select(i => new RewardEndless
        {
            type = i < 5 ? TypeChest.NormalChest : TypeChest.EpicChest,
            value = 1,
            avatar = Resources.Load<Sprite>(i < 5 ? "NormalChest" : "EpicChest"),
        }).ToArray();
        reward.btnClaim = Child<Button>(reward, "btnClaim");
        reward.buttonClaim = reward.btnClaim.gameObject;
        // A page a boss, turned with the arrows; boss levels are every fourth level but 72, which has none.
        bosses.next = ColliderButton<EventClickButton>(bosses, "next");
        bosses.back = ColliderButton<EventClickButton>(bosses, "back");
        for (int i = 0; i < bosses.bossListView.Length; i++) bosses.bossListView[i].lvBoss = (i < 17 ? i + 1 : i + 2) * 4;
        UIRewardBoss chest = Child<UIRewardBoss>(bosses, "uiRewardBoss");
        bosses.uiRewardBoss = chest;
        chest.objReward = Child<Transform>(chest, "objReward").gameObject;
        chest.btnClaim = ColliderButton<EventClickButton>(chest.objReward.transform, "btnClaim");
        chest.txtStar = Child<TextMesh>(chest.objReward.transform, "txtStar");
    }

    static void EndLess()
    {
        PlayScene<GameManager>().endless = true;
        LevelManager waves = Add<LevelManager>("LevelEndless");
        waves.endless = true;
        waves.titleWave = TitleWave(waves.transform);
        // Every tenth wave is a boss, named from level / 4.
        BossNames();
        Ship();
        Interface();
        UIGameplay ui = Object.FindObjectOfType<UIGameplay>();
        ui.endless = true;
        Object.FindObjectOfType<LevelChontroller>().endless = true;
        // The result: time and gold at once, then the high wave, the endless board (a row per
        // entry read, up to 30) and the home and replay buttons.
        UIEndgameController result = Child<UIEndgameController>(ui, "dialogEndless");
        Child<RollNumber>(result, "txtHighWave").highWave = true;
        result.ui = Child<Transform>(result, "ui").gameObject;
        ControllerEndLess board = Child<ControllerEndLess>(result.ui.transform, "ControllerEndLess");
        Endless[] rows = Many<Endless>(board, "row", 30);
        board.listUser = rows.Select(row => row.gameObject).ToArray();
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].rank = i + 1;
            rows[i].gameObject.SetActive(false);
        }
        ui.btnHomeLose.transform.SetParent(result.ui.transform, false);
        ui.btnReplayLose.transform.SetParent(result.ui.transform, false);
        result.ui.SetActive(false);
        ui.dialogEndless = result.gameObject;
        ui.dialogEndless.SetActive(false);
    }

    static void BossCampaign()
    {
        PlayScene<GameManager>().bossCampaign = true;
        // No waves: the boss prefab GameManager loads is the fight, and the wave count stays 0.
        LevelManager waves = Add<LevelManager>("LevelManager");
        waves.endless = true;
        waves.titleWave = TitleWave(waves.transform);
        Ship();
        Interface();
        Child<ModeTxt>(Object.FindObjectOfType<UIGameplay>().uiObj.transform, "ModeTxt");
    }
}
