/*
 * Plain data holders. Set1 keeps one int per named item or gun, Set2 and Set3 each keep a single
 * int, and Check pairs an id with active, device, gift-coin and double-coin values.
 */
using UnityEngine;

public class Set1
{
    public int coin;
    public int B;
    public int DanB;
    public int DanP;
    public int Heart;
    public int Bomb;
    public int Shield;
    public int SungDo;
    public int SungXanh;
    public int SungVang;
    public int SungDuoi;
    public int SungLaser;
    public int SungLan;
    public int SungXuyen;
    public int SungHaiTac;
    public int SungHuyDiet;
}

public class Set2
{
    public int Data;
}
public class Set3
{
    public int Data;
}

public class Check
{
    public string id;
    public string active;
    public string device;
    public int giveGiftCoin;
    public int doubleCoin;

    public Check()
    {

    }

    /// <summary>
    /// Only id is set; the strings stay null and the ints stay 0.
    /// </summary>
    public Check(string id)
    {
        this.id = id;
    }

    /// <summary>
    /// This overload leaves id null.
    /// </summary>
    public Check(string active, string device, int giveGiftCoin, int doubleCoin)
    {
        this.active = active;
        this.device = device;
        this.giveGiftCoin = giveGiftCoin;
        this.doubleCoin = doubleCoin;
    }
}
