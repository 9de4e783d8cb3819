// Stand-in for Unity's Standard Assets (cross-platform touch input and the SmoothFollow camera
// script) and for the CnControls touch-input asset, of which nothing is used.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, int> buttonFrames = new Dictionary<string, int>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string name)
        {
            int frame;
            return buttonFrames.TryGetValue(name, out frame) && frame == Time.frameCount;
        }

        public static float GetAxis(string name)
        {
            float value;
            axes.TryGetValue(name, out value);
            return value;
        }

        // The touch controls' calls: a button is down during the one frame after the press.
        public static void SetButtonDown(string name)
        {
            buttonFrames[name] = Time.frameCount + 1;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        // The host's, for a fresh start.
        public static void Clear()
        {
            buttonFrames.Clear();
            axes.Clear();
        }
    }
}

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance = 10;
        public float height = 5;
        public float rotationDamping;
        public float heightDamping;
    }
}

namespace CnControls
{
}
