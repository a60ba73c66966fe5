/*
 * When enabled, it names the boss for lvBoss in the boss chooser. If that boss level has been
 * seen, it removes the lock overlay and shows the boss sprites in full colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckBoss : MonoBehaviour
{
    public SpriteRenderer viewObj;
    public List<SpriteRenderer> listOtherView;
    public GameObject activeObj;
    public int lvBoss;
    int indexBoss;

    void OnEnable()
    {
        // Maps levels to a 1-based boss number: lvBoss 8 gives 2 and reads listNameBoss[1]; from
        // 76 on, 4 is subtracted first, so 80 gives 19.
        if (lvBoss < 76)
            indexBoss = (int)lvBoss / 4;
        else
            indexBoss = (int)(lvBoss - 4) / 4;

        UIChooseBoss.instance.txtNameBoss.text = UIChooseLevel.instance.listNameBoss[indexBoss - 1];

        if (lvBoss <= ItemManager.lvBossSee)
        {
            activeObj.SetActive(false);
            viewObj.color = Color.white;
            if (listOtherView.Count != 0)
            {
                for (int i = 0; i < listOtherView.Count; i++)
                {
                    listOtherView[i].color = Color.white;
                }
            }
        }
    }
}
