// A stand-in for the Unity engine: vectors, colours, the animator and other plain types.
namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 down => new Vector2(0, -1);
    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;
    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

/// <summary>
/// Vectors compare exactly here, as records. Unity's == on vectors treats values closer than about
/// 1e-5 as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color white => new Color(1, 1, 1, 1);
    public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    public static Color green => new Color(0, 1, 0, 1);
}

public class Material
{
    public Color color = Color.white;
}

// Draws nothing: it holds the material whose colour the scripts tint.
public class Renderer : Component
{
    /// <summary>
    /// Reading material gives this same field every time, whereas Unity's Renderer.material makes a
    /// copy of the shared material for the renderer.
    /// </summary>
    public Material material = new Material();
}

public class Sprite { }

// Plays no clips: it keeps the parameters the scripts set; a trigger reads as a bool that stays set.
public class Animator : Behaviour
{
    readonly Dictionary<string, float> parameters = new();
    public void SetTrigger(string name) => parameters[name] = 1;
    public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
    public void SetFloat(string name, float value) => parameters[name] = value;
    public bool GetBool(string name) => GetFloat(name) != 0;
    public float GetFloat(string name) => parameters.GetValueOrDefault(name);
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    internal static bool quit;

    public static void Quit()
    {
        quit = true;
        quitting?.Invoke();
    }
}
