/*
 * Loads the Tournament scene when the tournament button handler is invoked.
 */
using UnityEngine.SceneManagement;

namespace ElbeRix
{
    public class HomeManager : UnityEngine.MonoBehaviour
    {
        public void OnTournamentClick()
        {
            SceneManager.LoadScene("Tournament");
        }
    }
}
