using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiLeadeboardEndLess : SingletonPopup<UiLeadeboardEndLess>
{
    public Button btnClose;
    public List<GameObject> listUser = new List<GameObject>();
    public void Show()
    {
        Show(true,false,false);
    }
    private void Start()
    {
        btnClose.onClick.AddListener(() => { SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false); 
            Hide(); });
        // Enables one row per entry in GAMESTATE.usLB, its first Text the name and its second the
        // damage. listUser must have at least that many rows.
        // Rows beyond the count keep their scene state. This runs only once, in Start.
        for(int x = 0;x< GAMESTATE.usLB.Count; x++)
        {
            listUser[x].SetActive(true);
            Text[] texts = listUser[x].GetComponentsInChildren<Text>();
            texts[0].text = GAMESTATE.usLB[x].name;
            texts[1].text = ((int)GAMESTATE.usLB[x].score).ToString();
        }
    }
}
