// Stand-in for the Unity engine's object model: objects, components, scripts and their messages,
// and the frame loop (Engine, the host's calls) that drives them. No rendering, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    /// <summary>
    /// Unlike Unity, which destroys at the end of the frame and takes a GameObject's children with
    /// it, this stub destroys at once and leaves children untouched.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj != null)
            obj.Remove();
    }

    internal virtual void Remove()
    {
        destroyed = true;
    }

    /// <summary>
    /// An empty body in this stub; in Unity the object survives the next scene load instead of
    /// going with the old scene.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
    }

    // As in Unity, a destroyed object equals null.
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = (object)a == null || a.destroyed;
        bool bNull = (object)b == null || b.destroyed;
        if (aNull || bNull)
            return aNull && bNull;
        return (object)a == (object)b;
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public static implicit operator bool(Object obj)
    {
        return obj != null;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public override string name
    {
        get { return gameObject.name; }
        set { gameObject.name = value; }
    }

    public T GetComponent<T>() where T : Component
    {
        return gameObject.GetComponent<T>();
    }

    public bool CompareTag(string tag)
    {
        return gameObject.CompareTag(tag);
    }

    internal override void Remove()
    {
        gameObject.components.Remove(this);
        base.Remove();
    }
}

public class Behaviour : Component
{
    bool isEnabled = true;

    public bool enabled
    {
        get { return isEnabled; }
        set
        {
            if (isEnabled == value)
                return;
            isEnabled = value;
            if (gameObject.activeSelf)
                Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken;
    internal bool started;

    public void Invoke(string methodName, float time)
    {
        StartCoroutine(Engine.Later(this, methodName, time));
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Engine.Resume(new Engine.Pending(this, routine));
        return new Coroutine();
    }

    public static void print(object message)
    {
        Console.WriteLine(message);
    }
}

public enum SendMessageOptions
{
    RequireReceiver,
    DontRequireReceiver
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    public string tag = "Untagged";
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.world.Add(this);
    }

    public Transform transform { get; private set; }

    public bool activeSelf
    {
        get { return active; }
    }

    // Prints the change, so that a user sees dialogs and objects come and go.
    public void SetActive(bool value)
    {
        if (active == value)
            return;
        active = value;
        Console.WriteLine(name + (value ? " shown" : " hidden"));
        foreach (MonoBehaviour script in Scripts())
        {
            if (value)
                Wake(script);
            else if (script.enabled)
                Engine.Send(script, "OnDisable", null);
        }
    }

    static void Wake(MonoBehaviour script)
    {
        if (!script.awoken)
        {
            script.awoken = true;
            Engine.Send(script, "Awake", null);
        }
        if (script.enabled)
            Engine.Send(script, "OnEnable", null);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        // As in Unity, an object holds one renderer: a second is refused.
        if (component is LineRenderer && GetComponent<LineRenderer>() != null)
        {
            Debug.Log("Can't add a second LineRenderer to " + name);
            return null;
        }
        component.gameObject = this;
        components.Add(component);
        MonoBehaviour script = component as MonoBehaviour;
        if (script != null && active)
            Wake(script);
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        foreach (Component component in components)
        {
            T found = component as T;
            if (found != null)
                return found;
        }
        return null;
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    /// <summary>
    /// Compares the whole name only; Unity also accepts a path of parent and child names joined by
    /// slashes.
    /// </summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject go in Engine.world)
        {
            if (go.active && go.name == name)
                return go;
        }
        return null;
    }

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        if (!active)
            return;
        bool received = false;
        foreach (MonoBehaviour script in Scripts())
            received |= Engine.Send(script, methodName, value);
        if (!received && options == SendMessageOptions.RequireReceiver)
            Debug.Log("SendMessage " + methodName + " has no receiver!");
    }

    internal List<MonoBehaviour> Scripts()
    {
        List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        foreach (Component component in components)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
                scripts.Add(script);
        }
        return scripts;
    }

    internal override void Remove()
    {
        Engine.world.Remove(this);
        foreach (Component component in components)
            component.destroyed = true;
        base.Remove();
    }
}

