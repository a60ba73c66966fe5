/*
 * Serializable set of integer flags, odd-named integer settings and one link string, read and
 * written as a single object with no behaviour of its own.
 */
using System;

[Serializable]
public class ControlFirebaseDatabase
{
    public int isEvent;
    public int isListGive;
    public int isMessage;
    public int isGiveForAllUser;
    public int isGiveByCheck;
    public int isLiveOps;
    public int isBossMode;
    public int isBestSale;
    public int adsstatus;
    public int Lici;
    public string linkupdate;
    public int AdsKey;
    public int ABCVC;
    public int BVCVC;
    public int adsactive;
}
