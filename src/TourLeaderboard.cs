/*
 * Shows the all-time top players. Awake shows a loader, gathers the existing rank rows under
 * Content and requests the top users from TournamentHandler, with OnReceivedData as the callback;
 * that callback fills one row per player and hides the loader.
 */
using UnityEngine;
using System.Collections;
using ElbeRix;
public class TourLeaderboard : MonoBehaviour
{
	public GameObject loader;
	public Transform Content;
	ArrayList listRankItem = new ArrayList();
	void Awake()
	{
		loader.SetActive (true);
		for (int i = 0; i < Content.childCount; ++i)
		{
			listRankItem.Add (Content.GetChild (i).GetComponent<BaseRankItem> ());
		}
		TSingleton<TournamentHandler>.Instance.ReadTopAllTournamentUser (OnReceivedData, false);
	}

	public void OnReceivedData(System.Collections.Generic.List<TopPlayerInfo> data)
	{
		for (int i = 0; i < listRankItem.Count; ++i)
		{
			BaseRankItem userRankItem = (BaseRankItem)listRankItem [i];
			userRankItem.gameObject.SetActive (false);
		}

		// gen  
		if (null != data)
		{
			// Rows are reused by index, with 1-based ranks and no reward info; data may not hold
			// more entries than there are rows.
			for (int i = 0; i < data.Count; ++i)
			{
				// binding event  
				TourTopUserRankItem userRankItem = (TourTopUserRankItem)listRankItem [i];
				userRankItem.gameObject.SetActive (true);
				userRankItem.SetData(data [i], null, i + 1);
			}
		}
		loader.SetActive (false);
	}

	public void OnCloseClick()
	{
        Hide();
	}

	public void Show()
	{
        gameObject.SetActive(true);
        Invoke("ReloadUserList", 0.1f);
	}

	public void Hide()
	{
        gameObject.SetActive(false);
	}

    void ReloadUserList() {
        
    }
}
