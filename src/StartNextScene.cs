/*
 * Waits mPlaySceneInSeconds (6 by default, in scaled time) after starting, then loads the scene at
 * build index mNextScene (1 by default).
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class StartNextScene : MonoBehaviour
{
    public int mNextScene = 1;
    public float mPlaySceneInSeconds = 6.0f;
    // Use this for initialization
    void Start ()
    {
        StartCoroutine (PlayScene());
    }
	
	IEnumerator PlayScene()
    {
        yield return new WaitForSeconds(mPlaySceneInSeconds);		
        SceneManager.LoadScene(mNextScene);
    }
}
