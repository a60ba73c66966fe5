// Part of the scene table (Scenes.cs): the daily gift, quest, achievement, VIP, gift code and
// service parts of Home, and the Gift, DailyTask, Achivement and Vip scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Home's service menu, quest screen, shortcut buttons, gift launcher and reward claim.</summary>
    static void HomeDaily()
    {
        Canvas canvas = Object.FindObjectOfType<Canvas>();
        UIService service = Child<UIService>(canvas, "UIService");
        service.gameObject.AddComponent<Canvas>();
        service.gameObject.SetActive(false);
        Child<Button>(canvas, "btnService").onClick.AddPersistentListener(service, "Show");

        // The quest screen, opened over Home; its button carries the quest badge.
        UIQuest quest = Object.FindObjectOfType<UIQuest>();
        Quests(quest, false);
        Button open = Child<Button>(canvas, "btnQuest");
        open.onClick.AddPersistentListener(quest.gameObject, "SetActive", "true");
        Object.FindObjectOfType<HomeController>().notiQuest = Child<Transform>(open, "notiQuest").gameObject;
        Child<Button>(quest, "btnCloseQuest").onClick.AddPersistentListener(quest.gameObject, "SetActive", "false");
        quest.gameObject.SetActive(false);

        // The shortcuts to the DailyTask, Achivement and Vip screens, with the task and achievement badges.
        ButtonController task = Shortcut(canvas, ButtonController.Method.DailyTask, "dailyTaskButton");
        task.gameObject.AddComponent<DailyTaskController>().notification = Badge(task, "notification");
        ButtonController achievement = Shortcut(canvas, ButtonController.Method.Achiverment, "achievementButton");
        Object.FindObjectOfType<AchivementNotiController>().noti = Badge(achievement, "noti");
        Shortcut(canvas, ButtonController.Method.Vip, "vipButton");

        // Message, gift and subscription buttons start hidden; a sprite per subscription offer.
        Giftcontrol launcher = Object.FindObjectOfType<Giftcontrol>();
        launcher.btnMessage = Badge(launcher, "btnMessage").AddComponent<Button>();
        launcher.btnGift = Badge(launcher, "btnGift").AddComponent<Button>();
        launcher.btnSubscription = Badge(launcher, "btnSubscription").AddComponent<Button>();
        launcher.btnSubscription.gameObject.AddComponent<Image>();
        launcher.listSubs = Sprites("subscription", 3).ToList();
        RewardClaim();
    }

    static ButtonController Shortcut(Component parent, ButtonController.Method method, string name)
    {
        ButtonController button = ColliderButton<ButtonController>(parent, name);
        button.methodName = method;
        return button;
    }

    /// <summary>A hidden object under parent (a badge, or a button shown later).</summary>
    static GameObject Badge(Component parent, string name)
    {
        GameObject go = Child<Transform>(parent, name).gameObject;
        go.SetActive(false);
        return go;
    }

    /// <summary>The reward screen's claim button (on its result panel) and skip button (on its animation).</summary>
    static void RewardClaim()
    {
        UIRewardAll reward = Object.FindObjectOfType<UIRewardAll>();
        Child<Button>(reward.uiRewardResult.transform, "btnClaimReward").onClick.AddPersistentListener(reward, "ClickClaim");
        Child<Button>(reward.uiReward.transform, "btnSkip").onClick.AddPersistentListener(reward, "ClickSkipAnim");
    }

    /// <summary>What a screen of the quest or VIP set holds: camera, back key, wallet, reward screen, canvas.</summary>
    static Canvas MenuScreen()
    {
        Camera();
        Add<EventBackButton>("EventBackButton").type = 1;
        Add<GoldInapp>("GoldInapp");
        RewardAll();
        RewardClaim();
        return Add<Canvas>("Canvas");
    }

    static void DailyTask()
    {
        Quests(Child<UIQuest>(MenuScreen(), "UIQuest"), false);
    }

    static void Achivement()
    {
        Quests(Child<UIQuest>(MenuScreen(), "UIQuest"), true);
    }

    /// <summary>The quest screen: the daily quest and achievement tabs with their badges, one tab open.</summary>
    static void Quests(UIQuest quest, bool achievements)
    {
        quest.btnDailyTask = Child<Button>(quest, "btnDailyTask");
        quest.btnAchievement = Child<Button>(quest, "btnAchievement");
        quest.btnDailyTask.gameObject.AddComponent<Image>();
        quest.btnAchievement.gameObject.AddComponent<Image>();
        quest.notiDailyQuest = Badge(quest.btnDailyTask, "noti");
        quest.notiAchievement = Badge(quest.btnAchievement, "noti");
        quest.panelDailyTask = DailyQuests(quest).gameObject;
        quest.panelAchievement = Achievements(quest).gameObject;
        quest.panelDailyTask.SetActive(!achievements);
        quest.panelAchievement.SetActive(achievements);
    }

    /// <summary>Six quest rows (Go, Claim or Done each) and the milestone rewards for 1, 3 and 5 quests done.</summary>
    static UIDailyQuest DailyQuests(Component parent)
    {
        UIDailyQuest daily = Child<UIDailyQuest>(parent, "UIDailyQuest");
        daily.listQuest = Many<QuestItem>(daily, "quest", 6).ToList();
        for (int i = 0; i < 6; i++)
        {
            QuestItem row = daily.listQuest[i];
            row.txtNameQuest = Child<Text>(row, "txtNameQuest");
            row.imgProgress = Child<Image>(row, "imgProgress");
            row.btnClaim = ClaimButton(row, "btnClaim", daily, "ClickClaimItemQuest", i + 1);
            row.txtClaim = Child<Text>(row.btnClaim, "txtClaim");
            row.animClaim = row.btnClaim.GetComponent<Animator>();
        }
        // Each milestone stays shut until its count of quests is done.
        daily.btnClaimStep1 = ClaimButton(daily, "btnClaimStep1", daily, "ClickClaimDailyQuest", 1);
        daily.btnClaimStep3 = ClaimButton(daily, "btnClaimStep3", daily, "ClickClaimDailyQuest", 3);
        daily.btnClaimStep5 = ClaimButton(daily, "btnClaimStep5", daily, "ClickClaimDailyQuest", 5);
        daily.txtClaimStep1 = Child<Text>(daily.btnClaimStep1, "txtClaimStep1");
        daily.txtClaimStep3 = Child<Text>(daily.btnClaimStep3, "txtClaimStep3");
        daily.txtClaimStep5 = Child<Text>(daily.btnClaimStep5, "txtClaimStep5");
        daily.txtGoldReward1 = Label(daily.btnClaimStep1, "txtGoldReward1", "500");
        daily.txtGoldReward3 = Label(daily.btnClaimStep3, "txtGoldReward3", "1500");
        daily.txtCrystalReward3 = Label(daily.btnClaimStep3, "txtCrystalReward3", "1");
        daily.txtGoldReward5 = Label(daily.btnClaimStep5, "txtGoldReward5", "1");
        daily.txtCrystalReward5 = Label(daily.btnClaimStep5, "txtCrystalReward5", "1");
        daily.vip = Badge(daily, "vip");
        daily.txtQuestComplete = Child<Text>(daily, "txtQuestComplete");
        daily.questCompleted = Many<Animator>(daily, "questCompleted", 5, typeof(Image)).Select(a => a.gameObject).ToList();
        foreach (GameObject mark in daily.questCompleted) mark.SetActive(false);
        return daily;
    }

    /// <summary>A button with its look and a still animator, calling method(argument) of target when tapped.</summary>
    static Button ClaimButton(Component parent, string name, Component target, string method, int argument)
    {
        Button button = Child<Button>(parent, name);
        button.gameObject.AddComponent<Image>();
        button.gameObject.AddComponent<Animator>().enabled = false;
        button.interactable = false;
        button.onClick.AddPersistentListener(target, method, argument.ToString());
        return button;
    }

    static Text Label(Component parent, string name, string text)
    {
        Text label = Child<Text>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>The 19 achievement rows: title, progress, crystals, six stars and the claim button.</summary>
    static AchivementController Achievements(Component parent)
    {
        AchivementController controller = Child<AchivementController>(parent, "AchivementController");
        controller.sprBgDialog = Sprites("dialog", 6);
        controller.listAchivement = Many<AchivementModel>(controller, "achievement", 19);
        for (int i = 0; i < 19; i++)
        {
            AchivementModel row = controller.listAchivement[i];
            row.index = i;
            row.btnGet = Child<Button>(row, "btnGet");
            row.btnGet.gameObject.AddComponent<Image>();
            row.btnGet.gameObject.AddComponent<ImageChange>().listSprite = Sprites("btnGet", 2);
            row.imgDone = Badge(row, "imgDone");
            row.listStar = Enumerable.Range(0, 6).Select(s => Badge(row, "star" + s)).ToArray();
            row.stampV6 = Badge(row, "stampV6");
            row.imgDialog = Many<Image>(row, "imgDialog", 3);
        }
        return controller;
    }

    /// <summary>The VIP screen: a reward button per VIP level, the help popup and the points that end each level.</summary>
    static void Vip()
    {
        Canvas canvas = MenuScreen();
        VipController vip = Add<VipController>("VipController");
        vip._pointVipMax = new[] { 1, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000 };
        for (int i = 1; i <= 10; i++)
        {
            CollectVip collect = Switch(ColliderButton<CollectVip>(vip, "vip" + i), 3);
            collect.vipIndex = i;
            collect.imgChange = collect.GetComponent<ImageChange>();
            Child<Text>(collect, "title");
        }
        UIDialogHelpVip help = Child<UIDialogHelpVip>(canvas, "UIDialogHelpVip");
        help.gameObject.AddComponent<Canvas>();
        help.gameObject.SetActive(false);
        Child<Button>(canvas, "btnHelpVip").onClick.AddPersistentListener(help, "Show");
    }

    /// <summary>The gift screen: the title, three shown amounts with their art, and the art of each set 1 reward (by id).</summary>
    static void Gift()
    {
        ManagerGift gift = Child<ManagerGift>(MenuScreen(), "ManagerGift");
        gift.Tit = Child<Text>(gift, "Tit");
        gift.data1 = Many<Text>(gift, "data", 3);
        gift.sprite1 = Many<Image>(gift, "sprite", 3);
        gift._set1 = Sprites("set1-", 15).Select(s => new InforSet1 { _sprite = s }).ToArray();
    }
}
