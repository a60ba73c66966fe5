/*
 * Sets the boss mode label each time the object is enabled, putting the easy, medium or hard name
 * into title_mode according to GameManager.difficultLevelBoss.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class ModeTxt : MonoBehaviour
{
		public Text txtMode;
				
		void OnEnable()
		{
				UpdateText();
		}

		private void UpdateText()
		{
				// Boss difficulty runs from 1 to 3, the values OnlyBossTypeManager stores; any
				// other value keeps the previous text.
				if (GameManager.difficultLevelBoss == 1) {
						txtMode.text = LocalizationManager.Instance.GetLocalizedValue ("title_mode", 
								LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.btn_easy), (object)null);
				}
				if (GameManager.difficultLevelBoss == 2) {
						txtMode.text = LocalizationManager.Instance.GetLocalizedValue ("title_mode", 
								LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.btn_medium), (object)null);
				}
				if (GameManager.difficultLevelBoss == 3) {
						txtMode.text = LocalizationManager.Instance.GetLocalizedValue ("title_mode", 
								LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.btn_hard), (object)null);
				}
		}
}
