/*
 * Shows one player's live PvP status in the match HUD. It displays the wave and the time in wave
 * as two-digit text, a ship icon, life markers, and a nickname line that can become a red
 * disconnected label or a yellow defeated label. The game manager calls SetData on every
 * player-data change and passes null for an empty slot.
 */
using UnityEngine;

public class PVPPlayerInGame : MonoBehaviour {

    public ImageChange shipIcon;
    public GameObject[] lifes;
    public TextMesh wave;
    public TextMesh waveTime;

    private Transform mTransform;
    public GameObject watingText;
    public TextMesh nickname;

    void Awake () {
        mTransform = transform;
        if (watingText != null)
        {
            // When a waiting-text object is assigned, its TextMesh replaces the inspector's
            // nickname, so the status labels are written onto that object.
            nickname = watingText.GetComponent<TextMesh> ();
        }
    }

    public void SetData (PvPPlayerData playerData, bool isGameStarted) {
        if (playerData == null) {
            if (isGameStarted && nickname != null) {
                nickname.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_disconnected);
                nickname.color = Color.red;
            }
            return;
        }

        // Pads single digits with a leading zero: wave 7 shows as "07" and wave 12 shows as "12".
        if (playerData.wave < 10) {
            wave.text = string.Format ("0{0}", playerData.wave.ToString ());
        }
        else
        {
            wave.text = playerData.wave.ToString ();
        }
        if (playerData.waveTime < 10) {
            waveTime.text = string.Format ("0{0}", playerData.waveTime.ToString ());
        }
        else
        {
            waveTime.text = playerData.waveTime.ToString ();
        }

        // Defeat takes precedence over the name. The player name is only written once the game has
        // started, and it is trimmed to 10 characters by SubStringName.
        if (playerData.isDefeat) {
            if (name != null) {
                nickname.color = Color.yellow;
                nickname.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_defeated);
            }
        } else if (name != null && isGameStarted){
            nickname.color = Color.white;
            nickname.text = PvPPlayerProfile.SubStringName(playerData.name);
        }

        shipIcon.ChangeImage (GetShipIndex (playerData.ownedShip, playerData.shipSkill));
        // The loop starts at index 1, so lifes[0] is not toggled here. Element i is shown when i <
        // life, so life 3 shows elements 1 and 2.
        for (int i = 1; i < lifes.Length; i++) {
            lifes[i].SetActive (i < playerData.life);
        }
    }

    /// <summary>
    /// Maps ship and skill to a flat icon index with four slots per ship. Ship 1 skill 0 gives 0,
    /// ship 2 skill 1 gives 5, and ship 3 skill 3 gives 11.
    /// </summary>
    public int GetShipIndex (int ownedShip, int shipSkill) {
        return ownedShip == 1 && shipSkill == 0 ? 0 : ((ownedShip - 1) * 4) + shipSkill;
    }

    /// <summary>
    /// Reads the transform cached in Awake.
    /// </summary>
    public Vector3 Position () {
        return mTransform.position;
    }
}
