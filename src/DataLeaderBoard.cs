/*
 * Plain data classes for leaderboard users, lucky-user records and the world boss state.
 * UserDataLeadBoard is the only one marked Serializable.
 */
using System;
using UnityEngine;


public class DataDame
{
    public int dame;

    public DataDame()
    {

    }

    public DataDame(int dame)
    {
        this.dame = dame;
    }
}

[Serializable]
public class UserDataLeadBoard
{
    public string idUser;
    public string name;
    public float score;

    public UserDataLeadBoard()
    {

    }

    public UserDataLeadBoard(string idUser, string name, float score)
    {
        this.idUser = idUser;
        this.name = name;
        this.score = score;

    }


}


public class UserData
{
    public string idUser;
    public string name;

    public UserData()
    {
    }

    public UserData(string idUser, string name)
    {
        this.idUser = idUser;
        this.name = name;
    }
}

/// <summary>
/// Class check user lucky
/// </summary>
public class UserLucky
{
    public string id;
    public string name;
    public int idLukyReward;
}


public class BossWorld
{
    public int typeBoss = 0;

    public int isBossDie = 0;


    /// <summary>
    /// startHpBoss and currentHpBoss share the same default, so a new BossWorld describes a boss at
    /// full health.
    /// </summary>
    public float startHpBoss = 1000000;

    /// <summary>
    /// Số lượng máu hiện tại của boss
    /// </summary>
    public float currentHpBoss = 1000000;


    /// <summary>
    /// số lượng user truy cập boss ít nhất 3 lần 
    /// </summary>
    public int userActice = 2000;

    #region PHẦN THƯỞNG CUỐI

    /// <summary>
    /// An empty string marks that no lucky user has been stored yet.
    /// </summary>
    public string userLucky = string.Empty;

    #endregion



    #region PHẦN CÔNG THỨC BOSS

    public float k = 300000;
    #endregion

}
