// A stand-in for the Unity engine: Engine, its own loop, calls the scripts in the order Unity gives a frame.
using UnityEngine.SceneManagement;
using System.Collections;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<MonoBehaviour> added = new();
    internal static readonly List<Object> doomed = new();
    static readonly List<Routine> routines = new();
    static double time;
    internal static int frame;

    internal record Routine(MonoBehaviour owner, IEnumerator steps)
    {
        public double wake;
    }

    // Empties the world, the build list and Input; time runs at scale 1 and no layers are ignored.
    public static void Reset()
    {
        objects.Clear();
        added.Clear();
        doomed.Clear();
        routines.Clear();
        (time, frame, Time.timeScale) = (0, 0, 1);
        Physics2D.ignored.Clear();
        SceneManager.scenes.Clear();
        SceneManager.active = SceneManager.next = -1;
        Input.axes.Clear();
        Input.held.Clear();
        Application.quit = false;
    }

    // Runs frames for that many seconds, or until Application.Quit.
    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !Application.quit; i++) Step();
    }

    // One frame: Awake and Start, FixedUpdate and physics, Update, coroutines, LateUpdate, then the end of the frame.
    public static void Step()
    {
        frame++;
        var starting = added.Where(b => b.gameObject.activeInHierarchy).ToList();
        added.RemoveAll(b => b.destroyed || starting.Contains(b));
        foreach (var b in starting) b.Send("Awake");
        foreach (var b in starting)
        {
            b.started = true;
            b.Send("Start");
        }
        if (Time.timeScale > 0)
        {
            Each("FixedUpdate");
            Physics2D.Step();
        }
        Each("Update");
        foreach (var r in routines.ToList()) if (r.owner && time >= r.wake - 1e-4) Resume(r);
        Each("LateUpdate");
        time += Time.deltaTime;
        foreach (var obj in doomed.ToList()) Remove(obj);
        doomed.Clear();
        SceneManager.LoadPending();
        routines.RemoveAll(r => r.owner.destroyed);
    }

    static void Each(string message)
    {
        foreach (var b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Send(message);
    }

    internal static void Resume(Routine routine)
    {
        if (!routine.steps.MoveNext()) { routines.Remove(routine); return; }
        routine.wake = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
        if (!routines.Contains(routine)) routines.Add(routine);
    }

    internal static void Remove(Object obj)
    {
        obj.destroyed = true;
        if (obj is not GameObject gameObject) return;
        objects.Remove(gameObject);
        foreach (var c in gameObject.components) c.destroyed = true;
        foreach (var child in objects.Where(o => o.transform.parent == gameObject.transform).ToList()) Remove(child);
    }
}

public static class Time
{
    public static float timeScale = 1;
    public static float fixedDeltaTime => 0.02f;
    public static float deltaTime => fixedDeltaTime * timeScale;
}

// Reads what the host set: axes by value, buttons held or not.
public static class Input
{
    internal static readonly Dictionary<string, float> axes = new();
    internal static readonly Dictionary<string, int> held = new(); // a held button and the frame it went down in

    public static void SetAxis(string name, float value) => axes[name] = value;

    public static void SetButton(string name, bool down)
    {
        if (!down) held.Remove(name);
        else held.TryAdd(name, Engine.frame + 1);
    }

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    public static bool GetButton(string buttonName) => held.ContainsKey(buttonName);
    public static bool GetButtonDown(string buttonName) => held.TryGetValue(buttonName, out int f) && f == Engine.frame;
}
