/*
 * Keeps the active language's key-to-text table in memory and answers lookups from it. On Start
 * and on each reload it reads the language index stored under the PlayerPrefs key "Language",
 * seeding it from the device language the first time. It turns that index into a LanguageSetting
 * name and loads the JSON TextAsset of that name from Resources. After a load it raises
 * OnLanguageSettingChangeEvent and sets the ready flag that LocalizedText and the startup loader
 * poll before their first lookup. The Format overloads put up to two values into the looked-up
 * text.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
namespace Localization
{			
		public class LocalizationManager : TSingleton<LocalizationManager>
		{						
				public const string PREFS_LANGUAGE_SETTING = "langSettings";				
				public string[] languageName = new string[]
				{
						"English",
						"Bahasa Indonesia",
						"Português",
						"日本語",
						"中文",
						"Español",
						"Русский",
						"한국어",
						"Italiano",
						"Deutsch",
						"Français"
				};
				/// <summary>
				/// Invoked with no arguments after each table load that finds its file;
				/// LocalizedText components add themselves here while they are enabled.
				/// </summary>
				public OnLanguageChangeDelegate OnLanguageSettingChangeEvent;
				/// <summary>
				/// Replaced by a new dictionary on every load, so keys from the previous language
				/// do not linger.
				/// </summary>
				private Dictionary<string, string> localizedText;
				/// <summary>
				/// Set after the first load attempt and never cleared, even when that attempt logs
				/// a missing-file error.
				/// </summary>
				private bool isReady;
				/// <summary>
				/// Returned for unknown keys; it has no braces, so the Format overloads leave it
				/// unchanged.
				/// </summary>
				private string missingTextString = "Localized text not found";
				
				/// <summary>
				/// On Start
				/// </summary>
				private void Start ()
				{
						string language = LoadLanguageSetting();
						Debug.Log(language);
						LoadLocalizedText(language);
				}

				/// <summary>
				/// Acts only while no language has been stored, so a choice saved through
				/// ChangeLaguage is kept.
				/// </summary>
				private void CheckDeviceSetting()
				{
					if(GetLanguage() == -1)
					{
						LanguageSetting lang = LanguageSetting.English;
						
						// Maps the device language to the matching LanguageSetting; any language
						// not listed falls through to English.
						switch(Application.systemLanguage)
						{
						case SystemLanguage.English:
							lang = LanguageSetting.English;
							break;
						case SystemLanguage.Indonesian:
							lang = LanguageSetting.Indonesian;
							break;
						case SystemLanguage.Portuguese:
							lang = LanguageSetting.Portuguese;
							break;
						case SystemLanguage.Japanese:
							lang = LanguageSetting.Japanese;
							break;
						case SystemLanguage.Chinese:
							lang = LanguageSetting.Chinese;
							break;
						case SystemLanguage.Spanish:
							lang = LanguageSetting.Spanish;
							break;
						case SystemLanguage.Russian:
							lang = LanguageSetting.Russian;
							break;
						case SystemLanguage.Korean:
							lang = LanguageSetting.Korean;
							break;
						case SystemLanguage.Italian:
							lang = LanguageSetting.Italian;
							break;
						case SystemLanguage.German:
							lang = LanguageSetting.German;
							break;
						case SystemLanguage.French:
							lang = LanguageSetting.French;
							break;		
						default:
							lang = LanguageSetting.English;
							break;
						}

						// Storing the result here means later launches skip the device lookup.
						SetLanguage((int)lang);
					}
				}
				
				/// <summary>
				/// The key's ToString text is used as the dictionary key, so both key types read
				/// the same table.
				/// </summary>
				public string GetLocalizedValue(LocalizationKey key)
				{
						return this.GetLocalizedValue(key.ToString());
				}

				/// <summary>
				/// Looks the text up through the single-argument overload, then fills {0} and {1};
				/// e.g. a text "Level {0}" with 5 gives "Level 5", and a null value renders as
				/// empty.
				/// </summary>
				public string GetLocalizedValue(LocalizationKey key, object replaceValue = null, object replaceValue2 = null)
				{
						string result = this.GetLocalizedValue(key);
						
						result = string.Format(result, replaceValue, replaceValue2);

						return result;
				}
				
				/// <summary>
				/// For a missing key it logs an error and returns missingTextString rather than
				/// throwing.
				/// </summary>
				public string GetLocalizedValue(string key)
				{
						string result = this.missingTextString;
						
						if (this.localizedText.ContainsKey(key))
						{
								result = this.localizedText[key];
						}
						else
						{
								Debug.LogError("Can not find localized text with key: " + key);
						}
						
						return result;
				}
				
				public string GetLocalizedValue(string key, object replaceValue = null, object replaceValue2 = null)
				{
						string result = this.GetLocalizedValue(key);
						
						// A text holding {2} or higher makes string.Format throw, because only two
						// values are supplied.
						result = string.Format(result, replaceValue, replaceValue2);
						
						return result;
				}

				/// <summary>
				/// Reads the stored index again, running the device lookup if it is still unset,
				/// and rebuilds the table, which fires the change event.
				/// </summary>
				public void ReloadLanguageData()
				{
						string language = LoadLanguageSetting();
						LoadLocalizedText(language);
				}

				/// <summary>
				/// The index has to be stored first, because the reload reads the language back
				/// from PlayerPrefs.
				/// </summary>
				public void ChangeLaguage(LanguageSetting lang)
				{
					SetLanguage((int)lang);
					ReloadLanguageData();
				}
				
				private string LoadLanguageSetting ()
				{
						CheckDeviceSetting();
						// Casting the stored int to LanguageSetting and taking its name gives the
						// resource name; e.g. LanguageSetting.Japanese loads the TextAsset named
						// Japanese.
						return ((LanguageSetting)GetLanguage()).ToString();
				}

				public bool GetIsReady()
				{
						return isReady;
				}
				
				/// <summary>
				/// Loads the localized texts of the given language.
				/// </summary>		
				/// <param name="jsonFileName">Json file name.</param>
				private void LoadLocalizedText(string jsonFileName)
				{
						// The table is created before the check, so the error path leaves an empty
						// table rather than the old language.
						this.localizedText = new Dictionary<string, string>();
						// This path is used only in the error message; the data itself comes from
						// Resources below.
						string filePath = Path.Combine(Application.streamingAssetsPath, jsonFileName + ".json");

						if (!string.IsNullOrEmpty(jsonFileName))
						{
								TextAsset targetFile = Resources.Load<TextAsset> (jsonFileName);
								string dataAsJson = targetFile.text;
								LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);
								
								// When a key repeats in the JSON, the first entry is kept and
								// later ones are dropped.
								for (int i = 0; i < loadedData.items.Length; i++)
								{
										if(!this.localizedText.ContainsKey(loadedData.items[i].key.ToString()))
										{
												this.localizedText.Add(loadedData.items[i].key.ToString(), loadedData.items[i].value);
										}
								}
								
								// Raised only after the table is complete, so subscribers read the
								// new language.
								if (this.OnLanguageSettingChangeEvent != null)
								{
										this.OnLanguageSettingChangeEvent();
								}
						}
						else
						{
								Debug.LogError("Can not find file!" + filePath);
						}

						isReady = true;
				}

				
				
				public void SetLanguage(int index)
				{
					// Stores the raw index; GetLanguage returns -1 until this has been called
					// once.
					PlayerPrefs.SetInt ("Language", index);
				}
	
				public int GetLanguage(){
					int lang = PlayerPrefs.GetInt ("Language", -1);
					return lang;
				}
		}
}
