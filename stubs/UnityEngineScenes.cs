// Stand-in for the Unity engine's scene loading (a load changes the active scene and nothing else)
// and its UI Text and Button.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int activeScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            activeScene = sceneBuildIndex;
            Console.WriteLine("Scene " + sceneBuildIndex + " loaded");
        }

        // Loads at the end of the first frame in which allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation load = new AsyncOperation();
            load.sceneBuildIndex = sceneBuildIndex;
            Engine.loads.Add(load);
            return load;
        }

        public static Scene GetActiveScene()
        {
            Scene scene = new Scene();
            scene.buildIndex = activeScene;
            return scene;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
    }
}
