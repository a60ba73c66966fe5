/*
 * A tab button for a leaderboard scroll view. A click loads either the friends list or the full
 * list through the demo reference, shows this tab's sprite and hides the two other tabs. Update
 * then eases the scroll content back to the position it had at Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChoseButon : MonoBehaviour
{
	public ScrollRect scrollrect;

	public SpriteRenderer[] other;

	private SpriteRenderer current;

	public Vector2 startpoint;

	public Vector2 cu;

	public bool reload;

	public bool friend;

	/// <summary>
	/// With no demo set, both Update and clicks return at once and do nothing.
	/// </summary>
	public demo a;

	private void Start()
	{
		current = base.transform.GetComponent<SpriteRenderer>();
		startpoint = scrollrect.content.anchoredPosition;
	}

	private void Update()
	{
		if (a == null)
		{
			return;
		}
		cu = scrollrect.content.anchoredPosition;
		if (reload)
		{
			// Each frame moves about 10 × deltaTime of the remaining gap toward the start. Stops
			// once y is within 3 units above the start; content already below the start stops at
			// once.
			Vector2 anchoredPosition = Vector2.Lerp(scrollrect.content.anchoredPosition, startpoint, 10f * Time.deltaTime);
			scrollrect.content.anchoredPosition = anchoredPosition;
			if (scrollrect.content.anchoredPosition.y <= startpoint.y + 3f)
			{
				reload = false;
			}
		}
	}

	public void OnMouseDown()
	{
		if (a == null)
		{
			return;
		}
		if (friend)
		{
			a.loadlistfre();
		}
		else
		{
			a.loadlistall();
		}
		reload = true;
		current.enabled = true;
		// other must hold at least two renderers.
		other[0].enabled = false;
		other[1].enabled = false;
	}

	public void reloadleaderboad()
	{
	}
}
