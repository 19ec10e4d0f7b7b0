/*
 * Drives the Game scene frame by frame through Program.Play and checks the game's scripts by what
 * they leave in the engine: live components, positions, states, played sound names and texts. The
 * engine, input, quit flag and sound log are all static and shared, so the constructor rebuilds
 * the scene and clears them for every test, and the assembly runs tests one at a time. Helpers can
 * strip out the wave manager or one kind of enemy, or play single frames until a condition holds.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the scenes as the example builds them, with inputs held through the engine.
/// </summary>
public class GameTests
{
    const float c_Frame = 1.0f / 60.0f;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly loaded Game
    /// scene. Register only reassigns the same two builders, so calling it again is harmless.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        // While this static flag is set, Program.Play runs no frames, so one test that quits would
        // otherwise freeze every later one.
        Application.s_Quit = false;
        Engine.Load("Game");
        AudioSource.s_Played.Clear();
    }

    static Bayonetta Player
    {
        // Re-read on every use, because a restart replaces the player object.
        get { return Engine.Live<Bayonetta>()[0]; }
    }

    static void Play(float seconds, params string[] names)
    {
        Program.Play(seconds, names);
    }

    static void NoWaves()
    {
        // Taken straight out of the object list rather than destroyed, so its Start and Update
        // never run, and nothing it would spawn appears.
        Engine.s_Objects.RemoveAll(obj => obj.name == "WaveManager");
    }

    static void Remove<T>() where T : MonoBehaviour
    {
        // Destroy takes effect only at the end of the next step, so the removed enemies still run
        // through that one frame.
        Engine.Live<T>().ForEach(enemy => Object.Destroy(enemy.gameObject));
    }

    static bool PlayUntil(float seconds, System.Func<bool> done)
    {
        // Steps one frame at a time while checking the condition before each frame, then returns
        // the last check; a limit of 10 s allows about 600 frames.
        for(float t = 0.0f; t < seconds && !done(); t += c_Frame)
        {
            Play(c_Frame);
        }
        return done();
    }

    [Fact]
    public void TypedLinesStartAndQuitTheGameAndBadLinesAreReported()
    {
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        // Traced: "0.5" prints the Title line; "0.1 Fire1" prints a Game line; "soon" fails to
        // parse; "Kick" is not a known input; Escape quits, so the final "1" is never read.
        System.Console.SetIn(new StringReader("0.5\n0.1 Fire1\nsoon\n1 Kick\n0.1 Escape\n1\n"));
        System.Console.SetOut(output);
        Program.Main();
        System.Console.SetOut(console);

        string[] lines = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        // Two screen lines, two rejected lines and the quit line.
        Assert.Equal(5, lines.Length);
        Assert.EndsWith(" scene=Title cursor=hidden sounds=", lines[0]);
        Assert.Contains("scene=Game player=Idle y=0.000 wave=1", lines[1]);
        Assert.Contains("sounds=Shot", lines[1]);
        Assert.Equal(new[] { "cannot read: soon", "cannot read: 1 Kick", "quit" }, lines.Skip(2));
    }

    [Fact]
    public void JumpJumpsTwiceThenLands()
    {
        NoWaves();
        Play(0.1f, "Jump");
        Assert.Equal(Bayonetta.BayoState.Jumping, Player.m_State);
        float height = Player.transform.position.y;
        Assert.True(height > 0.0f);

        // Jump stays held from the earlier play, so this continues the first press; the later
        // presses come after releases, and the test expects only two jumps and two jump sounds
        // from the four held spans.
        Play(0.1f, "Jump");
        Play(0.1f);
        Play(0.1f, "Jump");
        Play(0.1f);
        Play(0.1f, "Jump");
        Assert.Equal(2, Player.m_NumJumps);
        Assert.Equal(new[] { "Jump", "Jump" }, AudioSource.s_Played);
        Assert.True(Player.transform.position.y > height);

        Assert.True(PlayUntil(120.0f, () => Player.m_State == Bayonetta.BayoState.Idle));
        // An exact comparison, so landing must put the player at y = 0 exactly.
        Assert.Equal(0.0f, Player.transform.position.y);
    }

    [Fact]
    public void ShootFiresOncePerPressAfterEachKeysCooldown()
    {
        NoWaves();
        Play(c_Frame, "Fire1");
        Bullet bullet = Assert.Single(Engine.Live<Bullet>());
        Assert.Equal(Player.m_Muzzle.position, bullet.transform.position);

        Play(0.1f, "Fire1");
        Assert.Single(Engine.Live<Bullet>());
        Assert.True(bullet.transform.position.x > Player.m_Muzzle.position.x);

        // Traced: the first shot comes on frame 1, then frames 2 to 7 are held, frame 8 is
        // released, frames 9 to 11 are held and frames 12 to 17 are held. The second bullet must
        // appear in that last span, 11 to 16 frames (about 0.18 to 0.27 s) after the first.
        Play(c_Frame);
        Play(0.05f, "Fire1");
        Assert.Single(Engine.Live<Bullet>());
        Play(0.1f, "Fire1");
        Assert.Equal(2, Engine.Live<Bullet>().Count);

        // Fire2 has its own cooldown, so adding it right after a Fire1 shot still gives one more
        // bullet.
        Play(c_Frame, "Fire1", "Fire2");
        Assert.Equal(3, Engine.Live<Bullet>().Count);
        Assert.Equal(new[] { "Shot", "Shot", "Shot" }, AudioSource.s_Played);
    }

    [Fact]
    public void BulletHitShowsAnImpactAndShovesTheEnemy()
    {
        Play(c_Frame);
        Remove<Tamogoro>();
        Zako walker = Engine.Live<Zako>()[0];
        // Placed in the bullet's path at x 1.0, a little ahead of the muzzle.
        walker.transform.position = new Vector3(1.0f, 0.0f, 0.0f);

        Play(c_Frame, "Fire1");
        Play(0.6f);
        Assert.Empty(Engine.Live<Bullet>());
        Assert.Equal("BulletImpact", Assert.Single(Engine.Live<DeletingEffect>()).gameObject.name);
        Assert.Equal(new[] { "Shot", "EnemyDamage" }, AudioSource.s_Played);
        Assert.Equal(Zako.ZakoState.Damaged, walker.m_State);

        float x = walker.transform.position.x;
        Play(0.3f);
        Assert.True(walker.transform.position.x > x);
    }

    [Fact]
    public void TheFourthHitKillsAWalkerAndTheSecondAFlier()
    {
        // Copies made during the first step get their Start at the top of the second, so the
        // spawned enemies have started before they are shot directly.
        Play(2 * c_Frame);
        // Hits are delivered by calling OnShot with the prefab's Bullet, with no flight or contact
        // involved.
        Bullet bullet = Player.m_BulletPrefab.GetComponent<Bullet>();
        Zako walker = Engine.Live<Zako>()[0];
        Tamogoro flier = Engine.Live<Tamogoro>()[0];
        walker.OnShot(bullet);
        walker.OnShot(bullet);
        walker.OnShot(bullet);
        flier.OnShot(bullet);
        Play(c_Frame);
        // A destroyed object compares equal to null, so these checks ask whether the enemy has
        // been destroyed.
        Assert.False(walker == null || flier == null);
        Assert.Equal("0", Score.s_Instance.m_Text.text);

        walker.OnShot(bullet);
        flier.OnShot(bullet);
        Play(c_Frame);
        Assert.True(walker == null && flier == null);
        // Live lists components in the order their objects were made, so the four impacts come
        // before the two deaths.
        Assert.Equal(new[] { "BulletImpact", "BulletImpact", "BulletImpact", "BulletImpact", "EnemyDeath", "EnemyDeath" },
            Engine.Live<DeletingEffect>().Select(effect => effect.gameObject.name));
        // The two kills together give 200 on both texts.
        Assert.Equal("200", Score.s_Instance.m_Text.text);
        Assert.Equal("200", Score.s_Instance.m_GameOverText.text);
    }

    [Fact]
    public void WalkerStopsInItsZoneAndAttacksEveryThreeSeconds()
    {
        Play(c_Frame, "Jump");
        Remove<Tamogoro>();
        Zako walker = Engine.Live<Zako>()[0];
        float x = walker.transform.position.x;
        Play(1.0f);
        Assert.True(walker.transform.position.x < x);

        Assert.True(PlayUntil(10.0f, () => walker.m_State == Zako.ZakoState.Attacking));
        x = walker.transform.position.x;
        Play(3.1f);
        // An exact comparison: the attacking walker must not move at all.
        Assert.Equal(x, walker.transform.position.x);
        Assert.Equal(new[] { "Jump", "ZakoAttack", "ZakoAttack" }, AudioSource.s_Played);
        Assert.Equal(Bayonetta.BayoState.Jumping, Player.m_State);

        // A shove too small to leave the zone: it attacks again once the damage time is over.
        walker.m_ShoveSpeed = 0.0f;
        // The direct hit puts the walker into its damaged state without moving it.
        walker.OnShot(Player.m_BulletPrefab.GetComponent<Bullet>());
        Play(1.1f);
        Assert.Equal(Zako.ZakoState.Attacking, walker.m_State);
        Assert.Equal(x, walker.transform.position.x);
    }

    [Fact]
    public void FlierDriftsBobbingThenHomesInAndKills()
    {
        Play(c_Frame);
        Remove<Zako>();
        Tamogoro flier = Engine.Live<Tamogoro>()[0];
        Vector3 start = flier.transform.position;
        Play(1.0f);
        Assert.True(flier.transform.position.x < start.x);
        Assert.NotEqual(start.y, flier.transform.position.y);

        Assert.True(PlayUntil(10.0f, () => flier.m_State == Tamogoro.TamogoroState.Attacking));
        // The distance is taken once homing has begun, so the next half second must close it.
        float distance = Vector3.Distance(flier.transform.position, Player.transform.position);
        Play(0.5f);
        Assert.True(Vector3.Distance(flier.transform.position, Player.transform.position) < distance);
        Assert.True(PlayUntil(15.0f, () => Player.m_State == Bayonetta.BayoState.Dead));
    }

    [Fact]
    public void GroundKillerKillsTheIdlePlayerAndTheGameGoesQuiet()
    {
        Play(c_Frame);
        Remove<Tamogoro>();
        Assert.True(PlayUntil(10.0f, () => Player.m_State == Bayonetta.BayoState.Dead));
        Assert.Equal(new[] { "Death" }, AudioSource.s_Played);
        Assert.Contains("GameOver", Player.m_GameOverUI.m_Triggers);

        // After death, three seconds of shooting and jumping must add no sound and no bullet, and
        // by then the music is silent.
        Play(3.0f, "Fire1", "Jump");
        Assert.Equal(new[] { "Death" }, AudioSource.s_Played);
        Assert.Empty(Engine.Live<Bullet>());
        Assert.Equal(0.0f, SoundManager.s_Instance.m_BGM.volume);
    }

    [Fact]
    public void KillersSpareOrKillByStateAndTheBodySinks()
    {
        NoWaves();
        Play(1.0f, "Jump");
        // Die(false) leaves a jumping player alive, while Die(true) kills it whatever its state.
        Player.Die(false);
        Assert.Equal(Bayonetta.BayoState.Jumping, Player.m_State);

        Player.Die(true);
        Assert.Equal(Bayonetta.BayoState.Dead, Player.m_State);
        float height = Player.transform.position.y;
        Play(0.5f);
        Assert.True(Player.transform.position.y < height);
        Play(2.0f);
        Assert.Equal(0.0f, Player.transform.position.y);
    }

    [Fact]
    public void ClearedWaveBringsABiggerFasterOne()
    {
        Play(c_Frame);
        Remove<Zako>();
        Play(c_Frame);
        Assert.Equal(1, WaveManager.s_WaveManager.Wave);
        Remove<Tamogoro>();
        Play(2 * c_Frame);

        Assert.Equal(2, WaveManager.s_WaveManager.Wave);
        Assert.Equal(2, Engine.Live<Zako>().Count);
        Assert.Equal(2, Engine.Live<Tamogoro>().Count);
        // Wave 2 enemies are expected at speed 0.24, compared to five decimal places.
        Assert.All(Engine.Live<Zako>(), walker => Assert.Equal(0.24f, walker.m_Speed, 5));
        Assert.All(Engine.Live<Tamogoro>(), flier => Assert.Equal(0.24f, flier.m_Speed, 5));
    }

    [Fact]
    public void ReturnRestartsTheGame()
    {
        Play(c_Frame);
        Remove<Zako>();
        Remove<Tamogoro>();
        // Score is added before the restart so that the reset to 0 can be seen.
        Score.s_Instance.AddScore(100);
        Play(2 * c_Frame);
        Assert.Equal(2, WaveManager.s_WaveManager.Wave);

        // LoadLevel swaps the scene only at the end of this frame, and the next frame lets the new
        // scene's scripts start.
        Play(c_Frame, "Return");
        Play(c_Frame);
        Assert.Equal(1, WaveManager.s_WaveManager.Wave);
        Assert.Equal("0", Score.s_Instance.m_Text.text);
        Assert.Equal(0, Score.s_Instance.m_Score);
    }

    [Fact]
    public void JoystickButtonsActOnTheFrameTheyArePressed()
    {
        // Switches to Title, since the constructor loaded Game.
        Engine.Load("Title");
        Play(0.5f, "JoystickButton7");
        Assert.Equal("Game", Engine.s_Scene);
        Bayonetta player = Player;
        // The button is still held from the last play, so GetKeyDown stays false and the game does
        // not restart.
        Play(0.5f, "JoystickButton7");
        Assert.Same(player, Player);

        Play(c_Frame);
        // A released frame first, so this hold counts as a new press, and the restart happens at
        // the end of the frame.
        Play(c_Frame, "JoystickButton7");
        Play(c_Frame);
        Assert.NotSame(player, Player);
        // JoystickButton6 quits, so Play stops and returns false.
        Assert.False(Program.Play(c_Frame, "JoystickButton6"));
    }

    [Fact]
    public void CursorShowsWhileTheMouseMovesAndHidesTwoSecondsAfter()
    {
        Play(0.5f);
        Assert.False(Cursor.visible);
        // Each frame of this half second moves the mouse 1 unit along x; the cursor then stays
        // shown for 1.9 s and must be hidden again by 2.1 s.
        Play(0.5f, "Mouse");
        Play(1.9f);
        Assert.True(Cursor.visible);
        Play(0.2f);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void CatcherTakesStrayBulletsAndEffectsDeleteThemselves()
    {
        NoWaves();
        Play(c_Frame, "Fire1");
        // The catcher begins at x 7.5; a 0.1-wide bullet first overlaps it once its centre passes
        // 7.45 (0.05 + 0.5).
        Engine.Live<Bullet>()[0].transform.position = new Vector3(7.3f, 0.1f, 0.0f);
        EffectsManager.s_Instance.BulletImpact(Vector3.right);
        Play(0.4f);
        Assert.Empty(Engine.Live<Bullet>());
        Assert.Single(Engine.Live<DeletingEffect>());

        Play(0.2f);
        Assert.Empty(Engine.Live<DeletingEffect>());
    }

    [Fact]
    public void EachSoundTakesTheNextSourceOfThePool()
    {
        Play(c_Frame);
        SoundManager sound = SoundManager.s_Instance;
        sound.PlayShot();
        sound.PlayJump();
        sound.PlayEnemyDamage();
        sound.PlayZakoAttack();
        sound.PlayDeath();

        // Five sounds on four sources: Death overwrites the first source, so the next index wraps
        // around to 1.
        Assert.Equal(new[] { "Death", "Jump", "EnemyDamage", "ZakoAttack" }, sound.m_Sources.Select(source => source.clip.name));
        Assert.Equal(1, sound.m_Idx);
    }
}
