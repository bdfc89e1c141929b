// A stand-in for the Unity engine: bodies, box colliders, contacts and rays; no gravity and no contact response.
namespace UnityEngine;

/// <summary>
/// Both modes add the full force to velocity in this stub. In Unity, Force adds force times the
/// step time over the mass, not the whole force.
/// </summary>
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

// A box of that size centred on its transform.
public class Collider2D : Behaviour
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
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

    // The nearest active collider that the segment from origin meets, looked for in steps of 0.01.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
    {
        var colliders = Colliders();
        direction = direction.normalized;
        for (float along = 0; along <= distance; along += 0.01f)
        {
            var point = origin + direction * along;
            var hit = colliders.FirstOrDefault(c => Math.Abs(point.x - c.transform.position.x) <= c.size.x / 2
                && Math.Abs(point.y - c.transform.position.y) <= c.size.y / 2);
            if (hit != null) return new RaycastHit2D { collider = hit };
        }
        return default;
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
                // In this stub any overlapping pair is reported, even with no Rigidbody2D on
                // either object. Unity sends contact messages only when at least one of the two
                // has a body.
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
        // No OnTriggerExit2D, OnCollisionStay2D or OnCollisionExit2D is ever sent here, unlike
        // Unity.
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
