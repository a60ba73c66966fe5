/*
 * Works out the player's country and maps country codes to flag sprites and names. LoadData first
 * builds the code-to-flag cache at once from a sprite prefab and a JSON list. It then starts a
 * coroutine that uses the saved code or, if none is saved and the network is reachable, asks an IP
 * lookup service. The coroutine fills myInfo and sets isReady last, so callers should wait for
 * GetIsReady before using the GetMy values; until then they give "unknown" and a null flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using JsonFx.Json;
using Facebook.Unity;
using UnityEngine.UI;

/// <summary>
/// Entry of the dataFlag JSON array: a display name and a code matched against sprite names.
/// </summary>
public class CodeInfo
{
    public string name;
    public string code;
}
/// <summary>
/// Only field read from the IP lookup reply; it is lowercased before use.
/// </summary>
public class CountryInfo
{
    public string country;
}

public class FlagManager : TSingleton<FlagManager> {
	
	string url = "https://ipinfo.io/json";
	Sprite[] sprites;
	Dictionary<string,DataFlag> cachedData = new Dictionary<string, DataFlag>();
	DataFlag myInfo;

	bool isReady;

	void Awake()
	{
		 myInfo =new DataFlag();
		myInfo.countryCode = "unknown";
		myInfo.countryName = "unknown";
		myInfo.flag = null;
	}

	public void LoadData(string url=""){
		if(!string.IsNullOrEmpty(url)){
			this.url = url;
		}
		LoadResourceData();
		StartCoroutine(GetCountryCode(this.url));
	}

	public bool GetIsReady(){
		return isReady ;
	}

	public string GetMyContryCode(){
		return myInfo.countryCode;
	}

	public Sprite GetMyContryFlag(){
		return myInfo.flag;
	}
	public string GetMyContryName(){
		return myInfo.countryName;
	}
	
	/// <summary>
	/// Returns null for any code with no cached entry; a null code makes TryGetValue throw
	/// ArgumentNullException.
	/// </summary>
	public Sprite GetCountryFlag(string countryCode="unknown"){
		if(cachedData!=null){
		   DataFlag dataFlag;
		   cachedData.TryGetValue(countryCode, out dataFlag);
		   if(dataFlag!=null) return dataFlag.flag;
		   return null;
		}
		return null;
	}
	/// <summary>
	/// Same lookup as GetCountryFlag, but falls back to "unknown" instead of null.
	/// </summary>
	public string GetCountryNane(string countryCode){
		if(cachedData!=null){
		   DataFlag dataFlag;
		   cachedData.TryGetValue(countryCode, out dataFlag);
		   if(dataFlag!=null) return dataFlag.countryName;
		   return "unknown";
		}
		return "unknown";
	}

	/// <summary>
	/// Pairs each sprite with the first JSON entry whose code equals the sprite name exactly,
	/// case-sensitive, and skips sprites with no match. This costs sprites times codes comparisons.
	/// Calling it a second time, as a repeated LoadData would, throws, because Add rejects keys
	/// already present.
	/// </summary>
	void LoadResourceData(){
		LoadSpriteArray();
		TextAsset txtDataFlag = Resources.Load<TextAsset>("Flag/Data/dataFlag"); 
		//then you can use the string propert of the asset
		var dataCode = JsonReader.Deserialize<CodeInfo[]>(txtDataFlag.text);
		for (int i = 0; i < sprites.Length; i++)
		{
			for (int j = 0; j < dataCode.Length; j++)
			{
				if(sprites[i].name.Equals(dataCode[j].code)){
					DataFlag dataFlag= new DataFlag();
					dataFlag.countryCode = dataCode[j].code;
					dataFlag.countryName = dataCode[j].name;
					dataFlag.flag = sprites[i];
					cachedData.Add(dataFlag.countryCode,dataFlag);
					break;
				}
			}
		}
	}

	void LoadSpriteArray(){
		// The prefab is instantiated only so its Flags component's sprite array can be read.
		GameObject go = (GameObject)Instantiate(Resources.Load("flags"));
		Flags flagList =go.GetComponent<Flags>();
		sprites = flagList.sprites;
	}

	System.Collections.IEnumerator GetCountryCode(string url){
		string countryCode = GetSaveCountryCode();
		// The request runs only when the stored code is "unknown". A failed lookup saves
		// "unknown", so the next run tries again.
		if(countryCode.Equals("unknown")&&IsNetworkAvailable){
             WWW www = new WWW(url);
             yield return www; 
			var jo = new CountryInfo();
            try{
                jo=JsonReader.Deserialize<CountryInfo>(www.text);
            }catch(Exception){
                jo = null;
            }
			if(jo != null && !string.IsNullOrEmpty(jo.country)){
				// Lowercased because cache keys match case-sensitively: a reply of "US" becomes
				// "us", which must equal a sprite name to find a flag.
				countryCode = jo.country.ToLower();
			}else{
				countryCode = "unknown";
			}
			SaveCountryCode(countryCode);
		} 
		// With no cache entry, the name stays "unknown" and the flag stays null, but countryCode
		// still records the resolved code.
		if(cachedData.ContainsKey(countryCode)){
			myInfo.flag = cachedData[countryCode].flag;
			myInfo.countryName = cachedData[countryCode].countryName;
		}
		myInfo.countryCode = countryCode;
		// Set only after every myInfo field is final, so GetIsReady stays false while the request
		// is pending.
		isReady = true;
	}
	string GetSaveCountryCode(){
		return PlayerPrefs.GetString("countryCode","unknown");
	}
	
	void SaveCountryCode(string countryCode){
	    PlayerPrefs.SetString("countryCode",countryCode);
	}	
	/// <summary>
	/// Checks reachability only; true does not mean the request will succeed.
	/// </summary>
	public static bool IsNetworkAvailable {
        get {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }	
}
