/*
 * Countdown panel for the wait before the next tournament: while enabled, it writes each string
 * from the handler's start-time tick into the clock text, and Show only activates it.
 */
using UnityEngine;
using ElbeRix;
using UnityEngine.UI;

namespace ElbeRix
{
    public class OnWaitNextTournament : MonoBehaviour
    {
        public Text clock;

        void OnEnable()
        {
            TournamentHandler.Instance.onStartTimeTickEvent += onTick;
        }

        void OnDisable()
        {
            TournamentHandler.Instance.onStartTimeTickEvent -= onTick;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }


        void onTick(string data)
        {
            clock.text = data;
        }
    }
}
