/*
 * Plays the game's music and sound effects and holds the global mute setting. Three background
 * loops start together and muted, then are unmuted in layers. StartGame opens the low layer. Each
 * frame while UIManager reports a running game, the time left on Timer decides which higher layers
 * sound. GameOver mutes all three and plays the game-over clip. SwitchAudio and UpdateMusic keep
 * the listener volume and the saved MusicOff preference in step, and UIManager reads the same
 * preference for its buttons.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    
    /// <summary>
    /// Set by the first instance to run Start; a later instance leaves it unchanged.
    /// </summary>
    public static AudioManager instance;
    private bool isAudioOn;
    #region Background Music
    [Header("Background Music")]
    public AudioSource lowIntensity;
    public AudioSource mediumIntensity;
    public AudioSource highIntensity;
    public AudioSource gameOver;
    public AudioSource intro;
    #endregion Background Music
    #region Sound Effects
    [Header("Sound Effects")]
    public AudioSource burningSound;
    public AudioSource screamingSound;
    #endregion Sound Effects
    // Start is called before the first frame update
    void Start()
    {
        if(instance == null)
        {
            instance = this;
        }
        // Applies the saved mute choice; a missing MusicOff key reads as 0, so audio starts on.
        UpdateMusic();
        
        // All three loops start in the same frame and are only muted, so unmuting a layer later
        // brings it in at the same point as the others.
        lowIntensity.Play();
        lowIntensity.mute = true;
        mediumIntensity.Play();
        mediumIntensity.mute = true;
        highIntensity.Play();
        highIntensity.mute = true;
    }

    private void Update()
    {
        if (UIManager.instance.gameHasStarted) { 
           ControlBackgroundMusic();
        }
    }

    public void StartGame()
    {
        intro.Stop();
        lowIntensity.mute = false;
    }

    public void PlayBurningSoundEffect()
    {
        burningSound.Play();
    }

    public void PlayScreamingSoundEffect()
    {
        screamingSound.Play();
    }

    public void SwitchAudio()
    {
        if (isAudioOn)
        {
            isAudioOn = false;
            AudioListener.volume = 0f;
            PlayerPrefs.SetInt("MusicOff", 1);
        }
        else
        {
            isAudioOn = true;
            AudioListener.volume = 1f;
            PlayerPrefs.SetInt("MusicOff", 0);
        
        }
        // The preference is written above before this refresh, since UpdateMusicButton reads the
        // preference rather than isAudioOn.
        UIManager.instance.UpdateMusicButton();
    }

    public void UpdateMusic()
    {
        if (PlayerPrefs.GetInt("MusicOff") > 0)
        {
            isAudioOn = false;
            AudioListener.volume = 0f;
        }
        else
        {
            isAudioOn = true;
            AudioListener.volume = 1f;
        
        }
    }

    void ControlBackgroundMusic()
    {
        // With maxTime 60, from 30 up only the low loop plays, from 15 to below 30 the medium one
        // joins, and below 15 the high one is unmuted too; that last branch touches only the high
        // loop, so medium keeps the state the quarter band left it in.
        if (Timer.instance != null)
        {
            if (Timer.instance.currentTime >= Timer.instance.maxTime / 2)
            {
                if (!mediumIntensity.mute)
                {
                    mediumIntensity.mute = true;
                }

                if (!highIntensity.mute)
                {
                    highIntensity.mute = true;
                }
            }
            else if (Timer.instance.currentTime >= Timer.instance.maxTime / 4)
            {
                if (mediumIntensity.mute)
                {
                    mediumIntensity.mute = false;
                }

                if (!highIntensity.mute)
                {
                    highIntensity.mute = true;
                }
            }
            else
            {
                if (highIntensity.mute)
                {
                    highIntensity.mute = false;
                }
            }
        }
    }

    public void GameOver()
    {
        lowIntensity.mute = true;
        mediumIntensity.mute = true;
        highIntensity.mute = true;

        gameOver.Play();
    }


}
