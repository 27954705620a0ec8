using UnityEngine;

public class ExpressionController : MonoBehaviour
{
    private SpriteRenderer _sprite;

    public Sprite[] Expressions;



    float tempoFrame;

    // Start is called before the first frame update
    void Start()
    {
        _sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Timer.instance == null || !Timer.instance.isOn)
        {
            return;
        }

        

        // Splits the full time into one slice per sprite. With maxTime 10 and 5 sprites each slice
        // is 2.
        tempoFrame = Timer.instance.maxTime / Expressions.Length;

        // Convert.ToInt32 rounds to nearest. currentTime 10 gives 5 - 1 = 4, the last sprite, and
        // 0.9 gives 0 - 1, clamped to 0.
        int currentFrame = Mathf.Max(System.Convert.ToInt32(Timer.instance.currentTime / tempoFrame) - 1, 0);

        Debug.Log(currentFrame.ToString());

        _sprite.sprite = Expressions[currentFrame];
    }
}
