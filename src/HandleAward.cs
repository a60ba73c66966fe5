/*
 * Turns an award carrying three JSON payloads into static state that a later scene reads. Handle
 * parses each payload with JsonUtility. The first becomes a list of (id, amount) pairs in ID_Set1,
 * one per nonzero field. The second and third only yield a number, kept in ID_Set2 and ID_Set3,
 * and the title is kept in Tit. The parsed first payload also stays in set1, so HandleSet1Final
 * can later grant its contents to gold, crystals, item counters and PlayerPrefs flags; Handle
 * therefore has to run before those readers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pair built by HandleSet1. id is a fixed slot number from 1 to 15 that follows the field order
/// there, and data is the amount for that field.
/// </summary>
[System.Serializable]
public class Infor1
{
    public int id;
    public int data;
}

public class HandleAward : Singleton<HandleAward>
{
    /// <summary>
    /// Static, so it outlives scenes. HandleSet1 only appends to it, which places entries from each
    /// Handle call after any already present.
    /// </summary>
    public static List<Infor1> ID_Set1 = new List<Infor1>();
    /// <summary>
    /// Raw Data value of the second payload. ManagerGift treats any value above zero as a one-based
    /// index into its own table.
    /// </summary>
    public static int ID_Set2;
    public static int ID_Set3;
    /// <summary>
    /// Payload parsed by the most recent Handle call. HandleSet1Final grants from this object, not
    /// from ID_Set1.
    /// </summary>
    public static Set1 set1;
    public static string Tit;

    public void OK_Start()
    {
		// Processes whatever award is currently held in GAMESTATE.award.
		Handle (GAMESTATE.award);
    }

    public void Handle(Award _Award)
    {
        // set1 is stored before HandleSet1 runs, so a later HandleSet1Final sees the same data
        // that produced the ID_Set1 entries.
        set1 = JsonUtility.FromJson<Set1>(_Award.Set1);
        HandleSet1(set1);

        Set2 _Set2 = JsonUtility.FromJson<Set2>(_Award.Set2);
        HandleSet2(_Set2);

        Set3 _Set3 = JsonUtility.FromJson<Set3>(_Award.Set3);
        HandleSet3(_Set3);

        // The title is set last, after all three payloads have been handled.
        Tit = _Award.Tit;
    }

    /// <summary>
    /// Checks the fields in a fixed order and appends one Infor1 for each nonzero field, numbering
    /// them coin 1, B 2, DanB 3, DanP 4, Heart 5, Bomb 6, Shield 7 and the Sung fields 8 to 15. For
    /// coin 50, Heart 2 and every other field zero, the list gains (1, 50) and then (5, 2).
    /// Negative values are nonzero and are added too.
    /// </summary>
    public void HandleSet1(Set1 _Set1)
    {
        if (_Set1.coin != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 1;
			_set1.data = _Set1.coin;

			ID_Set1.Add (_set1);
        }

        if (_Set1.B != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 2;
			_set1.data = _Set1.B;

			ID_Set1.Add (_set1);
        }

        if (_Set1.DanB != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 3;
			_set1.data = _Set1.DanB;

			ID_Set1.Add (_set1);
        }

        if (_Set1.DanP != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 4;
			_set1.data = _Set1.DanP;

			ID_Set1.Add (_set1);
        }
        if (_Set1.Heart != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 5;
			_set1.data = _Set1.Heart;

			ID_Set1.Add (_set1);
        }

        if (_Set1.Bomb != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 6;
			_set1.data = _Set1.Bomb;

			ID_Set1.Add (_set1);
        }

        if (_Set1.Shield != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 7;
			_set1.data = _Set1.Shield;

			ID_Set1.Add (_set1);
        }

        if (_Set1.SungDo != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 8;
			_set1.data = _Set1.SungDo;

			ID_Set1.Add (_set1);
        }

        if (_Set1.SungXanh != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 9;
			_set1.data = _Set1.SungXanh;

			ID_Set1.Add (_set1);
        }

        if (_Set1.SungVang != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 10;
			_set1.data = _Set1.SungVang;

			ID_Set1.Add (_set1);
        }

        if (_Set1.SungDuoi != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 11;
			_set1.data = _Set1.SungDuoi;

			ID_Set1.Add (_set1);
        }

        if (_Set1.SungLaser != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 12;
			_set1.data = _Set1.SungLaser;

			ID_Set1.Add (_set1);
        }

        if (_Set1.SungLan != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 13;
			_set1.data = _Set1.SungLan;

			ID_Set1.Add (_set1);
        }

        if (_Set1.SungXuyen != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 14;
			_set1.data = _Set1.SungXuyen;

			ID_Set1.Add (_set1);
        }

        if (_Set1.SungHaiTac != 0)
        {
			Infor1 _set1;

			_set1 = new Infor1 ();
			_set1.id = 15;
			_set1.data = _Set1.SungHaiTac;

			ID_Set1.Add (_set1);
        }
    }

    /// <summary>
    /// Only the assignment to ID_Set2 changes state. Each listed case, 0 through 25, just breaks,
    /// and unlisted values also pass through without effect.
    /// </summary>
    public void HandleSet2(Set2 _Set2)
    {
        int data = _Set2.Data;
        ID_Set2 = data;
        switch (data)
        {
            case 1:
                {
                    break;
                }
            case 2:
                {
                    break;
                }
            case 3:
                {
                    break;
                }
            case 4:
                {
                    break;
                }
            case 5:
                {
                    break;
                }
            case 6:
                {
                    break;
                }
            case 7:
                {
                    break;
                }
            case 8:
                {
                    break;
                }
            case 9:
                {
                    break;
                }
            case 10:
                {
                    break;
                }
            case 11:
                {
                    break;
                }
            case 12:
                {
                    break;
                }
            case 13:
                {
                    break;
                }
            case 14:
                {
                    break;
                }
            case 15:
                {
                    break;
                }
            case 16:
                {
                    break;
                }
            case 17:
                {
                    break;
                }
            case 18:
                {
                    break;
                }
            case 19:
                {
                    break;
                }
            case 20:
                {
                    break;
                }
            case 21:
                {
                    break;
                }
            case 22:
                {
                    break;
                }
            case 23:
                {
                    break;
                }
            case 24:
                {
                    break;
                }
            case 25:
                {
                    break;
                }
            case 0:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Only the assignment to ID_Set3 changes state. Cases 0 through 16 just break, and other
    /// values pass through without effect.
    /// </summary>
    public void HandleSet3(Set3 _Set3)
    {
        int Data = _Set3.Data;
        ID_Set3 = Data;
        switch (Data)
        {
            case 1:
                {
                    break;
                }
            case 2:
                {
                    break;
                }
            case 3:
                {
                    break;
                }
            case 4:
                {
                    break;
                }
            case 5:
                {
                    break;
                }
            case 6:
                {
                    break;
                }
            case 7:
                {
                    break;
                }
            case 8:
                {
                    break;
                }
            case 9:
                {
                    break;
                }
            case 10:
                {
                    break;
                }
            case 11:
                {
                    break;
                }
            case 12:
                {
                    break;
                }
            case 13:
                {
                    break;
                }
            case 14:
                {
                    break;
                }
            case 15:
                {
                    break;
                }
            case 16:
                {
                    break;
                }

            case 0:
                {
                    break;
                }

        }
	}

	/// <summary>
	/// Grants set1 field by field. coin and DanB go through GoldInapp with a gift-code source. B,
	/// DanP, Heart, Bomb and Shield add to static ItemManager counters, and each counter's display
	/// is then refreshed. Calling this twice for the same set1 adds the counters twice.
	/// </summary>
	public void HandleSet1Final()
	{
		if (set1.coin != 0) 
		{
			GoldInapp.Instance.UpdateGold (set1.coin, CollectGold.GilfCode);
		}

		if (set1.B != 0) 
		{
			ItemManager.numPower += set1.B;
			ItemManager.Instance.UpdateNumPower (false);
		}

		if (set1.DanB != 0) 
		{
			GoldInapp.Instance.UpdateCrystal (set1.DanB, CollectCrystal.GiftCode);
		}

		if (set1.DanP != 0) 
		{
			ItemManager.numSuper += set1.DanP;
			ItemManager.Instance.UpdateNumSuper (false);
		}

		if (set1.Heart != 0) 
		{
			ItemManager.numLife += set1.Heart;
			ItemManager.Instance.UpdateNumLife (false);

		}
		if (set1.Bomb != 0) 
		{
			ItemManager.numBoom += set1.Bomb;
			ItemManager.Instance.UpdateNumBoom(false);
		}

		if (set1.Shield != 0) 
		{
			ItemManager.numShield += set1.Shield;
			ItemManager.Instance.UpdateNumShield(false);
		}

		// The weapon fields act as flags, so any nonzero amount writes 1 under the UpgradeWP key,
		// and the amount itself is ignored. Ship numbers 1 to 9 follow the order SungDo, SungXanh,
		// SungVang, SungDuoi, SungLaser, SungLan, SungXuyen, SungHaiTac, SungHuyDiet.
		if (set1.SungDo != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (1), 1);

		}

		if (set1.SungXanh != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (2), 1);

		}

		if (set1.SungVang != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (3), 1);

		}

		if (set1.SungDuoi != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (4), 1);

		}

		if (set1.SungLaser != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (5), 1);

		}

		if (set1.SungLan != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (6), 1);

		}

		if (set1.SungXuyen != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (7), 1);

		}

		if (set1.SungHaiTac != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (8), 1);
		}

		if (set1.SungHuyDiet != 0) 
		{
			PlayerPrefs.SetInt (UpgradeWP.GetSpaceShipPrefs (9), 1);
		}
	}
}
