// Stand-in for the Google Analytics plug-in's tracker: it prints each screen logged.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title)
    {
        print("Analytics screen: " + title);
    }
}
