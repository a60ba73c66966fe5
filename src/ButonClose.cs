/*
 * Closes a panel. Start records where the parent sits, and a click tweens the parent's Y back to
 * that spot over 0.3 seconds, then plays the SoundClick sound if that object exists in the scene.
 */
using DG.Tweening;
using UnityEngine;

public class ButonClose : MonoBehaviour
{
	private Vector3 currenttramform;

	public TextMesh name;

	public TextMesh star;

	public TextMesh Endlesss;

	public TextMesh Level;

	public TextMesh limit;

	public TextMesh power;

	public TextMesh Combat;

	public int space;

	public SpriteRenderer avatar;

	public SpriteRenderer spaceship;

	public Sprite[] listspace;

	private void Start()
	{
		currenttramform = base.transform.parent.transform.position;
	}

	private void OnMouseDown()
	{
		base.transform.parent.transform.DOMoveY(currenttramform.y, 0.3f).SetEase(Ease.OutQuad);
		if (GameObject.Find("SoundClick") != null)
		{
			GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
		}
	}

	private void Update()
	{
		// The sprite is reapplied every frame, so space must always stay a valid index into
		// listspace.
		spaceship.sprite = listspace[space];
	}
}
