using UnityEngine;

/// <summary>
/// VIP progress for the VIP screens. _pointVipMax[n] is the point total that ends VIP level n, set
/// in the scene with one entry for each level 0 to 10.
/// </summary>
public class VipController : MonoBehaviour
{
    public static VipController Instance;

    public int[] _pointVipMax;

    /// <summary>
    /// VIP points bought so far, as InAppManager stores them in "PointVip".
    /// </summary>
    public int vipPoint
    {
        get { return PlayerPrefs.GetInt("PointVip", 0); }
    }

    void Awake()
    {
        Instance = this;
    }
}
