/*
 * Shows a ladder of ten endless-mode rewards. The next reward index is stored in PlayerPrefs
 * "CheckClaimEndLess", and each index i has a wave target of 20 × (i + 1). The player's "HighWave"
 * is read once in Start. Claim grants the current chest, stores the next index and calls
 * CheckClaim to redraw the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RewardEndless
{
    public Sprite avatar;
    public int value;
    public TypeChest type;
}
public class EndlessReward : MonoBehaviour
{
    public Image progress;
    public Text startPoint;
    public Text targetPoint;

    public Image thisReward;
    public Text valueThisReward;

    public RewardEndless[] list = new RewardEndless[10];

    /// <summary>
    /// list and listTarget are both indexed by checkClaim and must stay ten entries long.
    /// </summary>
    private int[] listTarget = new int[10] { 20, 40, 60, 80, 100, 120, 140, 160, 180, 200 };
    public Button btnClaim;
    public GameObject buttonClaim;
    private int currentPoint;
    private int checkClaim;
    
    // Use this for initialization
    void Start()
    {
        btnClaim.onClick.AddListener(Claim);
        currentPoint = PlayerPrefs.GetInt("HighWave");
        CheckClaim();
    }

    private void CheckClaim()
    {
        checkClaim = PlayerPrefs.GetInt("CheckClaimEndLess", 0);
       
        // Index 10 means every reward is taken. The early return keeps the arrays from being read
        // at index 10.
        if (checkClaim == 10)
        {
            Color32 newcolor = new Color32(85, 85, 85, 255);
            thisReward.color = newcolor;
            valueThisReward.text = string.Empty;
            buttonClaim.SetActive(false);
            progress.fillAmount = 1;
            startPoint.text = "200";
            targetPoint.text = "MAX";
            return;
        }


        thisReward.sprite = list[checkClaim].avatar;
        valueThisReward.text = list[checkClaim].value.ToString()+" X";

        int CheckTarget = listTarget[checkClaim];
        // The band starts at the previous target, so index 2 shows 40 to 60.
        startPoint.text = (CheckTarget-20).ToString();
        targetPoint.text = CheckTarget.ToString();
        if (currentPoint >= CheckTarget)
        {
           
            buttonClaim.SetActive(true);
            progress.fillAmount = 1;
        }
        else
        {
            
            buttonClaim.SetActive(false);
            // This is the fraction of the 20-wave band reached: HighWave 47 against target 60
            // gives (47 + 20 - 60) / 20 = 0.35. Image.fillAmount clamps anything below 0 to 0.
            float namasasas = currentPoint + 20 - CheckTarget;
            progress.fillAmount = namasasas / 20;
        }



    }


    /// <summary>
    /// The claim button is only shown once the target is reached. The stored index is raised before
    /// the reward is granted, but the local checkClaim still picks the reward being paid.
    /// </summary>
    public void Claim()
    {
        // logic tính wave endless
        Singleton<AnalysticManager>.Instance.EndLessReWard(checkClaim * 20);
        Debug.Log(checkClaim * 20);
        if (checkClaim <=10)
        {
            PlayerPrefs.SetInt("CheckClaimEndLess", checkClaim + 1);
        }
        if (list[checkClaim].type == TypeChest.NormalChest)
        {
            ItemManager.Instance.AddNormalChest(list[checkClaim].value, CollectChest.Endless);

            // The popup takes parallel arrays of unit ids and quantities; here each holds one
            // entry for the chest.
            int[] idUnit = new int[]{ 24 };
            int[] quantity = new int[] { list[checkClaim].value};

            UIRewardAll.instance.ShowItem(idUnit, quantity, false);

        }

        else
        {
            ItemManager.Instance.AddEpicChest(list[checkClaim].value, CollectChest.Endless);

            int[] idUnit = new int[] { 25 };
            int[] quantity = new int[] { list[checkClaim].value };

            UIRewardAll.instance.ShowItem(idUnit, quantity, false);
        }
        // This reloads the index that was just saved, so the panel moves on to the next reward, or
        // to MAX after the tenth.
        CheckClaim();

    }
}
