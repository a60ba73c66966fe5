/*
 * Wires the three difficulty buttons to the matching handlers on onlyBoss and fills in the
 * drop-rate label under each button. The rates depend on the "Crystal_Subcription" PlayerPrefs
 * flag, read once in Start: when it is 1, each rate is raised by half and drawn in red; otherwise
 * the base rates are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChooseBoss : MonoBehaviour
{
    public static UIChooseBoss instance;
    public OnlyBossTypeManager onlyBoss;
    public Button btnEasy;
    public Button btnMedium;
    public Button btnHard;

    public Text txtNameBoss;
    public Text txtEasyPercentDrop;
    public Text txtMediumPercentDrop;
    public Text txtHardPercentDrop;

    private void Awake()
    {
        // The static field points at the most recently awakened instance; nothing here clears it.
        instance = this;
    }

    private void Start()
    {
        btnEasy.onClick.AddListener(() =>
        {
            onlyBoss.HandleEventManagerOnClickEasy();
        });
        btnMedium.onClick.AddListener(() =>
        {
            onlyBoss.HandleEventManagerOnClickMedium();
        });
        btnHard.onClick.AddListener(() =>
        {
            onlyBoss.HandleEventManagerOnClickHard();
        });

        // Base rates are 20, 30 and 40; with the flag they become 30, 45 and 60 (for example 40 ×
        // 1.5 = 60). Any value other than 1, including a missing key, shows the base rates.
        if (PlayerPrefs.GetInt("Crystal_Subcription", 0) != 1)
        {
            txtEasyPercentDrop.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_drop,20);
            txtMediumPercentDrop.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_drop, 30);
            txtHardPercentDrop.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_drop, 40);
        }
        else
        {
            txtEasyPercentDrop.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_drop, 30);
            txtEasyPercentDrop.color = Color.red;

            txtMediumPercentDrop.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_drop, 45);
            txtMediumPercentDrop.color = Color.red;

            txtHardPercentDrop.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_drop, 60);
            txtHardPercentDrop.color = Color.red;
        }

    }
}
