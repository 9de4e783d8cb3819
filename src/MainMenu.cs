using UnityEngine;

// The menu scene's manager: only what the ad handler reads of it is here.
public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance;
    [HideInInspector]
    public AsyncOperation asyncLevelLoad;

    void Awake()
    {
        Instance=this;
    }
}
