using System;
using UnityEngine;

/// <summary>
/// A gift code's set 3 entry: art, shown name, and the pref key set to 1.
/// </summary>
[Serializable]
public class InforSet3
{
    public Sprite _sprite;
    public string name;
    public string nameindex;
}
