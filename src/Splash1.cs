/*
 * On load, this forces 1280x720 fullscreen, selects quality level 0, and stops the screen from
 * sleeping.
 */
using UnityEngine;
public class Splash1 : MonoBehaviour
{
    void Awake()
    {
        Screen.SetResolution(1280, 720, true);
        QualitySettings.SetQualityLevel(0, true);
        Screen.sleepTimeout=SleepTimeout.NeverSleep;
    }
}