// World positions and rotations only: a parent moves no child.
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    List<Transform> children = new List<Transform>();

    public Vector3 eulerAngles
    {
        get { return rotation.eulerAngles; }
        set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
    }

    public Vector3 localEulerAngles
    {
        // This stub sets the world rotation and has no getter, whereas Unity's localEulerAngles is
        // relative to the parent and readable.
        set { eulerAngles = value; }
    }

    public Vector3 forward
    {
        get { return rotation * Vector3.forward; }
    }

    /// <summary>
    /// Unlike Unity, this only appends to the new parent's child list: no parent is stored, an
    /// earlier parent keeps the child, and a null argument throws rather than detaching.
    /// </summary>
    public void SetParent(Transform parent)
    {
        parent.children.Add(this);
    }

    public Transform GetChild(int index)
    {
        return children[index];
    }

    public void LookAt(Transform target)
    {
        rotation = Quaternion.LookRotation(target.position - position);
    }

    public void Rotate(Vector3 eulers)
    {
        rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    /// <summary>
    /// relativeTo is ignored, so the translation is always along world axes; Unity with Space.Self
    /// first turns it by the object's rotation.
    /// </summary>
    public void Translate(Vector3 translation, Space relativeTo)
    {
        position = position + translation;
    }
}

public class Coroutine
{
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

// The host's calls: not Unity API.
public static class Engine
{
    internal class Pending
    {
        public MonoBehaviour owner;
        public IEnumerator routine;
        public double time;
        public int frame;

        public Pending(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    internal static List<GameObject> world = new List<GameObject>();
    internal static List<AsyncOperation> loads = new List<AsyncOperation>();
    static List<Pending> pending = new List<Pending>();
    static double time;

    // Plays frames of 0.02 s for that much game time.
    public static void Run(float seconds)
    {
        int frames = (int)Math.Round(seconds / 0.02);
        for (int i = 0; i < frames; i++)
            Frame();
    }

    // Empties the world, the pending calls, the time and PlayerPrefs, for a fresh start.
    public static void Reset()
    {
        foreach (GameObject go in world.ToArray())
            Object.Destroy(go);
        pending.Clear();
        loads.Clear();
        time = 0;
        Time.time = 0;
        Time.frameCount = 0;
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        SceneManagement.SceneManager.activeScene = 0;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
    }

    static void Frame()
    {
        Time.frameCount++;
        Time.deltaTime = 0.02f * Time.timeScale;
        List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        foreach (GameObject go in world.ToArray())
        {
            if (go.activeSelf)
                scripts.AddRange(go.Scripts());
        }
        foreach (MonoBehaviour script in scripts)
        {
            if (Live(script) && !script.started)
            {
                script.started = true;
                Send(script, "Start", null);
            }
        }
        if (Time.timeScale != 0)
            SendAll(scripts, "FixedUpdate");
        SendAll(scripts, "Update");
        time += 0.02 * Time.timeScale;
        Time.time = (float)time;
        foreach (Pending call in pending.ToArray())
        {
            if (call.time <= time + 0.0001 && call.frame <= Time.frameCount)
            {
                pending.Remove(call);
                Resume(call);
            }
        }
        foreach (AsyncOperation load in loads.ToArray())
        {
            if (load.allowSceneActivation)
            {
                loads.Remove(load);
                SceneManagement.SceneManager.LoadScene(load.sceneBuildIndex);
            }
        }
    }

    static bool Live(MonoBehaviour script)
    {
        return !script.destroyed && script.enabled && script.gameObject.activeSelf;
    }

    static void SendAll(List<MonoBehaviour> scripts, string message)
    {
        foreach (MonoBehaviour script in scripts)
        {
            if (Live(script) && script.started)
                Send(script, message, null);
        }
    }

    internal static IEnumerator Later(MonoBehaviour script, string methodName, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Send(script, methodName, null);
    }

    // Runs a coroutine (an Invoke is one) up to its next yield; a destroyed script's are dropped.
    internal static void Resume(Pending call)
    {
        if (call.owner.destroyed)
            return;
        try
        {
            if (!call.routine.MoveNext())
                return;
        }
        catch (Exception e)
        {
            Report(e);
            return;
        }
        WaitForSeconds wait = call.routine.Current as WaitForSeconds;
        call.time = time + (wait == null ? 0 : wait.seconds);
        call.frame = Time.frameCount + 1;
        pending.Add(call);
    }

    // Calls a script's message by name, whatever its access; false when it has none.
    internal static bool Send(Object target, string name, object value)
    {
        if (target.destroyed)
            return false;
        MethodInfo method = Find(target.GetType(), name);
        if (method == null)
            return false;
        try
        {
            method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
        }
        catch (TargetInvocationException e)
        {
            Report(e.InnerException);
        }
        return true;
    }

    static MethodInfo Find(Type type, string name)
    {
        MethodInfo found = null;
        for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
        {
            foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (method.Name == name && !method.IsGenericMethod && method.GetParameters().Length <= 1)
                    found = method;
            }
        }
        return found;
    }

    static void Report(Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}
