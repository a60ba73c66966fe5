/*
 * Serializable live-ops entries: LiveOps carries an id, two reference strings and a price, and
 * FullLiveOps carries a name with an avatar sprite.
 */
using UnityEngine;

[System.Serializable]
public class LiveOps
{
    public int id;
    public string reference;
    public string referenceShip;
    public int price;
}

[System.Serializable]
public class FullLiveOps
{
    public string _name;
    public Sprite _avatar;
}
