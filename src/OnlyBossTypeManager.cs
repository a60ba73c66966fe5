/*
 * Runs the boss-mode selection screen, which shows one card from bossListView at a time. The next
 * and back buttons call ChangeBossView. It moves indexBossView and slides the incoming card in
 * with DOTween. It then refreshes the title, arrow buttons, stars, reward chest and crystal counts
 * from PlayerPrefs. checkClick locks navigation from the start of a change until the outgoing
 * card's tween completes. The Easy, Medium and Hard handlers check unlock rules, store the level
 * and difficulty 1 to 3 in GameManager and load the LoadingBoss scene.
 */
using CrossAdPlugin;
using DG.Tweening;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class OnlyBossTypeManager : MonoBehaviour
{
		public static OnlyBossTypeManager instance;
		public UIRewardBoss uiRewardBoss;
		public Text txtLevelBoss;
		public GameObject[] stars;
		public EventClickButton next;
		public EventClickButton back;
		public CheckBoss[] bossListView;
		public int indexBossView;		
		bool checkClick;
		public TextMesh[] currentCr;
		public TextMesh[] maxCr;
		/// <summary>
		/// Cap for each crystal type on each card, indexed by indexBossView.
		/// </summary>
		int[] maxValueCr = new[] { 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 7, 8, 8, 8, 8, 9, 9, 9, 9, 9, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };

		void Awake ()
		{
				instance = this;
		}

		void Start ()
		{
				// A VIP level above 2 raises every cap by one before the first view is drawn.
				if (ItemManager.vip > 2) {
						for (int i = 0; i < maxValueCr.Length; i++) {
								maxValueCr[i]++;
						}
				}
				next.OnClickButton += HandleEventManagerOnClickNext;
				back.OnClickButton += HandleEventManagerOnClickBack;
				ChangeBossView(0, true, true);
		}

		public void ChangeBossView (int change, bool isNext = true, bool isStart = false)
		{
				// Clicks are ignored while a change is in progress; the lock is released in
				// UpdateListBoss for the first view, or in EndMoveBoss or EndMoveBoss2 after a
				// slide.
				if (checkClick) {
						return;
				}
				checkClick = true;
				if (isStart) {
						for (int i = 0; i < bossListView.Length; i++) {
								bossListView[i].gameObject.SetActive(false);
						}
						// Starts on the furthest card seen, with four boss levels per card and
						// level 72 skipped: lvBossSee 20 gives index 4, 76 gives 17, and 3 gives
						// -1, which is clamped to 0 below.
						if (ItemManager.lvBossSee >= 72) {
								indexBossView = (ItemManager.lvBossSee / 4) - 2;
						} else {
								indexBossView = (ItemManager.lvBossSee / 4) - 1;
						}
            if (indexBossView < 0)
            {
              indexBossView = 0;
            }
				}
				indexBossView += change;
				txtLevelBoss.text = LocalizationManager.Instance.GetLocalizedValue(
						LocalizationKey.title_level_with_value, indexBossView + 1);
				// Caps the index at the last card.
				if (indexBossView > bossListView.Length - 1) {
						indexBossView = bossListView.Length - 1;
				}
				back.gameObject.SetActive(true);
				next.gameObject.SetActive(true);
				// UpdateListBoss reads the card at index-1 after next and at index+1 after back,
				// so these buttons are hidden at the ends.
				if (indexBossView == 0) {
						back.gameObject.SetActive(false);
				}
				if (indexBossView == bossListView.Length - 1) {
						next.gameObject.SetActive(false);
				}
				UpdateListBoss(isStart, isNext);
				UpdateStar();
				for (int i = 0; i < 3; i++) {
						// The key is CrystalDrop plus the crystal type 1 to 3 plus the card's
						// lvBoss; e.g. type 2 on boss level 12 reads CrystalDrop212. All three
						// types share one cap.
						currentCr[i].text = string.Empty + PlayerPrefs.GetInt("CrystalDrop" + (i + 1) + string.Empty + bossListView[indexBossView].lvBoss, 0);
						maxCr[i].text = "/" + maxValueCr[indexBossView];
				}
		}

		void UpdateListBoss (bool isStart, bool isNext)
		{
				if (isStart) {
						// The first view is placed at x=0 without animation and unlocks clicks at
						// once.
						Vector3 newPos = bossListView[indexBossView].transform.localPosition;
						newPos.x = 0;
						bossListView[indexBossView].transform.localPosition = newPos;
						bossListView[indexBossView].gameObject.SetActive(true);
						checkClick = false;
						return;
				}
				if (isNext) {
						Vector3 newPos = bossListView[indexBossView].transform.localPosition;
						// Next brings the new card in from x=4 and back brings it in from x=-4;
						// each slides to 0 over half a second.
						newPos.x = 4;
						bossListView[indexBossView].transform.localPosition = newPos;
						bossListView[indexBossView].gameObject.SetActive(true);
						bossListView[indexBossView].transform.DOLocalMoveX(0, 0.5f);
						// The zero-length tween moves the outgoing card to x=0, and its completion
						// runs EndMoveBoss, which hides that card and releases checkClick.
						bossListView[indexBossView - 1].transform.DOLocalMoveX(0, 0f).OnComplete(EndMoveBoss);
				} else {
						Vector3 newPos = bossListView[indexBossView].transform.localPosition;
						newPos.x = -4;
						bossListView[indexBossView].transform.localPosition = newPos;
						bossListView[indexBossView].gameObject.SetActive(true);
						bossListView[indexBossView].transform.DOLocalMoveX(0, 0.5f);
						bossListView[indexBossView + 1].transform.DOLocalMoveX(0, 0f).OnComplete(EndMoveBoss2);
				}
		}

		void EndMoveBoss ()
		{
				bossListView[indexBossView - 1].gameObject.SetActive(false);
				checkClick = false;
		}

		void EndMoveBoss2 ()
		{
				bossListView[indexBossView + 1].gameObject.SetActive(false);
				checkClick = false;
		}

		void UpdateStar ()
		{
				for (int i = 0; i < 3; i++) {
						stars[i].SetActive(false);
						// Maps the card back to its boss level, skipping 72: index 16 gives 68 and
						// index 17 gives 76.
						int lvBoss = 4 * (indexBossView + 1);
						if (lvBoss >= 72) {
								lvBoss = 4 * (indexBossView + 2);
						}
						string temp = "StarBoss" + lvBoss;
						int value = PlayerPrefs.GetInt(temp, 0);
						// Star i is lit when the stored count is greater than i, so a count of 2
						// lights the first two stars.
						if (value > i) {
								stars[i].SetActive(true);
						}
						// The chest is shown only while its claim flag for this card is still 0.
						if (PlayerPrefs.GetInt(GAMESTATE.CLAIM_CHEST_BOSS + indexBossView, 0) == 0) {
								uiRewardBoss.objReward.SetActive(true);
								uiRewardBoss.CheckRewardBoss(indexBossView, value);
						} else {
								uiRewardBoss.objReward.SetActive(false);
						}
				}
		}

		void HandleEventManagerOnClickNext ()
		{
				Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
				ChangeBossView(1, true);
		}

		void HandleEventManagerOnClickBack ()
		{
				Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
				ChangeBossView(-1, false);
		}

		public void HandleEventManagerOnClickEasy ()
		{
				Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
				// Easy needs only that the boss has been seen.
				if (ItemManager.lvBossSee < bossListView[indexBossView].lvBoss) {
						SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_boss_not_discovered));
						return;
				}
				GameManager.levelScene = bossListView[indexBossView].lvBoss;
				Debug.Log("GameManager.levelScene: " + GameManager.levelScene);
				// Difficulty 1 to 3 is the value ModeTxt reads to label the mode.
				GameManager.difficultLevelBoss = 1;
				AnalysticManager.Instance.BossMode(TypeBossMode.Easy, GameManager.levelScene);
				WaitScene.Instance.LoadScene("LoadingBoss");
		}

		public void HandleEventManagerOnClickMedium ()
		{
				Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
				Debug.Log(ItemManager.lvBoss + " " + bossListView[indexBossView].lvBoss + "===" + ItemManager.lvBossSee + PlayerPrefs.GetInt("StarBoss" + bossListView[indexBossView].lvBoss, 0));
				// Medium also needs at least one star on this boss.
				if (ItemManager.lvBossSee < bossListView[indexBossView].lvBoss ||
						PlayerPrefs.GetInt("StarBoss" + bossListView[indexBossView].lvBoss, 0) <= 0) {
						SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(
								"title_pass_campaign_defeat_boss", bossListView[indexBossView].lvBoss));
						return;
				}
				GameManager.levelScene = bossListView[indexBossView].lvBoss;
				AnalysticManager.Instance.BossMode(TypeBossMode.Medium, GameManager.levelScene);
				GameManager.difficultLevelBoss = 2;
				WaitScene.Instance.LoadScene("LoadingBoss");
		}

		public void HandleEventManagerOnClickHard ()
		{
				Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
				// Hard checks only for at least two stars.
				if (PlayerPrefs.GetInt("StarBoss" + bossListView[indexBossView].lvBoss, 0) <= 1) {
						SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue(
								LocalizationKey.title_defeat_boss_medium));
						return;
				}
				GameManager.levelScene = bossListView[indexBossView].lvBoss;
				AnalysticManager.Instance.BossMode(TypeBossMode.Hard, GameManager.levelScene);
				GameManager.difficultLevelBoss = 3;
				WaitScene.Instance.LoadScene("LoadingBoss");
		}
}
