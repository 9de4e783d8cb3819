/*
 * A countdown shown as mm:ss. StartTimer sets the starting seconds and unpauses it. Update
 * subtracts frame time and formats the remainder. When time runs out, it stops and reports a loss
 * to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{

    public Text timerText;
    float minutes;
    float seconds;
    string minuteText;
    string secondsText;
    float totalTime;
    public float timeLeft=300.0f;
    public bool stop=true;

    // Use this for initialization
    void Start()
    {

    }
    public void StartTimer(float from)
    {
        stop=false;
        timeLeft=from;
        totalTime=from;
    }

    void Update()
{
        if (!stop)
        {
            timeLeft-=Time.deltaTime;
            minutes=Mathf.Floor(timeLeft/60);
            // Example: timeLeft 125.7 gives minutes 2 and seconds 5, shown as "02:05".
            seconds=Mathf.Floor(timeLeft%60);
            if (seconds>59)
            {
                seconds=59;
            }
            // Minutes turn negative as soon as timeLeft drops below 0, so the display holds 00:00
            // during the final second and the loss fires on the next frame.
            if (minutes<0)
            {
                stop=true;
                minutes=0;
                seconds=0;                
                GameManager.instance.gameOver=true;
                GameManager.instance.GameOver("lose");
            }

            if (minutes < 10)
                minuteText="0"+minutes;
            else
                minuteText=minutes.ToString();

            if (seconds < 10)
                secondsText="0"+seconds;
            else
                secondsText=seconds.ToString();

            timerText.text=minuteText+":"+secondsText;
        }
    }
}
