/*
 * Runs the wave sequence of a gameplay scene. Each wave is a prefab loaded from Resources and
 * instantiated inactive. Update then shows the wave title, and Show activates the wave 2 s later.
 * When the instance is destroyed, Update advances the zero-based index i and either creates the
 * next wave after 1 s or ends the run once i reaches waveLength. Campaign and event waves come
 * from Create; endless, tournament and PvP waves come from CreateEndless. These paths share i,
 * checkWave, check and startCheckNull. In two- and four-player modes, Update also reports the
 * seconds spent in the current wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class LevelManager : SingletonGame<LevelManager>
{
    /// <summary>
    /// checkWave holds the current wave instance; when it becomes null, the wave counts as cleared.
    /// </summary>
    GameObject checkWave, wave;
    public int waveLength, level;
    /// <summary>
    /// Zero-based wave index; coutWave holds i + 1 for display.
    /// </summary>
    int i = 0;
    /// <summary>
    /// Set once the current wave's title is shown and cleared when advancing, so ShowWave runs once
    /// per wave and advancing needs a wave that was shown.
    /// </summary>
    bool check;
    public GameObject titleWave;
    /// <summary>
    /// False until the first wave is created; before that, Update does no wave tracking.
    /// </summary>
    bool startCheckNull;
    public bool endless,multiPlayer,fourPlayer;
    /// <summary>
    /// Endless level offset, from 0 to 3.
    /// </summary>
    private int waveNum;
    private int coutWave;
    private float sec;
    private int timeInWave;
    public bool isEvent;
    public string[] levelEvent;
    public bool isTournament;
    private float lastStartFireTime;
    private TextMesh roundText;
    private TextMesh waveText;
    private float startGamePlayeing;
    private void Awake()
    {
        startGamePlayeing = Time.realtimeSinceStartup;
        // The round label comes from child 0, or from child 1 if child 0 has no TextMesh.
        roundText = titleWave.transform.GetChild(0).GetComponent<TextMesh>();
        if (roundText == null)
        {
            roundText = titleWave.transform.GetChild(1).GetComponent<TextMesh>();
        }
        if (roundText != null)
        {
            roundText.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_round);
        }
        waveText = titleWave.GetComponent<TextMesh>();
        // Four-player mode fixes the length at 49 and creates no wave here.
        if (fourPlayer)
        {
            waveLength = 49;
            return;
        }
        // Endless mode waits for StartEndless or StartFromSaveWave.
        if(!endless)
        Create();
    }
	// Use this for initialization
	public void StartEndless () {
        CreateEndless();
	}

    public void StartFromSaveWave()
    {
        // The saved wave is one-based: SaveWave 15 gives i = 14, so the resumed wave is shown as
        // 15.
        i = PlayerPrefs.GetInt("SaveWave") - 1;
        CreateEndless(true);
    }
    void Update () {
        // Nothing advances once any end state or replay is reached.
        if (GameManager.state == GameManager.State.Win || GameManager.state == GameManager.State.replay || GameManager.state == GameManager.State.WinMulti 
            || GameManager.state == GameManager.State.LoseMulti || GameManager.state == GameManager.State.Win4Pvp || GameManager.state == GameManager.State.Lose4PvP)
            return;

        if ((multiPlayer || fourPlayer)&&PvPGameManager.playerData.life > 0)
        {
            // Resetting sec to 0 drops the leftover fraction, so each tick lasts slightly more
            // than a second.
            sec += Time.deltaTime;
            if (sec >= 1)
            {
                sec = 0;
                timeInWave++;
                PvPGameManager.playerData.waveTime = timeInWave;
                TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
            }
        }
        if (startCheckNull)
        {
            if (checkWave != null)
            {
                if (check == false)
                    ShowWave();
            }
            else
            {
                if (check)
                {
                    i++;
                    check = false;
                    // With waveLength 10, destroying the tenth wave makes i 10, which wins, or
                    // fires a PvP win event.
                    if (i == waveLength)
                    {
                        if (multiPlayer || fourPlayer)
                        {
                            TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.WinOnReachTargetFirst, null);
                        }
                        else
                        {
                            GameManager.state = GameManager.State.Win;
                        }
                    }
                    else
                    {
                        // The coroutine waits 1 s before building the next wave.
                        StartCoroutine(CreateWave());
                    }
                }
            }
        }
    }
    public void CreateEndless(bool fromLastSave = false)
    {
        
        if (fromLastSave)
        {
            waveNum = PlayerPrefs.GetInt("SaveNumOfWave");
        }
        else
        {
            // The integer overload excludes the upper bound, giving 0 to 3.
            waveNum = Random.Range(0, 4);
        }
        if (multiPlayer||fourPlayer)
        {
            // A two-player game with no lives left creates nothing; four-player continues.
            if (multiPlayer && PvPGameManager.playerData.life <= 0)
            {
                return;
            }

            // Once the PvP generator reports the level ended, no wave is made and a win event
            // fires instead.
            if (!TSingleton<PvPLevelGenerator>.Instance.IsLevelEnded())
            {
                PvPLevelData levelInfo = TSingleton<PvPLevelGenerator>.Instance.GetNextWave();
                wave = (GameObject)Resources.Load(levelInfo.ToLevelNamePath());
                if (levelInfo.B)
                {
                    Singleton<NameBossView>.Instance.Show(levelInfo.L / 4, levelInfo.W);
                }
                checkWave = Instantiate(wave, Vector3.zero, wave.transform.rotation) as GameObject;
                checkWave.GetComponent<ConfigEndless>().IsEndLess(i);
                checkWave.SetActive(false);
                startCheckNull = true;
                timeInWave = 0;
                coutWave = i + 1;

                PvPGameManager.playerData.wave = coutWave;
                PvPGameManager.playerData.waveTime = timeInWave;
                TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
                return;
            }
            else
            {
                TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.WinOnReachTargetFirst, null);
            }
            return;
        }

        if (isTournament)
        {
            TourLevelInfo levelInfo = TournamentLevelGenerator.Instance.GetNextLevelInfo();
            wave = (GameObject)Resources.Load(levelInfo.levelName);
            checkWave = Instantiate(wave, Vector3.zero, wave.transform.rotation) as GameObject;
            // A nonzero boss HP goes to the first Enemy child; otherwise the spawner's HP is
            // forced to enemyHP cast to int.
            if (levelInfo.bossHP != 0)
            {
                var config = checkWave.GetComponent<ConfigEndless>();
                if (config != null)
                {
                    config.IsEndLess(i);
                    var enemy = config.transform.GetComponentInChildren<Enemy>();
                    if (enemy != null)
                    {
                        enemy.hp = levelInfo.bossHP;
                    }
                }
            }
            else
            {
                var spawnner = checkWave.GetComponent<SpawnEnemy>();
                if (spawnner != null)
                {
                    spawnner.isTournament = true;
                    spawnner.ForceChangeHP((int)levelInfo.enemyHP);
                }
            }
            checkWave.SetActive(false);
            startCheckNull = true;
            coutWave = i + 1;
        }
        else
        {
            // Every block of ten waves moves the base level by 4. With i = 12 and waveNum 2: 1 * 4
            // + 5 + 2 = 11, loading "Level11-3". Waves 10, 20 and so on are boss waves: i = 9
            // loads "Level4-10" and names boss 1.
            int levelToAdd = (i / 10) * 4 + 5;
            int index = levelToAdd + waveNum;
            if ((i + 1) % 10 == 0)
            {
                index = 4 * ((i / 10) + 1);
                Singleton<NameBossView>.Instance.Show(index / 4, 1);
            }
            wave = (GameObject)Resources.Load("Level" + index + "-" + ((i % 10) + 1));
            checkWave = Instantiate(wave, Vector3.zero, wave.transform.rotation) as GameObject;
            checkWave.GetComponent<ConfigEndless>().IsEndLess(i);
            checkWave.SetActive(false);
            startCheckNull = true;
            coutWave = i + 1;
            // Progress is saved after each plain endless wave.
            GameManager.Instance.SaveEndless();
        }
    }

    public int GetWave()
    {
        return coutWave;
    }
    public int GetNumOfWave()
    {
        return waveNum;
    }
    void Create()
    {
        coutWave = i + 1;
        if (!isEvent)
        {
            if (TSingleton<GameContext>.Instance.isTutorial)
            {
                // The tutorial loads "LevelTutorial-n" and uses the tutorial boss on its last
                // wave.
                if (coutWave == waveLength)
                {
                    wave = (GameObject)Resources.Load("DataBossCampaign/LevelBossTutorial");
                }
                else
                {
                    wave = (GameObject)Resources.Load("LevelTutorial-" + coutWave);
                }
                if (coutWave == waveLength)
                {
                    Singleton<NameBossView>.Instance.Show(level / 4, GameManager.difficultLevelCampaign + 1);
                }
            }
            else
            {
                // The boss prefab replaces the last wave only on levels divisible by 4, at nonzero
                // difficulty, and never on level 72. Level 8 at difficulty 1 loads
                // "DataBossCampaign/LevelBoss8-2". The boss name still shows at difficulty 0.
                if (coutWave == waveLength && level % 4 == 0 && GameManager.difficultLevelCampaign != 0 && level != 72)
                {
                    wave = (GameObject)Resources.Load("DataBossCampaign/LevelBoss" + level + "-" + (GameManager.difficultLevelCampaign + 1));
                }
                else
                {
                    wave = (GameObject)Resources.Load("Level" + level + "-" + (i + 1));
                }
                if (coutWave == waveLength && level % 4 == 0)
                {
                    Singleton<NameBossView>.Instance.Show(level / 4, GameManager.difficultLevelCampaign + 1);
                }
            }

            checkWave = Instantiate(wave, Vector3.zero, wave.transform.rotation) as GameObject;
            // Level 72 passes i * 1000 after its third wave; levels from 52 up pass 10 - i.
            if (level == 72 && i > 2)
            {
                checkWave.GetComponent<ConfigEndless>().IsEndLess(i * 1000);
            }
            else
            if (level >= 52)
            {
                checkWave.GetComponent<ConfigEndless>().IsEndLess(10 - i);
            }
            checkWave.SetActive(false);
            startCheckNull = true;
            // The achievement count rises for each non-tutorial campaign wave created.
            if (!TSingleton<GameContext>.Instance.isTutorial)
            {
                AchivermentManager.timesPassWaveCampaign += 1;
                Singleton<AchivermentManager>.Instance.UpdateData();
            }
        }
        else
        {
            // Each levelEvent entry names the level for one wave, appended after "Level". On the
            // last wave the entry must parse as an int: "40" is above 36, so it loads
            // "LevelBoss40-3" and shows boss 10 at variant 3.
            if (coutWave == waveLength)
            {
                if (int.Parse(levelEvent[i]) <= 36)
                {
                    wave = (GameObject)Resources.Load("DataBossCampaign/LevelBoss" + levelEvent[i] + "-2");
                    Singleton<NameBossView>.Instance.Show(int.Parse(levelEvent[i]) / 4, 2);
                }
                else
                {
                    wave = (GameObject)Resources.Load("DataBossCampaign/LevelBoss" + levelEvent[i] + "-3");
                    Singleton<NameBossView>.Instance.Show(int.Parse(levelEvent[i]) / 4, 3);
                }
            }
            else
            {
                wave = (GameObject)Resources.Load("Level" + levelEvent[i]);
            }
            checkWave = Instantiate(wave, Vector3.zero, wave.transform.rotation) as GameObject;
            checkWave.SetActive(false);
            startCheckNull = true;
        }
    }

    IEnumerator CreateWave()
    {
        yield return new WaitForSeconds(1f);
        // Endless and four-player go through CreateEndless; every other mode rebuilds through
        // Create.
        if (endless)
        {
            CreateEndless();
        }
        else if (fourPlayer)
        {
            CreateEndless(false);
        }
        else
        {
            Create();
        }
    }
    void ShowWave()
    {
        if (endless||fourPlayer)
        {
            // Endless and four-player show just the wave number; other modes show "n/total", such
            // as "3/10".
            waveText.text = (i + 1) + string.Empty;
        }
        else
        {
            waveText.text = (i + 1) + "/" + waveLength;
        }
        check = true;
        titleWave.SetActive(true);
        // Show is found by name and called after 2 s, keeping the wave inactive while its title is
        // visible.
        Invoke("Show", 2f);
    }

    void Show()
    {
        titleWave.SetActive(false);
        checkWave.SetActive(true);
    }
}
