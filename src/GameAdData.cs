/*
 * Data shapes for server replies. Each wrapper pairs a status flag with a payload: a list of game
 * ads, one game's info, or ad settings.
 */
using UnityEngine;
 
public class GameAdData{

	public bool status;
	public  GameAd[] data;
}

public class GameInfoData{

	public bool status;
	public GameAd data;
}

public class AdmobConfigData{
	public bool status;
	public  AdmobConfig data;
}
/// <summary>
/// Marked Serializable so Unity can serialize the ad settings, for example in the inspector.
/// </summary>
[System.Serializable]
public class AdmobConfig{
	public bool bannerShow;
	public bool interShow;
	public int showType;
	public int interNumberShow;
	public int interTimeShow;
	public string bannerId;
	public 	string interId;


}

public class GameConfig
{
	public int version;
	public bool forceUpdate;
	public string message;
	public string url;
}
public class GameAd
{
	public string _id;
	public string gameName;
	public string smallImageUrl;
	public string bigImageUrl;
	public string icon;
	public string url;
	public string gPlus;
	public GameConfig gameConfig;
	public bool adStatus;
	public bool isMoregame;
	public   bool status;
	public Texture2D textureAdSmall ;
	public Texture2D textureAdFull;
	
}
