/*
 * Switches between the menu, gameplay and game-over screens and shows the score and music state.
 * Play starts the menu animation, and after a delay ShowGameplayUI reveals the gameplay canvas and
 * the queue and starts the music. GameOver compares the final score from VulcaoManager with the
 * saved Highscore and keeps the larger. The music buttons show the same MusicOff preference that
 * AudioManager writes.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    // Singleton
    public static UIManager instance;
    #region Canvas
    [Header("Canvas")]
    public GameObject gameplayCanvas;
    public GameObject gameOver;
    public GameObject tapUI;
    public GameObject filaSacrificio;
    #endregion Canvas
    // Animations
    public Animator menuAnim;
    public bool gameHasStarted;

    #region Game Over
    [Header("Game Over")]
    public Text score;
    public Text topScore;
    public Text ScoreGamePlay;
    #endregion Game Over

    #region Music
    [Header("Music")]
    public Image musicButtonGameplay;
    public Image musicButtonGameOver;
    public Sprite musicOn;
    public Sprite musicOff;
    #endregion Music



    private void Start()
    {

        if(instance == null)
        {
            instance = this;
        }

       UpdateMusicButton();
    }

    public void Play()
    {
        // Animation
        menuAnim.SetTrigger("play");
        // Invoke uses scaled time, so with the timeScale of 3 set by GameManager this waits half a
        // real second; the string must match the method name.
        Invoke("ShowGameplayUI", 1.5f);
    }

    public void ShowGameplayUI()
    {
        gameplayCanvas.SetActive(true);
        // AudioManager adjusts the music intensity only while this is true.
        gameHasStarted = true;
        filaSacrificio.SetActive(true);
        AudioManager.instance.StartGame();
    }

    public void HideTapUI()
    {
        tapUI.SetActive(false);
    }

    public void GameOver()
    {
        gameHasStarted = false;
        gameplayCanvas.SetActive(false);
        gameOver.SetActive(true);
        int scoreFinal = VulcaoManager.Instance.Score;
        score.text = scoreFinal.ToString();

        // A missing Highscore key reads as 0, so any positive first score becomes the record.
        if(scoreFinal > PlayerPrefs.GetInt("Highscore"))
        {
            topScore.text = "TOP " + scoreFinal.ToString();
            PlayerPrefs.SetInt("Highscore", scoreFinal);
        }
        else
        {
            topScore.text = "TOP " + PlayerPrefs.GetInt("Highscore").ToString();
        }
    }

    public void UpdateMusicButton()
    {
        if(PlayerPrefs.GetInt("MusicOff") > 0)
        {
            musicButtonGameOver.sprite = musicOff;
            musicButtonGameplay.sprite = musicOff;
        }
        else
        {
            musicButtonGameOver.sprite = musicOn;
            musicButtonGameplay.sprite = musicOn;
        }
    }

    public void UpdateScore()
    {
        ScoreGamePlay.text = VulcaoManager.Instance.Score.ToString();
    }

    public void RestartGame()
    {
        // Reloads the scene named TestScene, which must be in the build's scene list.
        SceneManager.LoadScene("TestScene");
    }
}
