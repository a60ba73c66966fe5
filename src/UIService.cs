/*
 * Service menu popup whose buttons open the daily gift, Facebook invite, fan page, gift code,
 * more-games store page, share and about actions. Every button except About logs a SubMenuAction
 * number from 1 to 7. Sharing needs Facebook publish permission and requests it first when it is
 * missing. The fan page opens in the Facebook app when Android's PackageManager lists it as
 * installed. A static helper turns a sprite into a texture of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DG.Tweening;
using Facebook.MiniJSON;
using Facebook.Unity;

public class UIService : SingletonPopup<UIService>
{
    public Button btnDailyGift, btnInvite, btnFanpage, btnRate, btnGift, btnMore, btnShareGame, btnAbout;

    string shareSubject, shareContent, gameLink, imageName;

    void Start()
    {
        btnDailyGift.onClick.AddListener(ClickDailyGift);
        btnInvite.onClick.AddListener(ClickInviteFacebook);
        btnFanpage.onClick.AddListener(ClickFanpage);
        btnRate.onClick.AddListener(ClickRate);
        btnGift.onClick.AddListener(ClickGiftCode);
        btnMore.onClick.AddListener(ClickMore);
        btnShareGame.onClick.AddListener(ClickShareGame);
        btnAbout.onClick.AddListener(ClickAbout);
    }
    public void Show()
    {
        base.Show(true, false, false);
    }

    private void ClickDailyGift()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.isHome = true;
        SingletonPopup<UIDailyGiftNew>.Instance.Show(HomeController.dayReturn);
        AnalysticManager.Instance.SubMenuAction(1);
    }

    public void ClickInviteFacebook()
    {
        ItemManager.isLoginFBInvite = true;
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UILoginFBReward>.Instance.Show();
        AnalysticManager.Instance.SubMenuAction(2);
    }
    /// <summary>
    /// Walks every installed package through JNI calls and returns true at the first exact
    /// packageName match, or false once the list is exhausted. The AndroidJavaClass calls need the
    /// Android player.
    /// </summary>
    bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject appInfo = PackageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

        int i = appInfo.Call<int>("size");

        for (int j = 0; j < i; j++)
        {
            AndroidJavaObject app = appInfo.Call<AndroidJavaObject>("get", j);
            string appName = app.Get<string>("packageName");
            if (appName.CompareTo(package) == 0)
            {
                return true;
            }
        }

        return false;
    }

    public void ClickFanpage()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // Whether the Facebook app package is installed decides between the app's page URI and the
        // web page.
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/0000000000000000");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
        }
        AnalysticManager.Instance.SubMenuAction(3);
    }

    /// <summary>
    /// Logs analytics and plays the click only; no rating screen is opened here.
    /// </summary>
    public void ClickRate()
    {        
        AnalysticManager.Instance.SubMenuAction(4);
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
    }

    public void ClickGiftCode()
    {
        HomeController.Instance.CheckShowAvatar(true);
        AnalysticManager.Instance.SubMenuAction(5);
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);

        // The gift code popup opens from the hide callback, so it appears only after this popup
        // has closed.
        Hide(delegate {
            SingletonPopup<UIDialogGiftCode>.Instance.Show();
        });
    }
    
    public void ClickMore()
    {
        Debug.Log("+++ ClickMore() : Void");
        ItemManager.isHome = true;
        AnalysticManager.Instance.SubMenuAction(6);
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void ClickShareGame()
    {
        ItemManager.isHome = true;
        // With publish permission the share starts at once. Otherwise the login request runs
        // first, and the same steps follow only when it reports success; a refusal just closes the
        // popup.
        if (FBManager.HavePublishActions)
        {            
            AnalysticManager.Instance.SubMenuAction(7);
            SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
            this.StartCoroutine(ShareScreenshot());
        }
        else
        {
            SingletonGame<FBManager>.Instance.LoginPushlishAction(delegate (bool callback) {
                if (callback)
                {                    
                    AnalysticManager.Instance.SubMenuAction(7);
                    SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
                    this.StartCoroutine(ShareScreenshot());
                }
                else
                {
                    Hide();
                }
            });            
        }        
    }

    public void ClickAbout()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<AboutUs>.Instance.Show();
    }

    IEnumerator ShareScreenshot()
    {
        // Waiting for the end of the frame lets the current frame finish rendering before the
        // share call.
        yield return new WaitForEndOfFrame();

        string strLink = string.Empty;
        strLink = "https://play.google.com/store/apps/details?id=com.example.game&hl=en";
        // Shares a fixed store link with a preview image URL; the callback only logs the error and
        // the raw result.
        FB.ShareLink(new Uri(strLink), string.Empty, string.Empty, new Uri("http://images.example/data/share-image.jpg"), delegate (IShareResult result)
        {
            Debug.Log("Error " + result.Error);
            Debug.Log(result.RawResult);
        });
    }

    /// <summary>
    /// When the sprite covers only part of its texture, as in an atlas, its textureRect pixels are
    /// copied into a new texture of the sprite's size; a 64x64 sprite inside a 512x512 atlas yields
    /// a new 64x64 texture. Otherwise the sprite's own texture object is returned rather than a
    /// copy.
    /// </summary>
    public static Texture2D textureFromSprite(Sprite sprite)
    {
        // Only the widths are compared, so a sprite with the full texture width but a smaller
        // height takes the else branch.
        if (sprite.rect.width != sprite.texture.width)
        {
            Texture2D newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
                                                            (int)sprite.textureRect.y,
                                                            (int)sprite.textureRect.width,
                                                            (int)sprite.textureRect.height);
            newText.SetPixels(newColors);
            newText.Apply();
            return newText;
        }
        else
            return sprite.texture;
    }
}
