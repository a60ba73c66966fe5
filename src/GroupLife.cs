using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the ship's lives left in endless play.
/// </summary>
public class GroupLife : MonoBehaviour
{
	public Text txtLife;

	public void UpdateLife(int life)
	{
		txtLife.text = life + string.Empty;
	}
}
