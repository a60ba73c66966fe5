using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a cloud save and asks whether to restore it (true) or keep this device's data (false).
/// </summary>
public class SavedGamePopup : SingletonPopup<SavedGamePopup>
{
    public Text txtLevel;
    public Text txtGold;
    public Text txtCrystal;
    public Button btnRestore;
    public Button btnKeep;
    Action<bool> restore;

    void Start()
    {
        btnRestore.onClick.AddListener(delegate { Choose(true); });
        btnKeep.onClick.AddListener(delegate { Choose(false); });
    }

    public void SetData(SyncData data, Action<bool> restore)
    {
        this.restore = restore;
        txtLevel.text = data.level.ToString();
        txtGold.text = data.gold.ToString();
        txtCrystal.text = data.crystals.ToString();
    }

    // The answer is given after the popup hides, so the caller may open the next dialog.
    void Choose(bool isRestore)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Hide(() =>
        {
            restore(isRestore);
        });
    }
}
