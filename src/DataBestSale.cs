/*
 * Serializable pair of a string field outOfDate and an integer type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class DataBestSale
{
    public string outOfDate;
    public int type;
}
