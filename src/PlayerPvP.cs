/*
 * Holds one room player's PvP state (id, status, wave, time in wave, current ship and skill, and
 * name), read from Photon player custom properties. SetDataBegin seeds it at match start with wave
 * 0 and ship 1 skill 0. ParsePlayerData later refreshes the progress fields and status from the
 * player in a list whose UserId matches the stored id.
 */
using UnityEngine;

public class PlayerPvP
{
    public string id;
    Status status;
    int wave;
    int timeInwave;
    int nowSpaceship;
    int nowSpaceshipSkill;
    private string name;
    /// <summary>
    /// This id is what ParsePlayerData compares against each Photon UserId.
    /// </summary>
    public PlayerPvP(string id)
    {
        this.id = id;
    }
    public PlayerPvP() { }
    public string Name
    {
        get
        {
            // The getter trims the stored field to 11 characters in place, so the longer name is
            // gone after the first read.
            if (name.Length>11)
            {
                name = name.Substring(0, 11);
            }
            return name;
        }
        set
        {
            name = value;
        }
    }
    public Status Status
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
        }
    }
    public int Wave
    {
        get
        {
            return wave;
        }
        set
        {
            wave = value;
        }
    }
    public int TimeInwave
    {
        get
        {
            return timeInwave;
        }
        set
        {
            timeInwave = value;
        }
    }
    public int NowSpaceship
    {
        get
        {
            return nowSpaceship;
        }
        set
        {
            nowSpaceship = value;
        }
    }
    public int NowSpaceshipSkill
    {
        get
        {
            return nowSpaceshipSkill;
        }
        set
        {
            nowSpaceshipSkill = value;
        }
    }
    public void ParsePlayerData(PhotonPlayer[] listPlayers)
    {
        foreach (PhotonPlayer _player in listPlayers)
        {
            // Non-matching players are skipped. If none matches, every field keeps its previous
            // value, and the name is never refreshed here.
            if (id == _player.UserId)
            {
                // int.Parse throws when a property's text is not an integer.
                this.wave = int.Parse(_player.CustomProperties["Wave"].ToString());
                this.timeInwave = int.Parse(_player.CustomProperties["TimeInWave"].ToString());
                this.nowSpaceship = int.Parse(_player.CustomProperties["NowSpaceship"].ToString());
                this.nowSpaceshipSkill = int.Parse(_player.CustomProperties["NowSpaceshipSkill"].ToString());
                // The value is unboxed directly, so it must be stored as a Status or its
                // underlying integer type, or the cast throws.
                this.status = (Status)_player.CustomProperties["Status"];
            }
        }
    }
    public void SetDataBegin(PhotonPlayer player)
    {
        this.id = player.UserId;
        this.status = (Status)player.CustomProperties["Status"];
        this.name = player.NickName;
        wave = 0;
        timeInwave = 0;
        nowSpaceship = 1;
        nowSpaceshipSkill = 0;
    }

}
