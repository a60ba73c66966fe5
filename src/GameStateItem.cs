/*
 * Shows a level, gold and crystal count as text by converting each integer with ToString in
 * SetInfo.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameStateItem : MonoBehaviour
{
	public Text level;
	public Text gold;
	public Text crystal;
	public void SetInfo(int level, int gold, int crystal)
	{
		this.level.text = level.ToString();
		this.gold.text = gold.ToString();
		this.crystal.text = crystal.ToString();
	}
}
