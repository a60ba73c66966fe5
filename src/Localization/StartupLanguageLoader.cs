/*
 * Drives the startup scene. Awake closes the banner ad and starts loading flag data from the
 * stored country URL. Start waits for the localization table, then moves on to the tutorial level
 * or the home scene.
 */
using System.Collections;
using AdUnionPlugin;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Localization
{
		public class StartupLanguageLoader : MonoBehaviour
		{
				public AchivermentManager achivermentManager;
				public ItemManager itemManager;
				public DailyQuestManager dailyQuestManager;
				public Rentmanager rentManager;
				public const float maxDelayTimeBeforeLoad = 3.0f;
				private float delayTimePass;
				public string firstScenceName;

				void Update ()
				{
						// delayTimePass adds up the seconds that pass while this component
						// updates.
						delayTimePass += Time.deltaTime;
				}

				void Awake ()
				{
						Debug.Log ("+++ StartupLanguageLoader.Awake()");
						Adunion4Unity.Instance.CloseBanner ();
						// An empty string is passed when no URL has been saved.
						string flagUrl = PlayerPrefs.GetString ("countryIpUrl", string.Empty);
						FlagManager.Instance.LoadData (flagUrl);
				}
				
				// Use this for initialization
				private IEnumerator Start ()
				{
						// Leaves the loop once the language table is ready; the flag data may still
						// be on its way from the country lookup.
						while (!LocalizationManager.Instance.GetIsReady()) {
								yield return null;
						}
						LoadNextScene ();
				}
				
				private void LoadNextScene ()
				{
						// The tutorial flag is set before the scene choice below reads it.
						GameContext.Instance.isTutorial = Player.IsFirstToutorial ();
						achivermentManager.enabled = true;
						itemManager.enabled = true;
						dailyQuestManager.enabled = true;
						// First-time players go to Level for the tutorial; others land on Home.
						if (GameContext.Instance.isTutorial) {
								SceneManager.LoadScene ("Level");
						} else {
								SceneManager.LoadScene ("Home");
						}
				}
			

		}
}
