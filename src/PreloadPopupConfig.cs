/*
 * Scene component that instantiates selected basic popups under the PopupManager object before
 * they are needed. Awake makes the manager persist across scenes and takes its transform as the
 * parent. Start then instantiates each popup whose Preload flag is set. LoadPrefab maps the
 * requested type to its prefab field, the same way PopupManager does for its own list.
 */
using UnityEngine;

public class PreloadPopupConfig : MonoBehaviour
{
    public bool PreloadInfoPopup;
    public InfoPopup InfoPopupPrefab;

    public bool PreloadConfirmPopup;
    public ConfirmPopup ConfirmPopupPrefab;

    public bool PreloadQuestionPopup;
    public QuestionPopup QuestionPopupPrefab;

    public bool PreloadWinPopup;
    public WinPopup WinPopupPrefab;

    public bool PreloadLosePopup;
    public LosePopup LosePopupPrefab;

    public bool PreloadLoaderPopup;
    public Loader LoaderPopupPrefab;

    /// <summary>
    /// Set in Awake before Start uses it, so preloaded popups land under the manager object that
    /// Preload marked DontDestroyOnLoad.
    /// </summary>
    Transform parent;
    void Awake()
    {
        PopupManager.Instance.Preload();
        parent = PopupManager.Instance.transform;
    }

    // Use this for initialization
    void Start()
    {
        PreloadAllConfig();
    }

    /// <summary>
    /// Each flag that is on needs its matching prefab field assigned, since that prefab is
    /// instantiated directly.
    /// </summary>
    void PreloadAllConfig()
    {
        if (PreloadInfoPopup)
        {
            LoadPrefab<InfoPopup>();
        }

        if (PreloadConfirmPopup)
        {
            LoadPrefab<ConfirmPopup>();
        }

        if (PreloadQuestionPopup)
        {
            LoadPrefab<QuestionPopup>();
        }

        if (PreloadWinPopup)
        {
            LoadPrefab<WinPopup>();
        }

        if (PreloadLosePopup)
        {
            LoadPrefab<LosePopup>();
        }

        if (PreloadLoaderPopup)
        {
            LoadPrefab<Loader>();
        }
    }

    public T LoadPrefab<T>() where T : MonoBehaviour
    {
        BasePopup popup = null;
        System.Type type = typeof(T);
        // Only these six popup types are handled; for any other T no branch matches and popup
        // stays null.
        if (type.Equals(typeof(InfoPopup)))
        {
            popup = Instantiate<InfoPopup>(InfoPopupPrefab, parent);
        }

        if (type.Equals(typeof(ConfirmPopup)))
        {
            popup = Instantiate<ConfirmPopup>(ConfirmPopupPrefab, parent);
        }

        if (type.Equals(typeof(QuestionPopup)))
        {
            popup = Instantiate<QuestionPopup>(QuestionPopupPrefab, parent);
        }

        if (type.Equals(typeof(WinPopup)))
        {
            popup = Instantiate<WinPopup>(WinPopupPrefab, parent);
        }

        if (type.Equals(typeof(LosePopup)))
        {
            popup = Instantiate<LosePopup>(LosePopupPrefab, parent);
        }

        if (type.Equals(typeof(Loader)))
        {
            popup = Instantiate<Loader>(LoaderPopupPrefab, parent);
        }

        return popup.GetComponent<T>();
    }
}
