/*
 * Holds the Inspector references one quest row's UI needs.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestItem : MonoBehaviour {

    public Text txtNameQuest;
    public Button btnClaim;
    public Text txtClaim;
    public Image imgProgress;  
    public Animator animClaim;

}
