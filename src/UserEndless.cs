/*
 * Serializable record of one player's id, name, score, highest wave, seconds and country id.
 */
using System;
using UnityEngine;

[Serializable]
public class UserEndless
{
    public string id;

    public string name;

    public int score;

    public int hightWave;

    public int Second;

    public string idCountry;
}
