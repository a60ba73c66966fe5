/*
 * Drives one campaign level-select button. Start compares the highest unlocked level saved under
 * "Level" with this item's level to choose the locked or unlocked look. It then highlights and
 * scrolls to either the recommended level or the current level, and spawns a star display fed from
 * the saved "PassCampaign" value for this level. Update pulses the highlight's alpha. After a
 * Facebook login, once friend data exists, it places a friend avatar above the button, whose
 * picture comes from a Graph API request. A click stores the difficulty; for an unlocked level it
 * also sets GameManager.levelScene and opens the item popup.
 */
using DG.Tweening;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    /// <summary>
    /// Working copy of the image colour; img only receives it from Update while isFade is set, so
    /// items that are not highlighted keep their original alpha.
    /// </summary>
    Color color;
    public int level;
    bool isFade;
    Image img;
    public GameObject obMove, star;
    private AsyncOperation checkLoad;
    public Sprite deActive, activeSprite;
    Text mesh;
    /// <summary>
    /// Ensures the friend lookup runs once per item, even when no friend is found.
    /// </summary>
    bool checkAvata;
    List<Friends> friend;
    GameObject avataFriend;
    private Transform mTransform;
    private Button btnLevel;
    /// <summary>
    /// False for locked levels; ClickLevel returns before starting the level.
    /// </summary>
    bool active = true;
    /// <summary>
    /// Direction of the alpha pulse: +1 rising, -1 falling.
    /// </summary>
    int x = +1;
    void Awake()
    {
        mTransform = this.transform;
        btnLevel = this.gameObject.GetComponent<Button>();
        btnLevel.onClick.AddListener(delegate { ClickLevel(); });
    }
    void Start()
    {
        mesh = GetComponentInChildren<Text>();
        img = GetComponent<Image>();
        color = img.color;

        color.a = 0.3f;
        var level_index = PlayerPrefs.GetInt("Level", 1);
        // A level above the highest unlocked one is locked, shows no number, and gets its
        // PassCampaign value reset to 0, so its star display later receives 0.
        if (level_index < level)
        {
            img.sprite = deActive;
            mesh.text = string.Empty;
            active = false;
            PlayerPrefs.SetInt("PassCampaign" + level, 0);
        }
        else
        {
            img.sprite = activeSprite;
            mesh.text = level + string.Empty;
            mesh.color = Color.white;
        }

         // After returning from a level, the recommended level is highlighted instead of the
         // current one. The flag is cleared, so only the first matching item uses it.
         if (ItemManager.isBackSelectLV)
        {
            if (level == ItemManager.levelShowRecommend)
            {
                color.a = 1;
                isFade = true;
                if (level > 4)
                {
                    if (mTransform.parent.localPosition.y <= 0)
                    {

                        // The parent jumps halfway and then tweens the rest over 2 s: an item at
                        // local y 1000 puts the parent at y -5, then moves it to -10.
                        mTransform.parent.position = new Vector3(mTransform.parent.position.x, (mTransform.localPosition.y * -1 / 200), mTransform.parent.position.z);
                        mTransform.parent.DOMoveY(mTransform.localPosition.y * -1 / 100, 2f).SetEase(DG.Tweening.Ease.OutQuad);
                    }
                }
                ItemManager.isBackSelectLV = false;
            }
        }
        else if (PlayerPrefs.GetInt("Level", 1) == level)
        {
            // The current level's PassCampaign value is reset to 0 unless it is the maximum level.
            if (level != SyncDataUtil.MAX_LEVEL)
                PlayerPrefs.SetInt("PassCampaign" + level, 0);
            color.a = 1;
            isFade = true;
            if (level > 4)
            {
                mTransform.parent.position = new Vector3(mTransform.parent.position.x, (mTransform.localPosition.y * -1 / 200), mTransform.parent.position.z);
                mTransform.parent.DOMoveY(mTransform.localPosition.y * -1 / 100, 2f).SetEase(DG.Tweening.Ease.OutQuad);
            }
        }
        GameObject starObj = Instantiate(star, mTransform.position, Quaternion.identity) as GameObject;
        starObj.transform.SetParent(mTransform, false);
        starObj.transform.localPosition = new Vector3(0, -15, 0);
        // With no saved value, the star display receives 1.
        starObj.GetComponent<StarOfLevel>().Show(PlayerPrefs.GetInt("PassCampaign" + level, 1));
    }
    void ShowFriend()
    {
        // Friend popups open only when no other popup is on the stack.
        if (PopupManager.Instance.popupStacks.Count == 0)
        {
            SingletonPopup<UIProfileFriend>.Instance.Show(friend[0]);
        }
    }

    void ShowListFriend()
    {
        if (PopupManager.Instance.popupStacks.Count == 0)
        {
            Singleton<GroupFriendsView>.Instance.Show(friend);
        }
    }
    void Update()
    {
        if (isFade)
        {
            // Alpha changes by 2 per second and turns around near 1 and 0.4; it starts at 0.3, so
            // it first rises.
            color.a += Time.deltaTime * x * 2;
            if (color.a >= 0.99f)
            {
                x = -1;
            }
            if (color.a <= 0.399f)
            {
                x = +1;
            }
            img.color = color;
        }
        if (Facebook.Unity.FB.IsLoggedIn == true && checkAvata == false && GAMESTATE.fr.Count > 0 && obMove != null)
        {
            // friend[0] supplies both the avatar picture and the single-friend profile popup.
            friend = Singleton<GAMESTATE>.Instance.GetFriendByLevel(level);
            if (friend != null)
            {
                avataFriend = Instantiate(obMove, mTransform.position, Quaternion.identity) as GameObject;
                Setimagewithid(friend[0].id);
                avataFriend.transform.SetParent(mTransform, false);
                avataFriend.transform.localPosition = new Vector3(0, 200, 0);
                // With several friends, the avatar opens the group list, and a second copy of
                // obMove is laid over it at (10, 210) with its collider off and sorting order 1,
                // so it cannot catch clicks.
                if (friend.Count > 1)
                {
                    avataFriend.GetComponent<EventClickButton>().OnClickButton += ShowListFriend;
                    GameObject obCount = Instantiate(obMove, mTransform.position, Quaternion.identity) as GameObject;
                    obCount.GetComponent<Collider2D>().enabled = false;
                    obCount.transform.SetParent(mTransform, false);
                    obCount.transform.localPosition = new Vector3(10, 210, 0);
                    obCount.GetComponent<Canvas>().sortingOrder = 1;
                }
                else
                {
                    avataFriend.GetComponent<EventClickButton>().OnClickButton += ShowFriend;
                }
            }
            checkAvata = true;
        }
    }

    public void ClickLevel()
    {
        // The saved value defaults to 1 and is capped at 2 (3 becomes 2). It is stored before the
        // locked check, so clicking a locked level still changes the global difficulty.
        int difficultLevel = PlayerPrefs.GetInt("PassCampaign" + level, 1);
        GameManager.difficultLevelCampaign = difficultLevel;
        if (GameManager.difficultLevelCampaign > 2)
        {
            GameManager.difficultLevelCampaign = 2;
        }

        // The click sound plays for locked levels too.
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (!active)
            return;

        GoPlayScene();
    }

    void GoPlayScene()
    {
        GameManager.levelScene = level;
        // Starting level 1 from this screen turns the tutorial flag off.
        if (GameManager.levelScene == 1)
        {
            TSingleton<GameContext>.Instance.isTutorial = false;
        }
        SingletonPopup<UICustomItem>.Instance.Show(false);
    }
    public void Setimagewithid(string id)
    {
        // Requests a 128 x 128 picture. An error is logged and the request ends; a missing texture
        // is only logged. Otherwise the sprite goes onto the avatar's first child.
        FB.API(Getpicture(id, 128, 128), HttpMethod.GET, delegate (IGraphResult result)
        {
            if (result.Error != null)
            {
                Debug.LogError(result.Error + ": for friend " + id);
                return;
            }
            else if (result.Texture == null)
            {
                Debug.Log("LoadFriendImg: No Texture returned");
            }
            else
            {
                if ((Texture2D)result.Texture != null)
                {
                    avataFriend.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = Sprite.Create(result.Texture,
                    new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
                }
            }
        });
    }
    /// <summary>
    /// Builds a Graph path "/{id}/picture". Each option given adds "&amp;name=value" after a "?g"
    /// prefix: width and height 128 give "/{id}/picture?g&amp;width=128&amp;height=128". With no
    /// options, the bare path is returned.
    /// </summary>
    public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {

        string url = string.Format("/{0}/picture", facebookID);

        string query = width != null ? ("&width=" + width.ToString()) : string.Empty;
        query += height != null ? ("&height=" + height.ToString()) : string.Empty;
        query += type != null ? ("&type=" + type) : string.Empty;
        query += onlyURL ? "&redirect=false" : string.Empty;

        if (query != string.Empty)
            url += ("?g" + query);

        return url;
    }
}
