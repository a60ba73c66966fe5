using System;
using UnityEngine;

/// <summary>
/// A gift code's set 1 entry art (ManagerGift._set1, picked by id - 1).
/// </summary>
[Serializable]
public class InforSet1
{
    public Sprite _sprite;
}
