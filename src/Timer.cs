/*
 * Counts down the time left, shows it on a Slider on the same object, and ends the game at zero.
 * Each frame while isOn, currentTime drops by deltaTime divided by filter. Every interval seconds,
 * filter shrinks by decreaseRate but stays at or above minFilter, so the drain speeds up.
 * VulcaoManager adds or removes time through IncreaseTimer and DecreaseTimer, which clamp the
 * result to the range 0 to maxTime.
 */
using UnityEngine.UI;
using UnityEngine;

public class Timer : MonoBehaviour
{
    #region Singleton
    public static Timer instance;
    #endregion Singleton

    #region Settings
    [Header("Settings")]
    private Slider slider;
    public float maxTime;
    public float filter;
    [HideInInspector]
    public float currentTime;
    public GameObject fillArea;
    public bool isOn;
    #endregion Settings

    private float totalTime;
    public float interval;
    public float decreaseRate;
    public float minFilter;

    void Start()
    {
        //Singleton
        if(instance == null)
        {
            instance = this;
        }
        // initialize timer 
        slider = GetComponent<Slider>();
        currentTime = maxTime;
        slider.maxValue = maxTime;
        slider.minValue = 0;
    }

    public void StartTimer()
    {
        isOn = true;
    }

    public void IncreaseTimer(float timeToIncrease)
    {
        currentTime += timeToIncrease;
        if(currentTime > maxTime)
        {
            currentTime = maxTime;
        }
    }

    public void DecreaseTimer(float timeToDecrease)
    {
        currentTime -= timeToDecrease;
        if (currentTime < 0)
        {
            currentTime = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isOn)
        {
            
            //decrase time
            currentTime -= Time.deltaTime / filter;
            // stop timer at 0 and sacrifice 
            if (currentTime < 0)
            {
                currentTime = 0;
                AudioManager.instance.PlayScreamingSoundEffect();
                AudioManager.instance.GameOver();
                FilaSacrificioManager.Instance.DestruirFila();
                UIManager.instance.GameOver();
                fillArea.SetActive(false);
            }

            // Acerela o tempo de decremento do filtro
            if  (totalTime > interval)
            {
                filter = Mathf.Max(filter - decreaseRate, minFilter);

                totalTime = 0;
            }

            slider.value = currentTime;
            totalTime += Time.deltaTime;
        }
    }
}
