// Stand-in for the Unity engine's built-in components (physics bodies, animator, lines, audio) and
// its services (screen, quality, application, PlayerPrefs kept in memory).
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Keeps component and service state in plain fields and in-memory dictionaries that take effect at
/// once, and prints where Unity would play a sound or open a link.
/// </summary>
public enum ForceMode
{
    Force,
    Impulse
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
    {
        // Changes velocity at once and takes Force as force times a fixed 0.02 with no mass,
        // unlike Unity, which divides by mass and applies the force in its physics step.
        velocity = velocity + (mode == ForceMode.Impulse ? force : force * 0.02f);
    }
}

public class Animator : Behaviour
{
    Dictionary<int, float> layerWeights = new Dictionary<int, float>();
    // The host's: the last trigger set.
    public string lastTrigger;

    public void SetLayerWeight(int layerIndex, float weight)
    {
        layerWeights[layerIndex] = weight;
    }

    public float GetLayerWeight(int layerIndex)
    {
        float weight;
        layerWeights.TryGetValue(layerIndex, out weight);
        return weight;
    }

    public void SetTrigger(string name)
    {
        lastTrigger = name;
    }
}

public class LineRenderer : Component
{
    public Material material;
    public float startWidth;
    public float endWidth;
    Vector3[] positions = new Vector3[2];

    public void SetPosition(int index, Vector3 position)
    {
        positions[index] = position;
    }

    public void SetWidth(float start, float end)
    {
        startWidth = start;
        endWidth = end;
    }
}

public class HingeJoint : Component
{
    public Vector3 anchor;

    // With no connected body, the anchor's point in the world.
    public Vector3 connectedAnchor
    {
        get { return transform.position + transform.rotation * anchor; }
    }
}

public class Collider : Component
{
}

public class Material : Object
{
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip)
    {
        if (enabled)
            Console.WriteLine("Playing " + clip.name);
    }
}

public class CanvasGroup : Component
{
    public float alpha = 1;
}

public class HideInInspector : Attribute
{
}

public enum Space
{
    World
}

public static class Screen
{
    public static int width;
    public static int height;
    public static bool fullScreen;
    public static int sleepTimeout;

    public static void SetResolution(int width, int height, bool fullScreen)
    {
        Screen.width = width;
        Screen.height = height;
        Screen.fullScreen = fullScreen;
    }
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

public static class QualitySettings
{
    static int level;

    public static void SetQualityLevel(int index, bool applyExpensiveChanges)
    {
        level = index;
    }

    public static int GetQualityLevel()
    {
        return level;
    }
}

public enum RuntimePlatform
{
    OSXEditor,
    WindowsEditor,
    LinuxPlayer
}

public enum NetworkReachability
{
    NotReachable,
    ReachableViaLocalAreaNetwork
}

public static class Application
{
    // The host sets it as the device's network comes and goes.
    public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

    public static RuntimePlatform platform
    {
        // Fixed to LinuxPlayer in this stub, whatever host it runs on.
        get { return RuntimePlatform.LinuxPlayer; }
    }

    public static void OpenURL(string url)
    {
        Console.WriteLine("Opening " + url);
    }
}

public static class PlayerPrefs
{
    static Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key)
    {
        int value;
        ints.TryGetValue(key, out value);
        return value;
    }

    public static void SetInt(string key, int value)
    {
        ints[key] = value;
    }

    public static void Save()
    {
    }

    public static void DeleteAll()
    {
        ints.Clear();
    }
}

public class AsyncOperation
{
    public bool allowSceneActivation = true;
    internal int sceneBuildIndex;
}
