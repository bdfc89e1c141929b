// The start: builds the game's scenes from its scripts and plays it as a player would.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// These are filled in by the scene builders when their scene loads. The play loop reads them, so
// menu is null until MainMenu has been built.
PlayGame menu = null;
GameObject player = null, enemy = null;

// The order of these calls sets the build indices: SchoolLogo 0, MainMenu 1, Level1 2, Credit1 3,
// HowToPlay 4. Each build runs only when a queued load is carried out at the end of a frame.
void Scene(string name, Action build) => SceneManager.AddScene(name, () =>
{
    Console.WriteLine($"scene {name}");
    build();
});

// With a parent, x and y are relative to it and the object follows it. Every object made here gets
// the default 1 by 1 box collider.
GameObject Make(string name, float x, float y, string tag = "Untagged", int layer = 0, bool trigger = false, GameObject parent = null)
{
    var o = new GameObject(name) { tag = tag, layer = layer };
    o.transform.SetParent(parent?.transform);
    o.transform.localPosition = new Vector3(x, y, 0);
    o.AddComponent<Collider2D>().isTrigger = trigger;
    return o;
}

Scene("SchoolLogo", () => new GameObject("logo").AddComponent<SchoolLogo>());
Scene("MainMenu", () => menu = new GameObject("menu").AddComponent<PlayGame>());
Scene("Level1", () =>
{
    // Centred at x 14 and 32 wide, the ground spans x -2 to 30, under the player's start, both
    // keys and the exit at 24.
    Make("ground", 14, -1, layer: 10).GetComponent<Collider2D>().size = new Vector2(32, 1);
    // At y -0.05 the player's box bottom is at -0.55, 0.05 into the ground's top at -0.5, so
    // contact is reported on the first physics step.
    player = Make("player", 0, -0.05f, "Player", 8);
    player.AddComponent<Rigidbody2D>();
    player.AddComponent<Renderer>();
    var animator = player.AddComponent<Animator>();
    var move = player.AddComponent<PlayerMovement>();
    (move.moveSpeed, move.animator) = (5, animator);
    var health = player.AddComponent<PlayerHealth>();
    (health.Level, health.MaxHealth, health.fullheart, health.emptyHeart) = (2, 3, new Sprite(), new Sprite());
    health.hearts = Enumerable.Range(0, 3).Select(i => new GameObject("heart").AddComponent<Image>()).ToArray();
    var attack = player.AddComponent<PlayerAttack>();
    (attack.animator, attack.startTimeBtwAttack, attack.Sword) = (animator, 0.3f, Make("sword", 0.8f, 0, "PlayerSword", trigger: true, parent: player));
    new GameObject("camera").AddComponent<CameraFollow>().player = player;

    enemy = Make("enemy", 12, -0.05f, "Enemy");
    enemy.AddComponent<Animator>();
    var patrol = enemy.AddComponent<EnemyPatrol>();
    (patrol.speed, patrol.groundDetection) = (1, new GameObject("groundDetection").transform);
    // As a child, the probe stays 0.6 from the enemy on its local x axis as it moves.
    patrol.groundDetection.SetParent(enemy.transform);
    patrol.groundDetection.localPosition = new Vector3(0.6f, 0, 0);
    var swing = enemy.AddComponent<EnemyAttack>();
    (swing.playerPos, swing.startTimeBtwAttack, swing.Sword) = (player.transform, 2, Make("sword", 0.8f, 0, "EnemyAttack", trigger: true, parent: enemy));
    enemy.AddComponent<EnemyHealth>().health = 2;

    Make("key", 4, 0, trigger: true).AddComponent<KeyScript>();
    Make("key", 8, 0, trigger: true).AddComponent<KeyScript>();
    Make("exit", 24, 0, trigger: true).AddComponent<NextLevelTrigger>().currentlevel = 3;
    new GameObject("pause").AddComponent<PauseGame>().pauseMenu = new GameObject("pauseMenu");
});
Scene("Credit1", () => new GameObject("credits").AddComponent<CreditsTrans>().NextCredit = 1);
Scene("HowToPlay", () => { });

// LoadScene only queues index 0. The first stepped frame builds SchoolLogo, and 3.5 s is 175
// frames.
SceneManager.LoadScene(0);
Engine.Run(3.5f);
menu.EnterGame();
Engine.Step();
// In Level1: walk right, stop to swing at the enemy while it is in reach, on to the exit once both keys are taken.
for (int frame = 0; SceneManager.GetActiveScene().name == "Level1"; frame++)
{
    // 3000 frames of 0.02 s is 60 s, and exit code 1 marks a failed run.
    if (frame == 3000) { Console.Error.WriteLine("the exit was not reached in 60 s"); return 1; }
    // A destroyed enemy reads as false, so inReach turns false and the player walks on.
    bool inReach = enemy && enemy.transform.position.x - player.transform.position.x < 1.6f;
    Input.SetAxis("Horizontal", inReach ? 0 : 1);
    // Fire1 is held one frame in three, so each hold gives a fresh GetButtonDown.
    Input.SetButton("Fire1", inReach && frame % 3 == 0);
    Engine.Step();
    // Every 50th frame, one second of game time, prints a status line.
    if (frame % 50 == 49)
        Console.WriteLine($"{(frame + 1) / 50} s: player at ({player.transform.position.x:F1}, {player.transform.position.y:F1}), " +
            $"hearts {player.GetComponent<PlayerHealth>().CurrentHealth}, keys {KeyScript.KeysObtained}, enemy {(enemy ? "alive" : "defeated")}");
}
// 155 more frames run in whichever scene the exit loaded, then the run quits with exit code 0.
Engine.Run(3.1f);
menu.QuitGame();
return 0;
