using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gameplay
{
    /// <summary>
    /// End of game board; while playing is set the popups' cancel buttons are ignored.
    /// </summary>
    public class EndGameBoard : MonoBehaviour
    {
        public bool playing;

        /// <summary>
        /// Unpauses and loads the level again from the start.
        /// </summary>
        public void Replay()
        {
            Time.timeScale = 1f;
            Singleton<GameData>.Instance.IsGamePaused = false;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
