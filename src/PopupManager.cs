/*
 * Holds the prefabs of the app's popups and instantiates them on request under a parent transform.
 * Instance returns the manager that last ran Awake, loading the PopupManager resource when there
 * is none. LoadPrefab picks the prefab field matching T, instantiates it, and lifts its sort order
 * above the existing children; SingletonPopup uses it to create missing popups.
 * SequenceHideAllPopup hides only the top entry of popupStacks on each call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour
{
    /// <summary>
    /// Parent for every popup LoadPrefab instantiates; its children's sibling indices also decide
    /// the new popup's sort order.
    /// </summary>
    public Transform parent;
    /// <summary>
    /// One prefab field per popup type. The field for a type must be assigned before LoadPrefab is
    /// asked for that type.
    /// </summary>
    public PopupLoginFB popupLoginFBPrefab;
    public DialogConfirm dialogConfirmPrefab;
    public DialogInapp dialogInappPrefab;
    public StartPackController startpackPrefab;
    public UIService uiServicePrefab;
    public UIDailyGift uiDailyGiftPrefab;
    public UISetting uiSettingPrefab;
    public DialogSaleItem dialogSalePrefab;
    public SpinController spinPrefab;
    public UIPause uiPausePrefab;
    public UICustomItem uiCustomItemPrefab;
    public UIDialogBuyItem uiBuyItemPrefab;
    public UIDialogGiftCode uiGiftCodePrefab;
    public UIDialogMessage uiDialogMessage;
    public UIChooseSpaceship uiChooseSpaceshipPrefab;
    public DialogPauseAds dialogPauseAdsPrefab;
    public UIChooseLanguage uiChooseLangaguePrefab;
    public UIDialogHelpVip uiHelpVipPrefab;
    public UIQuickPlay1vs1 uiQuickPlay1vs1Prefab;
    public UIQuickPlay1vs3 uiQuickPlay1vs3Prefab;
    public UIDialogJoin uiDialogJoinPrefab;
    public UIProfileFriend uiProfileFriendPrefab;
    public UILoginFBReward uiLoginFBRewardPrefab;
    public UIFriendLeaderboard uiFriendLeaderPrefab;
    public UIRecommnedGun uiRecommnedGunPrefab;
    public UIInputName uiInputNamePrefab;
    public UIRentGun uiRentGunPrefab;
    public UIDailyGiftNew uiDailyGiftNewPrefab;
    public UILiveOps uiLiveOpsPrefab;
    public UIRecommendStartpack uiRecommendStartpack;
    public UiLeadeboardEndLess uiLeadboardEndLess;
    public UiSubscription uiSubscription;
    public SavedGamePopup savedGamePopup;
    public AboutUs aboutUsPopup;
    public UIBestSale uiBestSale;
    /// <summary>
    /// Moved under a given parent by AssignTransparentParent and kept alive across scene loads.
    /// </summary>
    public GameObject transparent;
    /// <summary>
    /// Only Count and Peek are read here; the top entry is the popup that SequenceHideAllPopup
    /// hides.
    /// </summary>
    public Stack<BasePopup> popupStacks = new Stack<BasePopup>();

    /// <summary>
    /// Assigned in Awake, so a later Awake on another manager replaces the reference.
    /// </summary>
    private static PopupManager mInstance;

    public static PopupManager Instance
    {
        get
        {
            // LoadResource instantiates the manager prefab; if that prefab is active, its Awake
            // sets mInstance before the return below.
            if (PopupManager.mInstance == null)
            {
                LoadResource<PopupManager>("PopupManager");
            }

            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// Returns any Canvas already in the scene, otherwise instantiates the Canvas resource, which
    /// LoadResource also keeps across scene loads.
    /// </summary>
    Canvas FIndOrLoadCanvas()
    {
        Canvas canvas = FindObjectOfType<Canvas>();
        if (canvas == null)
        {
            canvas = LoadResource<Canvas>("Canvas");
        }

        return canvas;
    }

    /// <summary>
    /// Re-parents the transparent object under the given transform and marks it to survive scene
    /// loads.
    /// </summary>
    void AssignTransparentParent(Transform parent)
    {
        transparent.transform.parent = parent;
        DontDestroyOnLoad(transparent.gameObject);
        if (parent.childCount > 0)
        {
            int minIndex = 0;
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (minIndex > child.GetSiblingIndex())
                {
                    minIndex = child.GetSiblingIndex();
                }
            }

            transparent.transform.SetSiblingIndex(minIndex - 1);
        }
    }

    /// <summary>
    /// Keeps the manager object across scene loads; SingletonPopup calls this right after creating
    /// a manager through Instance.
    /// </summary>
    public void Preload()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Returns true when a popup was on the stack to hide, false when the stack was empty.
    /// </summary>
    public bool SequenceHideAllPopup()
    {
        bool hadPopup = popupStacks.Count > 0;
        if (hadPopup)
            popupStacks.Peek().Hide();

        Debug.Log(popupStacks.Count);
        // On the home screen, once at most one popup is counted after the hide, the avatar is
        // shown again.
        if (ItemManager.isHome && popupStacks.Count <= 1)
        {
            Singleton<HomeController>.Instance.CheckShowAvatar(true);
        }

        return hadPopup;
    }

    public T LoadPrefab<T>() where T : MonoBehaviour
    {
        // T is compared against each prefab type in turn; only a matching branch assigns popup,
        // and an unmatched T leaves it null.
        BasePopup popup = null;
        Type type = typeof(T);
        if (type.Equals(typeof(PopupLoginFB)))
        {
            popup = GameObject.Instantiate<PopupLoginFB>(popupLoginFBPrefab, parent);
        }

        if (type.Equals(typeof(DialogConfirm)))
        {
            popup = GameObject.Instantiate<DialogConfirm>(dialogConfirmPrefab, parent);
        }

        if (type.Equals(typeof(DialogInapp)))
        {
            popup = GameObject.Instantiate<DialogInapp>(dialogInappPrefab, parent);
        }

        if (type.Equals(typeof(StartPackController)))
        {
            popup = GameObject.Instantiate<StartPackController>(startpackPrefab, parent);
        }

        if (type.Equals(typeof(UIService)))
        {
            popup = GameObject.Instantiate<UIService>(uiServicePrefab, parent);
        }

        if (type.Equals(typeof(UIDailyGift)))
        {
            popup = GameObject.Instantiate<UIDailyGift>(uiDailyGiftPrefab, parent);
        }

        if (type.Equals(typeof(UISetting)))
        {
            popup = GameObject.Instantiate<UISetting>(uiSettingPrefab, parent);
        }

        if (type.Equals(typeof(DialogSaleItem)))
        {
            popup = GameObject.Instantiate<DialogSaleItem>(dialogSalePrefab, parent);
        }

        if (type.Equals(typeof(SpinController)))
        {
            popup = GameObject.Instantiate<SpinController>(spinPrefab, parent);
        }

        if (type.Equals(typeof(UIPause)))
        {
            popup = GameObject.Instantiate<UIPause>(uiPausePrefab, parent);
        }

        if (type.Equals(typeof(UICustomItem)))
        {
            popup = GameObject.Instantiate<UICustomItem>(uiCustomItemPrefab, parent);
        }

        if (type.Equals(typeof(UIDialogBuyItem)))
        {
            popup = GameObject.Instantiate<UIDialogBuyItem>(uiBuyItemPrefab, parent);
        }

        if (type.Equals(typeof(UIDialogMessage)))
        {
            popup = GameObject.Instantiate<UIDialogMessage>(uiDialogMessage, parent);
        }

        if (type.Equals(typeof(UIDialogGiftCode)))
        {
            popup = GameObject.Instantiate<UIDialogGiftCode>(uiGiftCodePrefab, parent);
        }

        if (type.Equals(typeof(UIChooseSpaceship)))
        {
            popup = GameObject.Instantiate<UIChooseSpaceship>(uiChooseSpaceshipPrefab, parent);
        }

        if (type.Equals(typeof(DialogPauseAds)))
        {
            popup = GameObject.Instantiate<DialogPauseAds>(dialogPauseAdsPrefab, parent);
        }

        if (type.Equals(typeof(UIChooseLanguage)))
        {
            popup = GameObject.Instantiate<UIChooseLanguage>(uiChooseLangaguePrefab, parent);
        }

        if (type.Equals(typeof(UIDialogHelpVip)))
        {
            popup = GameObject.Instantiate<UIDialogHelpVip>(uiHelpVipPrefab, parent);
        }

        if (type.Equals(typeof(UIQuickPlay1vs1)))
        {
            popup = GameObject.Instantiate<UIQuickPlay1vs1>(uiQuickPlay1vs1Prefab, parent);
        }

        if (type.Equals(typeof(UIQuickPlay1vs3)))
        {
            popup = GameObject.Instantiate<UIQuickPlay1vs3>(uiQuickPlay1vs3Prefab, parent);
        }

        if (type.Equals(typeof(UIDialogJoin)))
        {
            popup = GameObject.Instantiate<UIDialogJoin>(uiDialogJoinPrefab, parent);
        }

        if (type.Equals(typeof(UIProfileFriend)))
        {
            popup = GameObject.Instantiate<UIProfileFriend>(uiProfileFriendPrefab, parent);
        }

        if (type.Equals(typeof(UILoginFBReward)))
        {
            popup = GameObject.Instantiate<UILoginFBReward>(uiLoginFBRewardPrefab, parent);
        }

        if (type.Equals(typeof(UIFriendLeaderboard)))
        {
            popup = GameObject.Instantiate<UIFriendLeaderboard>(uiFriendLeaderPrefab, parent);
        }

        if (type.Equals(typeof(UIRecommnedGun)))
        {
            popup = GameObject.Instantiate<UIRecommnedGun>(uiRecommnedGunPrefab, parent);
        }

        if (type.Equals(typeof(UIInputName)))
        {
            popup = GameObject.Instantiate<UIInputName>(uiInputNamePrefab, parent);
        }

        if (type.Equals(typeof(UIRentGun)))
        {
            popup = GameObject.Instantiate<UIRentGun>(uiRentGunPrefab, parent);
        }

        if (type.Equals(typeof(UIDailyGiftNew)))
        {
            popup = GameObject.Instantiate<UIDailyGiftNew>(uiDailyGiftNewPrefab, parent);
        }

        if (type.Equals(typeof(UILiveOps)))
        {
            popup = GameObject.Instantiate<UILiveOps>(uiLiveOpsPrefab, parent);
        }

        if (type.Equals(typeof(UIRecommendStartpack)))
        {
            popup = GameObject.Instantiate<UIRecommendStartpack>(uiRecommendStartpack, parent);
        }

        if (type.Equals(typeof(UiLeadeboardEndLess)))
        {
            popup = GameObject.Instantiate<UiLeadeboardEndLess>(uiLeadboardEndLess, parent);
        }

        if (type.Equals(typeof(UiSubscription)))
        {
            popup = GameObject.Instantiate<UiSubscription>(uiSubscription, parent);
        }

        if (type.Equals(typeof(SavedGamePopup)))
        {
            popup = GameObject.Instantiate<SavedGamePopup>(savedGamePopup, parent);
        }

        if (type.Equals(typeof(UIBestSale)))
        {
            popup = GameObject.Instantiate<UIBestSale>(uiBestSale, parent);
        }

        if (type.Equals(typeof(AboutUs)))
        {
            popup = GameObject.Instantiate<AboutUs>(aboutUsPopup, parent);
        }

        // Instantiate placed the new popup last under parent, so the highest index is its own.
        // Example: three earlier children plus the new one give indices 0 to 3, so maxIndex is 3
        // and the sort order becomes 5.
        if (parent.childCount > 0)
        {
            int maxIndex = 0;
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (maxIndex < child.GetSiblingIndex())
                {
                    maxIndex = child.GetSiblingIndex();
                }
            }

            popup.ChangeSortOrder(maxIndex + 2);
        }

        // Returns the T component of the new instance, not of the prefab.
        return popup.GetComponent<T>();
    }

    /// <summary>
    /// Instantiates the named Resources prefab and renames it in brackets, so PopupManager becomes
    /// [PopupManager]. It then keeps the object across scene loads and returns its T component.
    /// </summary>
    public static T LoadResource<T>(string name)
    {
        var holder = Instantiate(Resources.Load(name)) as GameObject;
        holder.name = string.Format("[{0}]", name);
        DontDestroyOnLoad(holder);

        return holder.GetComponent<T>();
    }
}
