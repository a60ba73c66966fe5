/*
 * Serializable entry giving a rent pack a name, a reference string and an avatar sprite.
 */
using UnityEngine;

[System.Serializable]
public class Full_RentPack
{

    public string _name;
    public string _reference;
    public Sprite _avatar;
    

}
