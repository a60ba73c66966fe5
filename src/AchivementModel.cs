/*
 * One row of the achievement list: it shows a tier's title, reward, progress bar and stars, and
 * lets the player claim a finished tier. AchivementController fills it through SetUpData or, once
 * all six tiers are claimed, through SetUpFull. Claiming raises the stored tier count, pays the
 * crystals and asks the controller to rebuild every row, which reloads this row's fields for the
 * next tier.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Localization;

public class AchivementModel : MonoBehaviour
{
    public int index;
    public Text title;
    public Button btnGet;
    public GameObject imgDone;
    public Image percent;
    public Text txtCrystal;
    public int crystal;
    private string idData;
    public Text txtMax;
    public Text txtCurrent;
    public GameObject[] listStar;
    private bool success;
    public GameObject effectTake;
    public GameObject stampV6;
    public Image[] imgDialog;

    void Start()
    {
        btnGet.onClick.AddListener(ClickGetButton);
        if (ItemManager.vip > 5 && !btnGet.gameObject.activeSelf)
        {
            stampV6.SetActive(true);
        }
        else
        {
            stampV6.SetActive(false);
        }
    }

    public void ClickGetButton()
    {
        // success comes from the last SetUpData call; clicks on unfinished tiers are ignored.
        if (!success)
		{
			return;
		}

        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK_GETCOINDAILY);
		Instantiate(effectTake, btnGet.transform.position, Quaternion.identity);
        btnGet.GetComponent<ImageChange>().ChangeImageUI(0);
			// Stops the pulsing scale tween started in SetUpData, completing it rather than
			// leaving the button mid-scale.
			btnGet.transform.DOKill(true);
        // Advances the tier stored under this row's id; the controller reads it to pick the next
        // row of the table.
        PlayerPrefs.SetInt(this.idData, PlayerPrefs.GetInt(this.idData, 0) + 1);
        var value = PlayerPrefs.GetInt(this.idData, 0);
        if (ItemManager.vip > 5)
        {
            // VIP above 5 adds one crystal, so a 10-crystal tier pays 11.
            crystal++;
        }
        Singleton<GoldInapp>.Instance.UpdateCrystal(crystal, CollectCrystal.Achievement);
		UIRewardAll.instance.ShowCrystal (crystal);
        // Must follow the payout: the refresh calls SetUpData again, which overwrites crystal and
        // success with the next tier's values.
        Singleton<AchivementController>.Instance.UpdateData();
        UIQuest.instance.CheckNotiAchievement();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["fb_description"] = title.text;
        // The reward is already paid here, so a failing event report is only logged.
        try
        {
            SingletonGame<FBManager>.Instance.PutEventFB(AppEventName.UnlockedAchievement, 1, parameters);
            Singleton<AnalysticManager>.Instance.Achievement(this.idData, PlayerPrefs.GetInt(this.idData));

        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
    }

    public string GetId()
    {
        return idData;
    }

    public string GetTitle()
    {
        return title.text;
    }

    public void SetUpFull(string title, int max)
    {
        txtCrystal.text = string.Empty;
		this.title.text = LocalizationManager.Instance.GetLocalizedValue(title, max);

        percent.fillAmount = 1;

        txtCurrent.text = max + string.Empty;

        txtMax.text = "/ " + max;
        imgDone.SetActive(true);
        btnGet.gameObject.SetActive(false);
        for (int i = 0; i < 6; i++)
        {
            listStar[i].SetActive(true);
        }
        for (int i = 0; i < 3; i++)
        {
            imgDialog[i].sprite = Singleton<AchivementController>.Instance.sprBgDialog[5];
        }
    }

    public void SetUpData(int indexAchieve, string id, int crystal, string title, int percentFinish, int max, int coutStar, bool success)
    {
        // Rows ignore data meant for a different index, so each view's index field must match its
        // position in listAchivement.
        if (index == indexAchieve)
        {
            this.crystal = crystal;
            txtCrystal.text = crystal + string.Empty;
            this.title.text = LocalizationManager.Instance.GetLocalizedValue(title, max);
            this.idData = id;
            // Star goals pass negative markers as progress; they count as 0 here.
            if (percentFinish < 0)
            {
                percentFinish = 0;
            }
            // Fraction of the target: 3 of 10 fills 0.3 of the bar.
            percent.fillAmount = percentFinish * 1f / (max * 1f);
            // Rows 1 to 3 are yes-or-no star goals, shown as 0/1 or 1/1 rather than a count.
            if (index >= 1 && index <= 3)
            {
                txtCurrent.text = "0";
                txtMax.text = "/ 1";
            }
            else
            {
                txtMax.text = "/ " + max;
                txtCurrent.text = percentFinish + string.Empty;
            }


            // Lights one star per claimed tier; stars already lit are not turned off.
            for (int i = 0; i < coutStar; i++)
            {
                listStar[i].SetActive(true);
            }

            for (int i = 0; i < 3; i++)
            {
                imgDialog[i].sprite = Singleton<AchivementController>.Instance.sprBgDialog[coutStar];
            }

            this.success = success;
            if (success)
            {
                btnGet.GetComponent<ImageChange>().ChangeImageUI(1);
                // Pulses the button between normal and 1.2 scale for up to 1000 half-cycles of 0.7
                // s, or until a claim kills the tween.
                btnGet.transform.DOScale(1.2f, .7f).SetLoops(1000, LoopType.Yoyo);
                percent.fillAmount = 1f;
                if (index >= 1 && index <= 3)
                {
                    txtCurrent.text = "1";
                    txtMax.text = "/ 1";
                }
                else
                {
                    txtCurrent.text = max + string.Empty;
                }
            }
            else
            {
                btnGet.GetComponent<ImageChange>().ChangeImageUI(0);
            }
        }
    }
}
