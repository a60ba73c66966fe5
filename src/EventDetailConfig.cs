/*
 * Data holders for event awards: AwardEvent pairs a Gold amount with a Crytals amount, and Award
 * keeps a Tit string with three Set strings.
 */
using UnityEngine;

public class AwardEvent
{
   public int Gold;
   public int Crytals;

    public AwardEvent()
    {

    }

    public AwardEvent(int Gold,int Crytals)
   {
        this.Gold = Gold;
        this.Crytals = Crytals;

   }

}



public class Award
{
    public string Tit;
    public string Set1;
    public string Set2;
    public string Set3;

    public Award()
    {

    }

    /// <summary>
    /// All four strings are taken as given, and the empty constructor leaves them null.
    /// </summary>
    public Award(string Tit,string Set1,string Set2,string Set3)
    {
        this.Tit = Tit;
        this.Set1 = Set1;
        this.Set2 = Set2;
        this.Set3 = Set3;

    }

    

}
