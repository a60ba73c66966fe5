/*
 * Entry controller for the tournament screen. Start reads the user id and the stored nickname,
 * shows a loading message, and half a second later initialises TournamentHandler. After that, each
 * state change the handler raises hides the loading overlay and every panel, stores the levels
 * sent with the state, and shows the one panel that matches the state. The leaderboard button
 * switches to a separate scene.
 */
using UnityEngine;
using ElbeRix;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Localization;
using CrossAdPlugin;

namespace ElbeRix
{
    public class TournamentManager : MonoBehaviour
    {
        public OnGoingTournament tournamentOnGoingUI;
        public OnRewardingTournament tournamentOnRewardUI;
        public OnWaitNextTournament tournamentWaitNextUI;
        public GameObject tournamentEndUI;

        public bool createDatabase = false;
        public bool newPlayer = false;

        public Text loading;

        /// <summary>
        /// Backend root passed to TournamentHandler.Init together with the user id and nickname.
        /// </summary>
        public const string FIREBASE_URL = "https://tournament-db.example/";
        string id = string.Empty;
        /// <summary>  
        // 昵称
        /// </summary>  
        public string nickname = string.Empty;

        void OnEnable()
        {
            TournamentHandler.Instance.OnTournamentStateChange += OnTournamentStateChange;
            // Floating cross-promotion ads are hidden each time this screen is enabled.
            CrossAdsManager.Instance.HideFloatAds();
        }

        void OnDisable()
        {
            TournamentHandler.Instance.OnTournamentStateChange -= OnTournamentStateChange;
        }

        // Use this for initialization
        void Start()
        {
            RenbeTia.GetOrRandomUserId(ref id);
            // Read under "NameUser", a different key from the "nickname" key used by
            // GetOrRandomUserName.
            nickname = PlayerPrefs.GetString ("NameUser", "NoName");
            if (createDatabase)
            {
                ShowLoading(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_create_database));
            }
            else
            {
                ShowLoading(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.title_loading_tournament));
            }

            // Invoke finds the method by name, so renaming InitTournament breaks this call without
            // a compile error.
            Invoke("InitTournament", 0.5f);
        }

        void InitTournament()
        {
            TournamentHandler.Instance.Init(FIREBASE_URL, id, nickname, createDatabase);
        }

        void OnTournamentStateChange(EventState state, UITourInfo info)
        {
            Debug.Log("OnTournamentStateChange to : " + state);
            HideLoading();
            // Every panel is cleared first, so only the panel chosen below is visible after each
            // event.
            HideAllUI();
            if (info != null)
            {
                // Levels are replaced only when the event carries info; a null info keeps the
                // previous levels.
                Singleton<ItemManager>.Instance.levelsData = info.levelDatas;
            }
            if (state == EventState.OnGoing)
            {
                tournamentOnGoingUI.Show(info);
            }
            else if (state == EventState.OnRewarding)
            {
                tournamentOnRewardUI.Show(info);
            }
            else if (state == EventState.Coming)
            {
                tournamentWaitNextUI.Show();
            }
            else
            {
                // Any state other than the three above shows the end panel.
                tournamentEndUI.SetActive(true);
            }
        }

        public void GetOrRandomUserName()
        {
            // Does nothing when a nickname is already set. Otherwise it uses the stored "nickname"
            // value, or creates and stores a random 8-character name, so later calls return the
            // same name.
            if (string.IsNullOrEmpty(nickname) == true)
            {
                nickname = PlayerPrefs.GetString("nickname", string.Empty);
                if (string.IsNullOrEmpty(nickname) == true)
                {
                    nickname = StringUtils.RandomString(8);
                    PlayerPrefs.SetString("nickname", nickname);
                }
            }
        }

        void HideAllUI()
        {
            tournamentOnGoingUI.gameObject.SetActive(false);
            tournamentOnRewardUI.gameObject.SetActive(false);
            tournamentWaitNextUI.gameObject.SetActive(false);
            tournamentEndUI.SetActive(false);
        }

        #region events
        /// <summary>
        /// 事件 leaderboard
        /// </summary>
        public void OnLeaderBoardClick()
        {
            SceneManager.LoadScene("TourLeaderBoard");
        }
        #endregion

        void ShowLoading(string msg)
        {
            loading.text = msg;
            // The overlay is the text's parent object, so the text must stay a child of it.
            loading.transform.parent.gameObject.SetActive(true);
        }

        void HideLoading()
        {
            loading.transform.parent.gameObject.SetActive(false);
        }
    }
}
