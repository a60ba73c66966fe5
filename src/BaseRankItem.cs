/*
 * Shows one leaderboard row: ranks 1 to 3 get their own background and top icon and hide the
 * number, while rank 4 and beyond share the fourth sprite and show it.
 */
using UnityEngine.UI;
using UnityEngine;

public class BaseRankItem : MonoBehaviour
{
    public Text nickName;
    public Text rank;
    public Image background;
    public Sprite[] backgrounds;
    public Image topIcon;
    public Sprite[] topIcons;
	
    virtual public void SetData(UserBase data, RewardInfo rewardInfos, int _rank)
    {
        ChangeBackground(_rank);
        ChangeTopIcon(_rank);
        rank.gameObject.SetActive(_rank >= 4);
        rank.text = string.Format("{0}", _rank);
    }

    protected void ChangeBackground(int rank)
    {
        // Rank must be at least 1; for example, rank 7 clamps to 4 and picks backgrounds[3].
        if (rank >= 4) rank = 4;
        background.sprite = backgrounds[rank - 1];
    }

    protected void ChangeTopIcon(int rank)
    {
        if (rank >= 4) rank = 4;
        topIcon.sprite = topIcons[rank - 1];
        topIcon.SetNativeSize();
    }

    public BaseRankItem Clone(string name)
    {
        GameObject obj = Instantiate(gameObject);
        obj.name = name;
        return obj.GetComponent<BaseRankItem>();
    }
}
