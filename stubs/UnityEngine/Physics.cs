// A stand-in for the Unity engine, written from what the game's scripts call: bodies, box colliders, contacts and rays.
// No gravity and no contact response: bodies move by their velocity, and overlaps are only reported.
namespace UnityEngine;

public enum ForceMode2D { Force, Impulse }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    Vector2? target;

    // An impulse on a body of mass 1.
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;

    // The body is moved there at the next physics step.
    public void MovePosition(Vector2 position) => target = position;

    internal void Step()
    {
        Vector2 next = target ?? (Vector2)transform.position + velocity * Time.fixedDeltaTime;
        transform.position = new Vector3(next.x, next.y, transform.position.z);
        target = null;
    }
}

// A box of size centred on its transform.
public class Collider2D : Behaviour
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
    internal Vector2 min => (Vector2)transform.position - size * 0.5f;
    internal Vector2 max => (Vector2)transform.position + size * 0.5f;
}

public class Collision2D
{
    public GameObject gameObject { get; internal set; }
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public static class Physics2D
{
    internal static readonly HashSet<(int, int)> ignored = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
    {
        if (ignore) ignored.Add(Layers(layer1, layer2));
        else ignored.Remove(Layers(layer1, layer2));
    }

    public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(Layers(layer1, layer2));

    // The nearest active collider that the segment from origin meets.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
    {
        var hit = new RaycastHit2D();
        float nearest = float.MaxValue;
        direction = direction.normalized;
        foreach (var c in Colliders())
        {
            float enter = 0, exit = distance;
            if (Slab(origin.x, direction.x, c.min.x, c.max.x, ref enter, ref exit)
                && Slab(origin.y, direction.y, c.min.y, c.max.y, ref enter, ref exit) && enter < nearest)
                (hit.collider, nearest) = (c, enter);
        }
        return hit;
    }

    // Narrows [enter, exit] to where the ray is between low and high on one axis.
    static bool Slab(float origin, float direction, float low, float high, ref float enter, ref float exit)
    {
        if (Math.Abs(direction) < 1e-6f) return origin >= low && origin <= high;
        float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
        enter = Math.Max(enter, Math.Min(t1, t2));
        exit = Math.Min(exit, Math.Max(t1, t2));
        return enter <= exit;
    }

    // Moves the bodies, then reports each overlapping pair of colliders to both objects' scripts.
    internal static void Step()
    {
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy).ToList()) o.GetComponent<Rigidbody2D>()?.Step();
        var colliders = Colliders();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                var (a, b) = (colliders[i], colliders[j]);
                if (a.gameObject == b.gameObject || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)
                    || Math.Abs(a.transform.position.x - b.transform.position.x) >= (a.size.x + b.size.x) / 2
                    || Math.Abs(a.transform.position.y - b.transform.position.y) >= (a.size.y + b.size.y) / 2) continue;
                now.Add((a, b));
                bool entered = !touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    if (entered) Tell(a, b, "OnTriggerEnter2D", c => c);
                    Tell(a, b, "OnTriggerStay2D", c => c);
                }
                else if (entered) Tell(a, b, "OnCollisionEnter2D", c => new Collision2D { gameObject = c.gameObject });
            }
        touching = now;
    }

    static void Tell(Collider2D a, Collider2D b, string message, Func<Collider2D, object> about)
    {
        foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList()) script.Send(message, about(b));
        foreach (var script in b.gameObject.components.OfType<MonoBehaviour>().ToList()) script.Send(message, about(a));
    }

    static List<Collider2D> Colliders() => Engine.objects.Where(o => o.activeInHierarchy)
        .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

    static (int, int) Layers(int a, int b) => (Math.Min(a, b), Math.Max(a, b));
}
