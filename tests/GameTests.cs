/*
 * Drives the game's scripts through the stub engine, one behaviour per test. Each test builds its
 * objects in code, sets Input, advances frames with Engine.Step or Engine.Run, and asserts on
 * positions, tints, hearts, scene names and flags. The constructor resets the static engine before
 * each test. Parallel runs are turned off because the engine, Input and KeyScript.KeysObtained are
 * all static and would leak between concurrent tests. Make, Touch and Press wrap the common setup:
 * Touch adds an object and steps once so that physics can report the overlap, and Press holds a
 * button for exactly one frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, through the game's scripts and the stand-in's loop.
public class GameTests
{
    public GameTests() => Engine.Reset();

    /// <summary>
    /// The object has no parent, so setting position places it in the world. Its name equals its
    /// tag, and it gets the default 1 by 1 box collider.
    /// </summary>
    static GameObject Make(string tag, Vector3 at = default, int layer = 0, bool trigger = false)
    {
        var o = new GameObject(tag) { tag = tag, layer = layer };
        o.transform.position = at;
        o.AddComponent<Collider2D>().isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// The player sits on layer 8, which is the layer that Ignored checks against layer 0, where
    /// Make puts enemies and pickups by default.
    /// </summary>
    static GameObject Player()
    {
        var player = Make("Player", layer: 8);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Renderer>();
        player.AddComponent<Animator>();
        return player;
    }

    static PlayerMovement Walker(GameObject player)
    {
        var move = player.AddComponent<PlayerMovement>();
        (move.moveSpeed, move.animator) = (5, player.GetComponent<Animator>());
        return move;
    }

    static Image[] Hearts() => Enumerable.Range(0, 4).Select(_ => new GameObject("heart").AddComponent<Image>()).ToArray();

    /// <summary>
    /// The new object is placed at the origin unless told otherwise, which is where Player()
    /// stands. The single Step runs a physics pass that overlaps the two and sends the enter
    /// messages.
    /// </summary>
    static GameObject Touch(string tag, Vector3 at = default, int layer = 0, bool trigger = false)
    {
        var o = Make(tag, at, layer, trigger);
        Engine.Step();
        return o;
    }

    static void Scenes(params string[] names)
    {
        foreach (var name in names) SceneManager.AddScene(name, () => { });
    }

    /// <summary>
    /// SetButton records the next frame number, so GetButtonDown is true only during this one Step.
    /// Releasing afterwards means later frames see neither GetButton nor GetButtonDown.
    /// </summary>
    static void Press(string button)
    {
        Input.SetButton(button, true);
        Engine.Step();
        Input.SetButton(button, false);
    }

    static string Active => SceneManager.GetActiveScene().name;
    static Color Tint(GameObject o) => o.GetComponent<Renderer>().material.color;
    static bool Ignored => Physics2D.GetIgnoreLayerCollision(8, 0);

    /// <summary>
    /// Calls the given action from Update on every frame after its Start, so a test can act from
    /// inside the loop.
    /// </summary>
    class Clicker : MonoBehaviour
    {
        public Action click;
        void Update() => click();
    }

    /// <summary>
    /// The camera starts offset (0, 1, -10) from the player at the origin. The first Step runs
    /// Start, and after the player moves to (4, 2, 0) the asserted camera position keeps that
    /// offset.
    /// </summary>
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

    /// <summary>
    /// The scene is built only at the end of the first stepped frame, so at 2.9 s the logo has run
    /// for less than that. The extra 0.2 s (10 frames) carries it past 3 s.
    /// </summary>
    [Fact]
    public void SplashLoadsTheMainMenuAfterThreeSeconds()
    {
        SceneManager.AddScene("SchoolLogo", () => new GameObject().AddComponent<SchoolLogo>());
        Scenes("MainMenu");
        SceneManager.LoadScene(0);
        Engine.Run(2.9f);
        Assert.Equal("SchoolLogo", Active);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", Active);
    }

    [Fact]
    public void EachCreditsPageMovesOnAfterThreeSeconds()
    {
        Scenes("MainMenu");
        // NextCredit is a build index: MainMenu 0, Credit1 1, Credit2 2. So Credit1 leads to
        // Credit2, and Credit2 leads back to MainMenu.
        SceneManager.AddScene("Credit1", () => new GameObject().AddComponent<CreditsTrans>().NextCredit = 2);
        SceneManager.AddScene("Credit2", () => new GameObject().AddComponent<CreditsTrans>().NextCredit = 0);
        SceneManager.LoadScene("Credit1");
        Engine.Run(3.1f);
        Assert.Equal("Credit2", Active);
        Engine.Run(3);
        Assert.Equal("MainMenu", Active);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAtTheEndOfTheFrameAndQuitEndsTheRun()
    {
        Scenes("MainMenu", "Level1", "Credit1", "HowToPlay");
        var menu = new GameObject("menu").AddComponent<PlayGame>();
        // Each click only queues a load, so the active scene changes only after the Step that ends
        // the frame.
        foreach (var (click, scene) in new (Action, string)[] { (menu.EnterGame, "Level1"), (menu.Credits, "Credit1"), (menu.HowToPlay, "HowToPlay") })
        {
            click();
            Assert.NotEqual(scene, Active);
            Engine.Step();
            Assert.Equal(scene, Active);
        }
        // The Clicker calls QuitGame on its tenth Update. Application.quit stops Run early, so
        // frames stays at 10 of the 250 that 5 s allows, and the quitting event is seen.
        var (quitting, frames) = (false, 0);
        Application.quitting += () => quitting = true;
        new GameObject().AddComponent<Clicker>().click = () => { if (++frames == 10) menu.QuitGame(); };
        Engine.Run(5);
        Assert.Equal((10, true), (frames, quitting));
    }

    [Fact]
    public void Fire2PausesAndThePauseMenuResumesOrLoadsScenesWithTimeRunning()
    {
        PauseGame pause = null;
        Scenes("MainMenu");
        // Each time Level1 is built, a new PauseGame is made and stored in pause, so the later
        // rounds act on the current scene's object.
        SceneManager.AddScene("Level1", () => (pause = new GameObject().AddComponent<PauseGame>()).pauseMenu = new GameObject());
        SceneManager.AddScene("Credit1", () => new GameObject().AddComponent<CreditsTrans>().NextCredit = 3);
        Scenes("HowToPlay");
        // The build indices here are MainMenu 0, Level1 1, Credit1 2 and HowToPlay 3.
        SceneManager.LoadScene(1);
        Engine.Step();
        var walker = Walker(Player());
        // This CreditsTrans keeps its default NextCredit. Level1 must still be active after 4 s
        // with timeScale 0, and the walker still at x 0, for the assertion to pass.
        new GameObject().AddComponent<CreditsTrans>();
        Input.SetAxis("Horizontal", 1);
        Press("Fire2");
        Engine.Run(4);
        Assert.Equal((true, 0f, 0f, "Level1"), (pause.pauseMenu.activeSelf, Time.timeScale, walker.transform.position.x, Active));
        Press("Fire2");
        Assert.Equal((false, 1f), (pause.pauseMenu.activeSelf, Time.timeScale));
        // Pauses again so that NotActive, called directly, can be checked to resume the game.
        Press("Fire2");
        pause.NotActive();
        Engine.Step();
        Assert.Equal((false, 1f), (pause.pauseMenu.activeSelf, Time.timeScale));
        // Each round reloads Level1, pauses with Fire2 and clicks one menu button. The asserts
        // expect that scene, with timeScale back at 1.
        foreach (var (click, scene) in new (Action<PauseGame>, string)[] { (p => p.MainMenu(), "MainMenu"), (p => p.HowToPlay(), "HowToPlay"), (p => p.Credits(), "Credit1") })
        {
            SceneManager.LoadScene("Level1");
            Engine.Step();
            Press("Fire2");
            click(pause);
            Engine.Step();
            Assert.Equal((scene, 1f), (Active, Time.timeScale));
        }
        // The last round ends in Credit1, whose NextCredit 3 is HowToPlay's index, so 3.1 s later
        // HowToPlay is expected.
        Engine.Run(3.1f);
        Assert.Equal("HowToPlay", Active);
    }

    [Fact]
    public void PlayerWalksFacesItsWayJumpsTwiceLandsAndTakesExtraJumps()
    {
        var player = Player();
        var move = Walker(player);
        var body = player.GetComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", 1);
        // At speed 5, 50 frames of 0.02 s give x about 5. The range allows a frame's drift.
        Engine.Run(1);
        Assert.InRange(player.transform.position.x, 4.9f, 5.1f);
        Assert.Equal((1f, 1f), (player.transform.localScale.x, move.animator.GetFloat("Speed")));
        Input.SetAxis("Horizontal", -1);
        Engine.Step();
        Input.SetAxis("Horizontal", 0);
        Engine.Step();
        Assert.Equal(-1, player.transform.localScale.x);
        // The stub has no gravity, so velocity y changes only through jumps. It is expected at 3.5
        // after one press and 7 after two more.
        Press("Jump");
        Assert.Equal((3.5f, true), (body.velocity.y, move.animator.GetBool("IsJumping")));
        Press("Jump");
        Press("Jump");
        Assert.Equal(7f, body.velocity.y);
        // Ground on layer 10 at the player's spot overlaps it at once, and the asserts expect
        // IsGrounded back at 2 and IsJumping cleared.
        Touch("Ground", player.transform.position, 10);
        Assert.Equal((2, false), (move.IsGrounded, move.animator.GetBool("IsJumping")));
        // The Jump pickup is expected to set IsGrounded to 10000 and tint green until 12 s later,
        // when both are back to 2 and white.
        Touch("Jump", player.transform.position, trigger: true);
        Assert.Equal((10000, Color.green), (move.IsGrounded, Tint(player)));
        Engine.Run(12);
        Assert.Equal((2, Color.white), (move.IsGrounded, Tint(player)));
    }

    [Fact]
    public void PlayerSwingShowsTheSwordThatHurtsAnEnemyAndWaitsForTheCooldown()
    {
        var player = Player();
        var attack = player.AddComponent<PlayerAttack>();
        (attack.animator, attack.startTimeBtwAttack) = (player.GetComponent<Animator>(), 1);
        // The sword is made at (1, 0, 0) and then parented. It keeps that localPosition relative
        // to the player at the origin, so its world x is 1, and its box overlaps the enemy at 1.6
        // (a gap of 0.6 against a reach of 1).
        attack.Sword = Make("PlayerSword", new Vector3(1, 0, 0), trigger: true);
        attack.Sword.transform.SetParent(player.transform);
        var enemy = Make("Enemy", new Vector3(1.6f, 0, 0));
        enemy.AddComponent<EnemyHealth>().health = 1;
        (bool, bool, bool) Swing() => (attack.Sword.activeSelf, attack.isSwordActive, attack.animator.GetBool("IsHitting"));
        // The sword appears in Update, after this frame's physics pass. The hit therefore comes in
        // the next Step, and the enemy's Destroy takes effect at that frame's end.
        Press("Fire1");
        Assert.Equal((true, true, true), Swing());
        Engine.Step();
        Assert.False(enemy);
        // With startTimeBtwAttack 1, a press after 0.5 s is expected to be refused, and one after
        // a further second to swing again.
        Engine.Run(0.5f);
        Assert.Equal((false, false, false), Swing());
        Press("Fire1");
        Assert.Equal((false, false, false), Swing());
        Engine.Run(1);
        Press("Fire1");
        Assert.Equal((true, true, true), Swing());
    }

    [Fact]
    public void PlayerHealthShowsHeartsHealsIsShieldedHurtAndRestartsTheLevel()
    {
        PlayerHealth health = null;
        SceneManager.AddScene("Level", () =>
        {
            health = Player().AddComponent<PlayerHealth>();
            (health.MaxHealth, health.hearts, health.fullheart, health.emptyHeart) = (3, Hearts(), new Sprite(), new Sprite());
        });
        SceneManager.LoadScene(0);
        // Two frames are needed: the first builds the Level scene at its end, and the second runs
        // Awake and Start.
        Engine.Run(0.04f);
        var (first, player) = (health, health.gameObject);
        var body = player.GetComponent<Rigidbody2D>();
        // MaxHealth 3 over four heart images: hearts 0 and 1 full, heart 2 empty, and heart 3
        // hidden.
        health.CurrentHealth = 2;
        Engine.Step();
        var (full, empty) = (health.fullheart, health.emptyHeart);
        Assert.Equal(new[] { (true, full), (true, full), (true, empty), (false, empty) }, health.hearts.Select(h => (h.enabled, h.sprite)));
        // The first potion raises health to 3 and is removed. The second finds health full and is
        // left in place.
        var potion = Touch("HealthPotion", trigger: true);
        var spare = Touch("HealthPotion", trigger: true);
        Assert.Equal((3f, false, true), (health.CurrentHealth, (bool)potion, (bool)spare));
        // The pickup is deactivated after its touch so that it is not taken again.
        Touch("Invincibility", trigger: true).SetActive(false);
        Assert.Equal((true, Color.yellow), (Ignored, Tint(player)));
        // Layers 8 and 0 are ignored, and the stub skips such pairs entirely, so this enemy's
        // contact never reaches the scripts.
        Touch("Enemy");
        Assert.Equal(3, health.CurrentHealth);
        Engine.Run(12);
        // When the shield ends, the enemy left at the origin becomes a new contact pair. Its
        // OnCollisionEnter2D costs one heart and pushes velocity x to -2.
        Assert.Equal((false, Color.white, 2f, -2f), (Ignored, Tint(player), health.CurrentHealth, body.velocity.x));
        // A trigger-tagged enemy at the player's spot is expected to bounce the player to 3.5 up
        // with no heart lost.
        Touch("Enemy", player.transform.position, trigger: true);
        Assert.Equal((3.5f, 2f), (body.velocity.y, health.CurrentHealth));
        Physics2D.IgnoreLayerCollision(8, 0, true);
        KeyScript.KeysObtained = 2;
        Touch("Hazard", player.transform.position, 4);
        Assert.Equal((true, false), (health.CurrentHealth <= 0, Ignored));
        // The restart load queued by the hazard is carried out at a frame's end. A new
        // PlayerHealth is built with full health, and the keys are reset to 0.
        Engine.Run(0.04f);
        Assert.Equal((false, 3f, 0f), (first == health, health.CurrentHealth, KeyScript.KeysObtained));
    }

    [Fact]
    public void HealthShowsHeartsIsShieldedHurtByEnemySwordsAndRestartsLevel1()
    {
        Scenes("Level1");
        var health = Player().AddComponent<Health>();
        (health.MaxHealth, health.hearts, health.fullheart, health.emptyHeart) = (3, Hearts(), new Sprite(), new Sprite());
        // GodAbility is expected to shield and tint yellow for under 10 s.
        Touch("GodAbility", trigger: true).SetActive(false);
        Assert.Equal((true, Color.yellow), (Ignored, Tint(health.gameObject)));
        Engine.Run(10);
        Assert.Equal((false, Color.white), (Ignored, Tint(health.gameObject)));
        // One enemy sword hit takes health from 3 to 2, shown by the third heart turning empty.
        Touch("EnemyAttack", trigger: true);
        var (full, empty) = (health.fullheart, health.emptyHeart);
        Assert.Equal(new[] { (true, full), (true, full), (true, empty), (false, empty) }, health.hearts.Select(h => (h.enabled, h.sprite)));
        KeyScript.KeysObtained = 2;
        for (int i = 0; i < 2; i++) Touch("EnemyAttack", trigger: true);
        // The player object is gone because loading Level1 removes every object in the old scene.
        Assert.Equal((false, "Level1", 0f), ((bool)health.gameObject, Active, KeyScript.KeysObtained));
    }

    [Fact]
    public void EnemyPatrolsItsPlatformTurningAtTheEdges()
    {
        // Ground centred at x 0 and 6 wide spans -3 to 3, which is the range the enemy must stay
        // in.
        Make("Ground", new Vector3(0, -1, 0), 10).GetComponent<Collider2D>().size = new Vector2(6, 1);
        var patrol = new GameObject("Enemy").AddComponent<EnemyPatrol>();
        (patrol.speed, patrol.groundDetection) = (2, new GameObject("groundDetection").transform);
        patrol.groundDetection.SetParent(patrol.transform);
        // As a child, the probe's 0.6 offset is turned with the parent. At eulerAngles.y 180 the
        // cosine is -1, so the probe moves to the enemy's other side.
        patrol.groundDetection.localPosition = new Vector3(0.6f, 0, 0);
        var (turns, facing) = (0, 0f);
        // 500 frames is 10 s at speed 2, enough to cross the 6-wide platform several times. At
        // least two turns are expected.
        for (int i = 0; i < 500; i++)
        {
            Engine.Step();
            Assert.InRange(patrol.transform.position.x, -3, 3);
            if (patrol.transform.eulerAngles.y != facing) (turns, facing) = (turns + 1, patrol.transform.eulerAngles.y);
        }
        Assert.True(turns >= 2);
    }

    [Fact]
    public void EnemySwingsItsSwordOnlyAtAPlayerInRange()
    {
        // The player stands 0.5 from the enemy, in range at the first Step.
        var player = Make("Player", new Vector3(0.5f, 0, 0));
        var enemy = new GameObject("Enemy");
        var animator = enemy.AddComponent<Animator>();
        var attack = enemy.AddComponent<EnemyAttack>();
        (attack.playerPos, attack.startTimeBtwAttack, attack.Sword) = (player.transform, 2, new GameObject("Sword") { tag = "EnemyAttack" });
        attack.Sword.transform.SetParent(enemy.transform);
        Engine.Step();
        Assert.Equal((true, true, true), (attack.Sword.activeSelf, attack.isSwordActive, animator.GetBool("swing")));
        Engine.Run(1);
        Assert.Equal((false, false), (attack.Sword.activeSelf, attack.isSwordActive));
        // At x 3 the player is out of range. 250 frames (5 s) outlast the 2 s cooldown, and the
        // sword must stay hidden throughout.
        player.transform.position = new Vector3(3, 0, 0);
        for (int i = 0; i < 250; i++)
        {
            Engine.Step();
            Assert.False(attack.Sword.activeSelf);
        }
    }

    [Fact]
    public void EnemyLosesAPointForEachHitAndGoesAtZero()
    {
        var enemy = Make("Enemy", trigger: true);
        var health = enemy.AddComponent<EnemyHealth>();
        health.health = 3;
        // Touch leaves the objects in place, so the asserted health of 1 comes from both touches
        // together.
        Touch("PlayerSword");
        Touch("Player");
        Assert.Equal(1, health.health);
        health.Hurt();
        // The enemy reads as false only after this Step, because Destroy is carried out at the end
        // of a frame.
        Engine.Step();
        Assert.False(enemy);
    }

    [Fact]
    public void FloorAppearsAndDisappearsEveryTimeSeconds()
    {
        var cycle = new GameObject().AddComponent<FloorDisappear>();
        (cycle.Floor, cycle.time) = (new GameObject("Floor"), 2);
        // With a period of 2, the floor is expected to be shown at 1 s, hidden at 3 s and shown
        // again at 5 s.
        Engine.Run(1);
        Assert.True(cycle.Floor.activeSelf);
        Engine.Run(2);
        Assert.False(cycle.Floor.activeSelf);
        Engine.Run(2);
        Assert.True(cycle.Floor.activeSelf);
    }

    [Fact]
    public void GodCharacterGivesItsItemWhenThePlayerHoldsFire3()
    {
        var god = Make("God", trigger: true);
        var item = god.AddComponent<GodCharacter>().Item = new GameObject("Item");
        Make("Player");
        Engine.Run(0.5f);
        Assert.Equal((true, false), ((bool)god, item.activeSelf));
        // The button is held without release, so GetButton stays true in the next frame.
        Input.SetButton("Fire3", true);
        Engine.Step();
        Assert.Equal((false, true), ((bool)god, item.activeSelf));
    }

    [Fact]
    public void InvincibilityPickupIsTakenOnlyByThePlayer()
    {
        var pickup = Make("Invincibility", trigger: true);
        pickup.AddComponent<Invincibility>();
        // A Crate overlaps the pickup, but only a Player may take it.
        Touch("Crate");
        Assert.True(pickup);
        Touch("Player");
        Assert.False(pickup);
    }

    [Fact]
    public void KeysAreCountedAcrossScenes()
    {
        KeyScript.KeysObtained = 0;
        Scenes("Level1", "Level2");
        // The first key sits on the player at the origin; the second sits at x 3.
        var keys = new[] { Make("Key", trigger: true), Make("Key", new Vector3(3, 0, 0), trigger: true) };
        foreach (var key in keys) key.AddComponent<KeyScript>();
        var player = Touch("Player");
        Assert.Equal((1f, false), (KeyScript.KeysObtained, (bool)keys[0]));
        // This Step's physics pass runs before the queued load clears the scene. The second key is
        // therefore taken first, and the count of 2 carries into Level2.
        player.transform.position = new Vector3(3, 0, 0);
        SceneManager.LoadScene(1);
        Engine.Step();
        Assert.Equal(2, KeyScript.KeysObtained);
    }

    [Fact]
    public void ExitNeedsTwoKeys()
    {
        Scenes("Level1", "Level2");
        KeyScript.KeysObtained = 1;
        Make("Exit", trigger: true).AddComponent<NextLevelTrigger>().currentlevel = 1;
        Touch("Player");
        // No scene has been loaded yet, so the active scene's name is null.
        Assert.Null(Active);
        KeyScript.KeysObtained = 2;
        Touch("Player");
        // currentlevel 1 is Level2's build index, and the keys are expected to reset to 0 on
        // leaving.
        Assert.Equal(("Level2", 0f), (Active, KeyScript.KeysObtained));
    }

    [Fact]
    public void TopDownMoveIsNoFasterDiagonally()
    {
        var viggo = new GameObject("Viggo");
        viggo.AddComponent<Rigidbody2D>();
        viggo.AddComponent<Viggo1>().speed = 2;
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        // A normalized diagonal of about (0.707, 0.707) times speed 2 over 1 s gives (1.414,
        // 1.414). Moving without normalizing would reach (2, 2), about 0.83 away.
        Assert.InRange(Vector2.Distance(viggo.transform.position, new Vector2(1.414f, 1.414f)), 0, 0.02f);
    }
}
