/*
 * Shows the current level or wave number in optional UI Text and TextMesh labels, and refreshes
 * them once a second. Start sets a localized caption, choosing the wave or level wording from
 * UIGameplay's endless flag. UpdateText picks its number from this component's own endless field,
 * then from the boss-campaign flag, and otherwise from GameManager.levelScene. A label left null
 * is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class LevelChontroller : MonoBehaviour
{
    public Text txtLevel;
    public TextMesh txtMesh;
    public Text mesh;

    private float time = 0;
    private int fps;
    private int lfps;
    /// <summary>
    /// Set per instance; the caption in Start ignores it and reads UIGameplay.instance.endless
    /// instead.
    /// </summary>
    public bool endless;

    // Use this for initialization
    void Start()
    {
        // A zero delay fills the labels at once, then every second after that; the method is found
        // by its string name.
        InvokeRepeating("UpdateText", 0, 1);
        if (txtLevel != null)
        {
            if (UIGameplay.instance.endless)
            {
                txtLevel.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_wave) + ":";
            }
            else
            {
                txtLevel.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_level) + ":";
            }
        }
    }
    private void UpdateText()
    {
        if (endless)
        {
            // Waves below 10 get a leading zero: wave 7 shows "07", wave 12 shows "12".
            if (SingletonGame<LevelManager>.Instance.GetWave() < 10)
            {
                if (txtMesh != null)
                {
                    txtMesh.text = string.Format("0{0}", SingletonGame<LevelManager>.Instance.GetWave().ToString());
                }
                if (mesh != null)
                {
                    mesh.text = string.Format("0{0}", SingletonGame<LevelManager>.Instance.GetWave().ToString());
                }

            }
            else
            {
                if (txtMesh != null)
                {
                    txtMesh.text = string.Format("{0}", SingletonGame<LevelManager>.Instance.GetWave().ToString());
                }
                if (mesh != null)
                {
                    mesh.text = string.Format("{0}", SingletonGame<LevelManager>.Instance.GetWave().ToString());
                }

            }
        }
        else if (GameManager.Instance != null && GameManager.Instance.bossCampaign)
        {
            if (txtMesh != null)
            {
                // Integer division maps scene levels to boss numbers: levelScene 36 shows 9.
                txtMesh.text = string.Format("{0}", GameManager.levelScene / 4);
            }
            if (mesh != null)
            {
                int u = GameManager.levelScene / 4;
                // Above 72 the UI Text shows one less than txtMesh: levelScene 76 gives 19 - 1 =
                // 18, while 72 itself gives 18 on both.
                if ((GameManager.levelScene > 72))
                {
                    u = (GameManager.levelScene / 4) - 1;
                }
                mesh.text = string.Format("{0}", u);
            }
        }
        else
        {
            if (txtMesh != null)
            {
                txtMesh.text = string.Format("{0}", GameManager.levelScene);
            }
            if (mesh != null)
            {
                mesh.text = string.Format("{0}", GameManager.levelScene);
            }
        }
    }
}
