/*
 * Shows the star total by adding up PassCampaign1 through the stored Level count.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumStarView : MonoBehaviour
{
		public Text txtStar;

		void Start ()
		{
				int totalStar = 0;
				for (int i = 1; i <= PlayerPrefs.GetInt("Level"); i ++) {
						// Missing entries count as 1; with no Level saved, the loop does not run
						// and 0 is shown.
						totalStar += PlayerPrefs.GetInt("PassCampaign"+i , 1);
			  }
				txtStar.text = string.Empty + totalStar;
		}
}
