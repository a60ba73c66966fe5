/*
 * Serializable record pairing an id with a bonus percentage and an owned flag.
 */
using System;
using UnityEngine;

[Serializable]
public class BonusShipInfo
{
    public int id;
    public float percentBonus;
    public bool isOwned;
}
