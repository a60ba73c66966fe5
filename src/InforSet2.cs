using System;
using UnityEngine;

/// <summary>
/// A gift code's set 2 entry: border and badge art, shown name, and the pref key set to index.
/// </summary>
[Serializable]
public class InforSet2
{
    public Sprite _sprite_boder;
    public Sprite _sprite_Ìnor;
    public string name;
    public string nameindex;
    public int index;
}
