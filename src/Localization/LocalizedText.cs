/*
 * Shows one localized string on a UI Text or a TextMesh on the same GameObject. It waits until
 * LocalizationManager is ready before the first fill. While this component is enabled it fills the
 * text again each time the manager raises its language-change event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Localization
{
		public class LocalizedText : MonoBehaviour
		{
				public string key;
				public string replaceValue;
				public string replaceValue2;
				private Text text;
				private TextMesh textMesh;

				void OnEnable ()
				{
						LocalizationManager.Instance.OnLanguageSettingChangeEvent += new OnLanguageChangeDelegate (OnLanguageChange);
				}
				
				void OnDisable ()
				{
						// A new delegate instance still removes the handler added in OnEnable,
						// because delegate removal compares target and method.
						LocalizationManager.Instance.OnLanguageSettingChangeEvent -= new OnLanguageChangeDelegate (OnLanguageChange);
				}
				
				// Use this for initialization
				private IEnumerator Start ()
				{
						text = GetComponent<Text> ();
						textMesh = GetComponent<TextMesh> ();

						// Polls once per frame, so the first fill happens only after the first
						// table load.
						while(!LocalizationManager.Instance.GetIsReady())
						{
							yield return null;
						}

						ChangeText (key, replaceValue, replaceValue2);
				}

				public void OnLanguageChange ()
				{
						ChangeText (key, replaceValue, replaceValue2);
				}

				private void ChangeText (string key, string replaceValue, string replaceValue2)
				{
						string tempText = LocalizationManager.Instance.GetLocalizedValue (key, replaceValue, replaceValue2);
						
						// An empty result keeps the existing text; a missing key shows the
						// placeholder text instead.
						if (text != null && !string.IsNullOrEmpty (tempText)) {
								text.text = tempText;
						}
						
						if (textMesh != null && !string.IsNullOrEmpty (tempText)) {
								textMesh.text = tempText;
						}
				}
		}
}
