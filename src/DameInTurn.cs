/*
 * Shows ItemManager.totalDameInTurn, cast to int, in the label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DameInTurn : MonoBehaviour {
	public Text txtTotalDame;
    void Update()
    {
		txtTotalDame.text =((int) ItemManager.totalDameInTurn).ToString();
    }
}
