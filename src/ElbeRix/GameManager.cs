/*
 * Runs a match screen whose score rises by one every 0.1 seconds until it reaches a random target,
 * then shows the end button. Between OnEnable and OnDisable it listens to the TournamentHandler
 * singleton, printing each state and, on EndTournament, stopping the count early. Sending submits
 * the score, then reloads the Tournament scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

namespace ElbeRix
{
    public class GameManager : MonoBehaviour
    {
        public Text score;
        public Text tournamentEvent;
        public GameObject endButton;

        private int scoreInt = 0;
        private int maxScoreInt = 10;
        private Coroutine scoreRoutine;

        void OnEnable()
        {
            (TSingleton<TournamentHandler>.Instance).OnTournamentEvent += this.OnTournamentEvent;
        }

        void OnDisable()
        {
            (TSingleton<TournamentHandler>.Instance).OnTournamentEvent -= this.OnTournamentEvent;
        }

        // Use this for initialization
        void Start()
        {
            // Integer Random.Range excludes its upper bound, so the target is 10 to 29.
            maxScoreInt = UnityEngine.Random.Range(10, 30);
            scoreRoutine = StartCoroutine(IOnScoreChange());
        }

        IEnumerator IOnScoreChange()
        {
            while (true)
            {
                scoreInt++;
                score.text = string.Format("{0}", scoreInt);
                // Counting starts at 0 and rises by one, so equality is always reached; a target
                // of 12 ends after 12 ticks, about 1.1 seconds.
                if (scoreInt == maxScoreInt)
                {
                    endButton.SetActive(true);
                    yield break;
                }
                yield return new WaitForSeconds(0.1f);
            }
        }

        void OnTournamentEvent(EventFireState state)
        {
            tournamentEvent.text = state.ToString();
            if (state == EventFireState.EndTournament)
            {
                endButton.SetActive(true);
                // Null if the event arrives before Start has begun the coroutine.
                if (scoreRoutine != null) StopCoroutine(scoreRoutine);
            }
        }

        public void OnSendClick()
        {
            (TSingleton<TournamentHandler>.Instance).SendUserMatchInfo(scoreInt, "10:02", () =>
            {
                SceneManager.LoadScene("Tournament");
            }
            );
        }
    }
}
