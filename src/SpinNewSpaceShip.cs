/*
 * Drives a second wheel that can award one spaceship, shown to the player as "Pirate King". Spin
 * turns are kept in PlayerPrefs "CoutSpinS8" and bought with gold in AddSpin, and the win chance
 * grows with "TotalCrystal". Clicking the object spends a turn, rolls a result, disables the
 * object's own collider and sprite, and rotates circleSpin with DOTween. EndRotate runs when the
 * tween completes: it restores the object and shows either the unlock or the failure message
 * through giftSpinObj. A win writes the flag under UpgradeWP.GetSpaceShipPrefs(8), which blocks
 * any further spins.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpinNewSpaceShip : MonoBehaviour
{
    public EventClickButton addSpin;
    public EventClickButton chanceCrystal;
    public TextMesh coutSpin;
    public TextMesh coutCrystal;
    public SoundFollow begin;
    public Transform circleSpin;
    public SoundFollow done;
    public GameObject obGift;
    public Image percentSpin;
    public GiftSpinController giftSpinObj;
    public TextMesh chanceGift;
    public Transform imgCoutSpin;
    private Quaternion saveRotation;
    private Transform mTransform;
    private int numSpin;
    private bool takeGift;

    private void Awake()
    {
        mTransform = transform;
    }

    private void Start()
    {
        addSpin.OnClickButton += AddSpin;
        chanceCrystal.OnClickButton += ChanceCrystal;
        saveRotation = circleSpin.localRotation;
    }

    private void OnEnable()
    {
        int totalCrystal = PlayerPrefs.GetInt("TotalCrystal", 0);
        numSpin = PlayerPrefs.GetInt("CoutSpinS8", 0);
        coutSpin.text = "x" + numSpin.ToString();
        coutCrystal.text = "x" + totalCrystal.ToString();
        // The displayed chance is crystals / 20, capped at 25: 300 crystals show 15%, and 500 or
        // more show 25%.
        chanceGift.text = "Chance: " + (totalCrystal / 20f > 25f ? 25f : totalCrystal / 20f) + "%";
        // The bar fills at crystals / 500, with a small floor of 0.04 below 20 crystals; 250
        // crystals give a half bar.
        percentSpin.fillAmount = totalCrystal < 20 ? 0.04f : totalCrystal / 500f;
        mTransform.DOScale(new Vector3(0.7f, 0.7f, 0), 1).SetLoops(1000, LoopType.Yoyo).SetEase(Ease.InOutQuad);
    }

    private void OnDisable()
    {
        // DOKill(true) completes the tweens before killing them, which leaves the objects at their
        // end values.
        imgCoutSpin.DOKill(true);
        mTransform.DOKill(true);
    }

    /// <summary>
    /// Unity calls this when a mouse press and its release both land on this object's collider.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        if (numSpin < 1)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_out_of_turn), null, null);
            return;
        }
        if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(8), 0) == 1)
        {
            SingletonPopup<DialogConfirm>.Instance.Show("You own Pirate King already!", null, null);
            return;
        }

        imgCoutSpin.DOKill(true);
        mTransform.DOKill(true);
        
        obGift.SetActive(false);
        
        begin.PlaySound();
        numSpin--;
        PlayerPrefs.SetInt("CoutSpinS8", numSpin);
        int totalCrystal = PlayerPrefs.GetInt("TotalCrystal", 0);
        percentSpin.fillAmount = totalCrystal < 20 ? 0.04f : totalCrystal / 500f;
        coutSpin.text = "x" + numSpin.ToString();
        // Roll from 0 to 359, used both as the result and as the wheel's final angle in degrees.
        int indexRandomGift = Random.Range(0, 360);
        if (indexRandomGift >= 0 && indexRandomGift < 90)
        {
            // Below 50 crystals, a low roll never wins and the wheel stops at 0.
            if (totalCrystal < 50)
            {
                indexRandomGift = 0;
                takeGift = false;
            }
            else
            {
                // Wins when the roll lies in the top part of 0 to 89, whose width scales with
                // crystals / 500: at 250 crystals the threshold is 45, so rolls 45 to 89 win,
                // which is 45 out of 360, or 12.5%.
                if (indexRandomGift >= (90f - 90f * (totalCrystal / 500f)))
                {
                    takeGift = true;
                }
                else
                {
                    takeGift = false;
                }
            }
        }
        Debug.Log(takeGift + "------Random Number = " + indexRandomGift);

        // Disabling the collider blocks new clicks until EndRotate turns it back on.
        GetComponent<Collider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
        circleSpin.DORotate(new Vector3(0, 0, (indexRandomGift) - 360 * Random.Range(4, 6)), 5f, RotateMode.FastBeyond360).SetEase(Ease.OutCubic)
        .OnComplete(EndRotate);
    }

    private void TakeSpaceship8()
    {
        giftSpinObj.gameObject.SetActive(true);
        giftSpinObj.Show(0, "Pirate King unlocked!");

        PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(8), 1);
    }

    private void AddSpin()
    {
        imgCoutSpin.DOKill(true);
        // A turn costs 3000 gold, deducted only after CheckGold passes; the counter icon then
        // scales in a two-loop yoyo as feedback.
        if (Singleton<GoldInapp>.Instance.CheckGold(3000))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-3000, SpendGold.Spin);

            numSpin++;
            PlayerPrefs.SetInt("CoutSpinS8", numSpin);
            coutSpin.text = "x" + numSpin.ToString();
            imgCoutSpin.DOScale(1f, 0.5f).SetLoops(2, LoopType.Yoyo);
        }
        else
        {
            SingletonPopup<DialogConfirm>.Instance.Show(Localization.LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_gold), () =>
            {
                SingletonPopup<DialogInapp>.Instance.Show(0, true);
            }, null);
        }
    }

    private void ChanceCrystal()
    {
    }

    private void SetDefauft()
    {
    }

    public void EndRotate()
    {
        begin.StopSound();
        done.PlaySound();

        GetComponent<Collider2D>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = true;
        if (takeGift)
        {
            TakeSpaceship8();
        }
        else
        {
            giftSpinObj.gameObject.SetActive(true);
            giftSpinObj.ShowFailed(1, "Good luck next time!");
        }
    }
}
