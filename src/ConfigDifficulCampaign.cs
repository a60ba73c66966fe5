/*
 * Lets the player step a campaign difficulty index between 0 and 2, shows the gold award and star
 * requirement for it, and gates starting the level. Start wires the buttons and totals stars from
 * the PassCampaign entries of every reached level. OnEnable seeds the index from the current
 * level's stored progress. Each change runs UpdateUI, which also hands the index to GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConfigDifficulCampaign : MonoBehaviour {

	public EventClickButton next, back, startGame;
	public TextMesh awardGold, starRequire;
	private int index;
	private int coutStar;

	void Start(){
		next.OnClickButton += ClickNext;
		back.OnClickButton += ClickBack;
		startGame.OnClickButton += ClickStartGame;
		coutStar = 0;
		for (int i=1;i<=PlayerPrefs.GetInt("Level");i++) {
			// An unset level counts as 1 star.
			coutStar+= PlayerPrefs.GetInt("PassCampaign"+i,1);
		}
		UpdateUI();
	}
	void OnEnable () {
		int levelEndless=GameManager.levelScene;
		int check=PlayerPrefs.GetInt("PassCampaign"+levelEndless,1);
		index= check;
		if(index>2)index=2;
		UpdateUI();
	}
	void ClickStartGame(){
		int levelEndless=GameManager.levelScene;
		int check = PlayerPrefs.GetInt("PassCampaign"+levelEndless,1);
		if(index==2 && check<2){
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_hard_mode_first),null,null);
			return;
		}
		if(index==1 && check<1){
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("msg_pass_medium"),null,null);
			return;
		}
		// Index 1 needs ((level / 6) + 1) * 10 stars and index 2 needs ((level / 4) + 2) * 10, so
		// level 13 needs 30 and 50.
		int newStar= ((levelEndless/(8 - 2 * index))+1 + index / 2) * 10;
		if(coutStar<newStar && index!=0){
			SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_not_enough_star),null,null);
			return;
		}
		DialogItemManager.check=true;
		Singleton<WaitScene>.Instance.LoadScene("Loading");
	}
	void ClickBack(){
		index--;
		UpdateUI();
	}
	void ClickNext(){
		index++;
		UpdateUI();
	}

	void UpdateUI(){
		// Hiding back at index 0 and next at index 2 is what keeps the index within 0–2, because
		// ClickBack and ClickNext do not bound it.
		next.gameObject.SetActive(true);
		back.gameObject.SetActive(true);
		if(index==0){
			back.gameObject.SetActive(false);
		}else
		if(index==2){
			next.gameObject.SetActive(false);
		}
		GetComponent<ImageChange>().ChangeImage(index);
		GameManager.difficultLevelCampaign= index;

		//Update difficul UI
		int levelEndless=GameManager.levelScene;
		int check = PlayerPrefs.GetInt("PassCampaign"+levelEndless,1);
		int award=1000 + (levelEndless - 1) * 100;

		award=(int)(award*(1f+index*0.25f));

		// Level 5 on index 2 gives 1400 * 1.5 = 2100, cut to 210 when the stored progress exceeds
		// the index.
		if(check>index) award/=10;
		awardGold.text=""+award;

		int newStar= ((levelEndless/(8 - 2 * index))+1 + index / 2) * 10;
		if(coutStar<newStar && index!=0){
			starRequire.gameObject.SetActive(true);
			starRequire.text=""+(newStar);
		}else{
			starRequire.gameObject.SetActive(false);
		}
	}
}
