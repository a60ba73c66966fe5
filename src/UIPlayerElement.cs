/*
 * Holds one leaderboard row's text, avatar, badge and star images, and on Start shows its id in
 * txtNumber when that label is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIPlayerElement : MonoBehaviour
{
    public int id;
    public Text txtNumber, txtName, txtPointPVP;
    public Image imgAvatar;
    public Image imgRank;
    public List<Image> imgStar;

    void Start()
    {
        if (txtNumber != null)
        {
            txtNumber.text = id.ToString();
        }
    }
}
