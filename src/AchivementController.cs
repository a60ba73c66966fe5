/*
 * Builds the achievement list by pairing each row view with its current tier. Awake copies the
 * tier table and the progress counters from AchivermentManager, so that manager's LoadData must
 * already have run. OnEnable saves the counters and then refreshes every row. The table holds six
 * consecutive rows per achievement, and the tier count stored in PlayerPrefs under the block's id
 * picks the row, from 0 up to 6 for fully claimed.
 */
using Facebook.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AchivementController : Singleton<AchivementController>
{
    public AchivementModel[] listAchivement;
    public Sprite[] sprBgDialog;

    private System.Object[] ids;
    private System.Object[] crystal;
    private System.Object[] titles;
    private System.Object[] maxNum;
    private int[] perform;

    void Awake()
    {
        crystal = Singleton<AchivermentManager>.Instance.GetGoldSuccess().ToArray();
        titles = Singleton<AchivermentManager>.Instance.GetContent().ToArray();
        ids = Singleton<AchivermentManager>.Instance.GetIds().ToArray();
        maxNum = Singleton<AchivermentManager>.Instance.GetNumMax().ToArray();
        perform = Singleton<AchivermentManager>.Instance.DataPerform();
    }

    void OnEnable()
    {
        Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_MENU1, false);
        Singleton<AchivermentManager>.Instance.UpdateData();
        UpdateData();
    }

    public void UpdateData()
    {
        var size = ids.Length / 6;
        for (int i = 0; i < size; i++)
        {
            var value = PlayerPrefs.GetInt(ids[i * 6].ToString(), 0);
            // Tier 6 means all six were claimed, so the last row (offset 5) is shown as finished.
            if (value == 6)
            {
                listAchivement[i].SetUpFull(titles[i * 6 + (value - 1)].ToString(), Convert.ToInt32(maxNum[i * 6 + (value - 1)]));
            }
            else
            {
                var max = Convert.ToInt32(maxNum[i * 6 + value]);
                var success = false;
                if (perform[i] >= max)
                {
                    success = true;
                }
                else if (perform[i] <= -1)
                {
                    // Negative progress marks a star goal: -2 with a target of 5 reads
                    // "StarBoss20" and succeeds once it holds at least 2; targets of 18 or more
                    // step one further, so 18 reads "StarBoss76".
                    var input = 0;
                    if (max >= 18)
                    {
                        input = PlayerPrefs.GetInt("StarBoss" + (max + 1) * 4, 0);
                    }
                    else
                    {
                        input = PlayerPrefs.GetInt("StarBoss" + (max) * 4, 0);
                    }
                    if (input >= perform[i] * -1)
                    {
                        success = true;
                    }
                }
                listAchivement[i].SetUpData(i, ids[i * 6].ToString(), int.Parse(crystal[i * 6 + value].ToString()), titles[i * 6 + value].ToString(), perform[i], max, value, success);
            }
        }
    }
}
