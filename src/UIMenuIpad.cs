/*
 * Holds references to menu button transforms; its Start does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UIMenuIpad : MonoBehaviour
{
    public Transform btnEvent, btnVip, btnSetting, btnAchieve, btnFirstTime, btnRank, btnSpin, btnCard;

    // Use this for initialization
    private void Start()
    {
    }    
}
