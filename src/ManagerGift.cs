/*
 * Fills the gift result screen from HandleAward's static state when the scene starts, then grants
 * the rewards through HandleSet1Final and clears GAMESTATE.IsGift. Up to three ID_Set1 entries
 * each get a sprite and an amount from _set1 at id - 1. When ID_Set2 or ID_Set3 is above zero, the
 * value minus one picks an entry in _set2 or _set3, which is shown and written to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerGift : MonoBehaviour
{

    public Text Tit;
    public Text[] data1;
    public Image[] sprite1;
    public Image khung;
    public Image nhan;
    public Text Ten;
    public Image anh;
    public Text Ten_set3;
    indexset1[] indexset1 = new indexset1[3];
    private int indexset2;
    private int indexset3;

    public InforSet2[] _set2 = new InforSet2[25];
    public InforSet3[] _set3 = new InforSet3[40];
    public InforSet1[] _set1 = new InforSet1[15];

	void Start ()
	{
        SoundManager.Instance.PlayMusic(GAMESTATE.MUSIC_MENU1, true);

        Tit.text = HandleAward.Tit;
		int count1 = HandleAward.ID_Set1.Count;
		int count2 = HandleAward.ID_Set2;
		int count3 = HandleAward.ID_Set3;
        Debug.Log("count1:" + count1);
        Debug.Log("count2:" + count2);
        Debug.Log("count3:" + count3);
		if (count1 > 0)
		{
			for (int i = 0; i < count1; i++)
			{
				// Only three display slots exist. Entries past the third are not shown, though
				// HandleSet1Final still grants them.
				if (i <= 2)
				{
					// The id is one-based, so an entry with id 5 takes its sprite from _set1[4].
					sprite1[i].sprite = _set1[HandleAward.ID_Set1[i].id - 1]._sprite;
					sprite1[i].SetNativeSize();
					data1[i].text = HandleAward.ID_Set1[i].data.ToString();

					indexset1[i].index = HandleAward.ID_Set1[i].id;
					indexset1[i].data = HandleAward.ID_Set1[i].data;
				}
			}
		}
			
		if (count2 > 0)
		{
			khung.sprite = _set2[count2 - 1]._sprite_boder;
			nhan.sprite = _set2[count2 - 1]._sprite_Ìnor;
			khung.SetNativeSize();
			nhan.SetNativeSize();
			Ten.text = _set2[count2 - 1].name;

			// Saves the entry's own index under its nameindex key, whereas the set3 branch below
			// always saves 1.
			PlayerPrefs.SetInt(_set2[count2 - 1].nameindex, _set2[count2 - 1].index);

		}

		if (count3 > 0)
		{
			anh.sprite = _set3[count3 - 1]._sprite;
			anh.SetNativeSize();
			Ten_set3.text = _set3[count3 - 1].name;

			PlayerPrefs.SetInt(_set3[count3 - 1].nameindex, 1);
		}
        HandleAward.Instance.HandleSet1Final();
        
        GAMESTATE.IsGift = 0;
	}

}
