/*
 * Reads the daily quest table from a JSON text asset into listDailyQuest on Start, reachable
 * through the static instance set in Awake. DailyQuestManager indexes rows by quest id minus one,
 * so row order decides which quest an id names.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class LoadDataJson : MonoBehaviour {
   
    public static LoadDataJson instance;
    public List<DailyQuest> listDailyQuest;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start () {
        LoadDataDailyQuest();
    }

    /// <summary>
    /// Loads by path inside a Resources folder, without extension; returns null when no asset is
    /// found.
    /// </summary>
    public static JsonData loadData(string fileName)
    {
        TextAsset json = (TextAsset)Resources.Load(fileName);
        if (json != null)
        {
            return JsonMapper.ToObject(json.text);
        }
        return null;
    }

    private void LoadDataDailyQuest()
    {
        listDailyQuest = new List<DailyQuest>();
        try
        {
            // A missing file makes data null so data.Count throws; that or a bad row is caught and
            // logged, leaving the rows read so far.
            JsonData data = loadData("01 QuarelixJson/DailyQuest");

            for (int i = 0; i < data.Count; i++)
            {

                DailyQuest info = new DailyQuest();

                info.id = int.Parse(data[i]["id"].ToString());
                info.name = data[i]["name"].ToString();
                info.reward = int.Parse(data[i]["reward"].ToString());
                info.require = int.Parse(data[i]["require"].ToString());
                info.go = int.Parse(data[i]["go"].ToString());
                listDailyQuest.Add(info);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
}
