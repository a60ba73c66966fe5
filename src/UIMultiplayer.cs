/*
 * Multiplayer menu: Start wires the ranking, 1vs1 and 1vs3 buttons. It asks for a player name when
 * there is no Facebook login and no usable saved name. Each mode button plays a click, stops if
 * RoomManager.CheckConnection fails, sets ItemManager.maxPlayer to the match size and then opens
 * the matching popup. The help buttons show a rules dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Localization;

public class UIMultiplayer : MonoBehaviour {
    public Button btnPVPRanking;
    [Header("1vs1")]
    public Button btnQuickMatch1vs1, btnCreate1vs1, btnJoin1vs1, btnHelp1vs1;
    [Header("1vs3")]
    public Button btnQuickMatch1vs3, btnHelp1vs3;

    void Start () {
        this.btnPVPRanking.onClick.AddListener(() =>{
            ClickPVPRanking();
        });
        this.btnQuickMatch1vs1.onClick.AddListener(()=>{
            ClickQuickMatch1vs1();
        });
        this.btnCreate1vs1.onClick.AddListener(()=>{
            ClickCreate1vs1();
        });
        this.btnJoin1vs1.onClick.AddListener(()=>{
            ClickJoin1vs1();
        });
        this.btnHelp1vs1.onClick.AddListener(()=>{
            ClickHelp(twoPlayer: true);
        });
        this.btnQuickMatch1vs3.onClick.AddListener(()=>{
            ClickQuickMatch1vs3();
        });
        this.btnHelp1vs3.onClick.AddListener(()=>{
            ClickHelp(twoPlayer: false);
        });   
        
        if (!SingletonGame<FBManager>.Instance.isLogin)
        {
            // Both an empty saved name and the literal "NoName" count as no name; a Facebook login
            // skips this prompt entirely.
            if (PlayerPrefs.GetString("NameUser", string.Empty) == string.Empty || PlayerPrefs.GetString("NameUser", string.Empty) == "NoName")
            {
                SingletonPopup<UIInputName>.Instance.Show();
            }
        }
    }

    private void ClickPVPRanking()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if(!RoomManager.CheckConnection())
        {
            return;
        }
        WaitScene.Instance.LoadScene("PvPRanking");
    }

    private void ClickQuickMatch1vs1()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if(!RoomManager.CheckConnection())
        {
            return;
        }
        // maxPlayer is changed only after the connection check passes, so a failed check keeps the
        // previous value; quick match, create and join all use 2.
        ItemManager.maxPlayer = 2;
        // The same popup serves quick match and room creation, told apart by isCreate.
        SingletonPopup<UIQuickPlay1vs1>.Instance.Show(isCreate: false);
    }

    private void ClickCreate1vs1()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if(!RoomManager.CheckConnection())
        {
            return;
        }
        ItemManager.maxPlayer = 2;
        SingletonPopup<UIQuickPlay1vs1>.Instance.Show(isCreate: true);
    }

    private void ClickJoin1vs1()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if(!RoomManager.CheckConnection())
        {
            return;
        }
        ItemManager.maxPlayer = 2;
        SingletonPopup<UIDialogJoin>.Instance.Show();
    }

    private void ClickQuickMatch1vs3()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if(!RoomManager.CheckConnection())
        {
            return;
        }
        // 1vs3 means four players in the room.
        ItemManager.maxPlayer = 4;
        SingletonPopup<UIQuickPlay1vs3>.Instance.Show();
    }

    private void ClickHelp(bool twoPlayer)
    {   
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // twoPlayer selects the 1vs1 help text; false shows the 1vs3 text, which passes "X" as an
        // extra argument to GetLocalizedValue.
        if(twoPlayer)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_each_type_pvp_double));
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_each_type_pvp_x4, "X"));
        }
    }
}
