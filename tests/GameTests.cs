using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/jobs.md, through the game's scripts and the stand-in's loop.</summary>
public class GameTests
{
    public GameTests() => Engine.Reset();

    static GameObject Make(string tag = "Untagged", float x = 0, float y = 0, int layer = 0, bool trigger = false)
    {
        var o = new GameObject(tag) { tag = tag, layer = layer };
        o.transform.position = new Vector3(x, y, 0);
        o.AddComponent<Collider2D>().isTrigger = trigger;
        return o;
    }

    [Fact]
    public void CameraKeepsItsStartingOffsetFromThePlayer()
    {
        var player = Make("Player");
        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<CameraFollow>().player = player;
        Engine.Step();
        player.transform.position = new Vector3(4, 2, 0);
        Engine.Step();
        Assert.Equal(new Vector3(4, 3, -10), camera.transform.position);
    }
}
