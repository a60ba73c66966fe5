/*
 * Fills the campaign mode label once on Start: it looks up the difficulty name for
 * GameManager.difficultLevelCampaign and puts it at {0} of the title_mode text.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class ModeCampaign : MonoBehaviour
{
		public Text txtMode;

		private void Start ()
		{				
				// Values 0, 1 and 2 map to medium, hard and crazy; any other value leaves the
				// label as it was set in the scene.
				switch (GameManager.difficultLevelCampaign) {
				case 0:
						txtMode.text = LocalizationManager.Instance.GetLocalizedValue ("title_mode", LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.btn_medium), (object)null);
						break;
				case 1:
						txtMode.text = LocalizationManager.Instance.GetLocalizedValue ("title_mode", LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.btn_hard), (object)null);
						break;
				case 2:
						txtMode.text = LocalizationManager.Instance.GetLocalizedValue ("title_mode", LocalizationManager.Instance.GetLocalizedValue (LocalizationKey.title_crazy_mode), (object)null);
						break;				
				}
		}
}
