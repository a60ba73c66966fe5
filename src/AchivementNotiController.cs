/*
 * Lights the achievement badge at startup if any unfinished achievement has a claimable tier. It
 * refreshes the campaign star totals first, then applies the same target and star-goal test as
 * AchivementController to each of the 19 progress counters, stopping at the first success.
 */
using Facebook.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AchivementNotiController : Singleton<AchivementNotiController>
{
    public GameObject noti;
	public bool isActiveNoti;
	void Start ()
    {
        Singleton<AchivermentManager>.Instance.UpdateCampaignStar();
        var max = Singleton<AchivermentManager>.Instance.GetNumMax().ToArray();
        var perform = Singleton<AchivermentManager>.Instance.DataPerform();
        var ids = Singleton<AchivermentManager>.Instance.GetIds().ToArray();
        // 19 matches the length of the array DataPerform returns.
        for (var i = 0; i < 19; i++)
        {
            var value = PlayerPrefs.GetInt(ids[i * 6].ToString(), 0);
            // Tier 6 is fully claimed and has nothing left to collect.
            if (value < 6)
            {
                var maxNum = Convert.ToInt32(max[i * 6 + value]);
                var success = false;
                if (perform[i] >= maxNum)
                {
                    success = true;
                }
                else if (perform[i] <= -1)
                {
                    var input = 0;
                    if (maxNum >= 18)
                    {
                        input = PlayerPrefs.GetInt("StarBoss" + (maxNum + 1) * 4, 0);
                    }
                    else
                    {
                        input = PlayerPrefs.GetInt("StarBoss" + (maxNum) * 4, 0);
                    }
                    if (input >= perform[i] * -1)
                    {
                        success = true;
                    }
                }
                if (success)
                {
                    noti.SetActive(true);
					// Set only on success; it stays false when nothing is claimable.
					isActiveNoti = true;
                    break;
                }
            }
        }
    }
}
