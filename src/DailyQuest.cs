/*
 * Plain record for one daily quest row; require is the progress count that completes it.
 */
using UnityEngine;

public class DailyQuest {
    
    public DailyQuest() { }
   
    public int id
    {
        get;
        set;
    }

    public string name
    {
        get;
        set;
    }

    public int reward
    {
        get;
        set;
    }

    public int require
    {
        get;
        set;
    }

    public int go
    {
        get;
        set;
    }
}
