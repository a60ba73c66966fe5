/*
 * Switches a leaderboard screen between friends, global and local tabs through click events. Each
 * click hides all three tab highlight sprites, puts the scroll content back at its starting
 * position, and then shows the chosen tab's sprite. On the friends tab, Update pins the content's
 * y position to a limit that setpoint works out once from the count of GAMESTATE.fr entries. Start
 * must run before any tab click, because it stores the start position and computes that limit.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LeaderBoardManager : Singleton<LeaderBoardManager>
{
    public demo a;
    public EventClickButton friends;
    public EventClickButton global;
    public EventClickButton local;
    public SpriteRenderer spriteFriends;
    public SpriteRenderer spriteGlobal;
    public SpriteRenderer spriteLocal;
    bool check = false;
    public ScrollRect scrollrect;
    /// <summary>
    /// Content position captured in Start; DeactiveAll restores it on every tab switch.
    /// </summary>
    public Vector2 startpoint;
    public Vector2 cu;
    /// <summary>
    /// True only while the friends tab is selected; it gates the clamp in Update.
    /// </summary>
    bool frend;
    bool enable;
    int countfr;
    /// <summary>
    /// Upper bound for content y on the friends tab.
    /// </summary>
    public int clampy;
    // Use this for initialization
    void Start()
    {
        friends.OnClickButton += ClickFriends;
        global.OnClickButton += ClickGlobal;
        local.OnClickButton += ClickLocal;
        startpoint = scrollrect.content.anchoredPosition;
        countfr = GAMESTATE.fr.Count;
        setpoint();
    }
    /// <summary>
    /// Above five entries, each extra entry raises the limit by 180: countfr 7 gives -3122 + 2 *
    /// 180 = -2762. Five or fewer leaves scrolling disabled with a fixed limit.
    /// </summary>
    void setpoint()
    {

        if (countfr <= 5)
        {
            enable = false;
            clampy = -3179;
        }
        else if (countfr == 5)
        {
            clampy = -3121;
            enable = true;
        }
        else if (countfr > 5)
        {
            clampy = -3122 + (countfr-5) * 180;
            enable = true;
        }

    }
    // Update is called once per frame
    void Update()
    {
        cu = scrollrect.content.anchoredPosition;
        if (frend)
        {
            // When the content reaches or passes the limit, its inertia is stopped and it is
            // pinned there, so it cannot move further.
            if (cu.y >= clampy)
            {
                scrollrect.StopMovement();
                scrollrect.content.anchoredPosition = new Vector2(0, clampy);

            }
        }
        
    }
    void ClickFriends()
    {
        frend = true;
        // The friends list scrolls only when setpoint enabled scrolling.
        scrollrect.enabled = enable;
        DeactiveAll();
        spriteFriends.enabled = true;
        a.loadfrface();
    }
    public void ClickGlobal()
    {
        frend = false;
        scrollrect.enabled = true;
        DeactiveAll();
        spriteGlobal.enabled = true;
        a.loadlistall();
    }
    /// <summary>
    /// Local leaves frend and scrollrect.enabled as the previous tab set them.
    /// </summary>
    void ClickLocal()
    {
        DeactiveAll();
        spriteLocal.enabled = true;
    }
    void DeactiveAll()
    {
        spriteFriends.enabled = false;
        spriteGlobal.enabled = false;
        spriteLocal.enabled = false;
        scrollrect.content.anchoredPosition = startpoint;
    }
}
