using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Title and Game scenes, built from the game's scripts; sounds and art are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.s_Scenes["Title"] = Title;
        Engine.s_Scenes["Game"] = Game;
    }

    static void Title()
    {
        Make("StartGame", 0.0f, 0.0f).AddComponent<StartGame>();
        Make("CursorManager", 0.0f, 0.0f).AddComponent<CursorManager>();
    }

    static void Game()
    {
        SoundManager sound = Make("SoundManager", 0.0f, 0.0f).AddComponent<SoundManager>();
        // Four children of the sound manager make up the pool. The pool test plays five sounds,
        // expects four sources, and expects the fifth sound to land back on the first, so that
        // test depends on this count.
        for(int i = 0; i < 4; i++)
        {
            Make("Source", 0.0f, 0.0f, sound.transform).AddComponent<AudioSource>();
        }
        // The music source is kept apart from the four pooled children; the pool test sees exactly
        // four sources, none of them this one.
        sound.m_BGM = Make("BGM", 0.0f, 0.0f).AddComponent<AudioSource>();
        sound.m_ShotSound = new AudioClip("Shot");
        sound.m_JumpSound = new AudioClip("Jump");
        sound.m_DeathSound = new AudioClip("Death");
        sound.m_EnemyDamageSound = new AudioClip("EnemyDamage");
        sound.m_ZakoAttackSound = new AudioClip("ZakoAttack");

        EffectsManager effects = Make("EffectsManager", 0.0f, 0.0f).AddComponent<EffectsManager>();
        effects.m_BulletImpact = Effect("BulletImpact");
        effects.m_EnemyDeath = Effect("EnemyDeath");

        Score score = Make("Score", 0.0f, 0.0f).AddComponent<Score>();
        score.m_Text = Make("ScoreText", 0.0f, 0.0f).AddComponent<Text>();
        score.m_GameOverText = Make("GameOverScoreText", 0.0f, 0.0f).AddComponent<Text>();
        score.m_Text.text = score.m_GameOverText.text = "0";

        GameObject bullet = Make("Bullet", 0.0f, 0.0f);
        // Flagged so this template is neither ticked nor hit. Engine.Copy builds fresh GameObjects
        // without the flag, so each fired copy is live.
        bullet.m_Prefab = true;
        // The body reference is set on the prefab, and Engine.Copy remaps it so that each copy
        // moves its own body rather than the template's.
        bullet.AddComponent<Bullet>().m_RigidBody = bullet.AddComponent<Rigidbody2D>();
        Box(bullet, 0.1f, 0.1f, false);

        GameObject player = Make("Bayonetta", 0.0f, 0.0f);
        player.tag = "Bayonetta";
        player.AddComponent<Animator>();
        Box(player, 0.2f, 0.4f, false);
        Bayonetta bayonetta = player.AddComponent<Bayonetta>();
        bayonetta.m_SoundManager = sound;
        bayonetta.m_BulletPrefab = bullet;
        // As a child placed at (0.3, 0.1) relative to the player, the muzzle follows every move;
        // the shooting test expects each new bullet to start exactly there.
        bayonetta.m_Muzzle = Make("Muzzle", 0.3f, 0.1f, player.transform).transform;
        bayonetta.m_ShootKeys = new string[] { "Fire1", "Fire2" };
        bayonetta.m_GameOverUI = Make("GameOverUI", 0.0f, 0.0f).AddComponent<Animator>();

        // Walkers spawn on the ground from x = 2 and stop at x = 0.7, where their killer reaches
        // the player; fliers spawn between the bottom and top points and home in from x = 1.1.
        WaveManager waves = Make("WaveManager", 0.0f, 0.0f).AddComponent<WaveManager>();
        waves.m_SpawnLeft = Make("SpawnLeft", 2.0f, 0.0f).transform;
        waves.m_SpawnRight = Make("SpawnRight", 4.0f, 0.0f).transform;
        waves.m_SpawnTop = Make("SpawnTop", 2.0f, 1.5f).transform;
        waves.m_SpawnBottom = Make("SpawnBottom", 2.0f, 0.5f).transform;
        waves.m_Zako = Enemy<Zako>("Zako", -0.55f, false);
        waves.m_Tamogoro = Enemy<Tamogoro>("Tamogoro", 0.0f, true);

        // Fixed zones. ZakoAttack spans x 0.2 to 0.6 near the ground. TamogoroAttack spans x 0.6
        // to 1.0 and y -0.5 to 2.5. The catcher spans x 7.5 to 8.5 and y -10 to 10, taking bullets
        // that miss.
        Box(Make("ZakoAttack", 0.4f, 0.0f), 0.4f, 0.4f, true).gameObject.AddComponent<ZakoAttack>();
        Box(Make("TamogoroAttack", 0.8f, 1.0f), 0.4f, 3.0f, true).gameObject.AddComponent<TamogoroAttack>();
        Box(Make("BulletCatcher", 8.0f, 0.0f), 1.0f, 20.0f, false).gameObject.AddComponent<BulletCatcher>();
        Make("RestartButton", 0.0f, 0.0f).AddComponent<RestartButton>();
        Make("CursorManager", 0.0f, 0.0f).AddComponent<CursorManager>();
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        if(parent != null)
        {
            obj.transform.SetParent(parent);
        }
        obj.transform.localPosition = new Vector3(x, y, 0.0f);
        return obj;
    }

    static Collider2D Box(GameObject obj, float width, float height, bool trigger)
    {
        Collider2D box = obj.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// An effect whose animation calls DeleteMe when it ends.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject effect = Make(name, 0.0f, 0.0f);
        effect.m_Prefab = true;
        effect.AddComponent<DeletingEffect>();
        Animator animator = effect.AddComponent<Animator>();
        // The animation sends DeleteMe once it has played 0.5 s, so an effect lives about 30
        // frames at 60 a second; the catcher test checks that it is alive at 0.4 s and gone by 0.6
        // s.
        animator.m_Event = "DeleteMe";
        animator.m_EventTime = 0.5f;
        return effect;
    }

    static GameObject Enemy<T>(string tag, float killerX, bool inAir) where T : MonoBehaviour, new()
    {
        GameObject enemy = Make(tag, 0.0f, 0.0f);
        enemy.m_Prefab = true;
        enemy.tag = tag;
        enemy.AddComponent<Animator>();
        Box(enemy, 0.2f, 0.4f, false);
        enemy.AddComponent<T>();

        // The killer is a trigger child placed killerX from the enemy. A walker stopped at x 0.7
        // puts it at 0.15, and |0.15 - 0| * 2 = 0.3 is under the summed widths 0.2 + 0.2, so it
        // overlaps a player standing at x 0.
        GameObject killer = Make("Killer", killerX, 0.0f, enemy.transform);
        Box(killer, 0.2f, 0.2f, true);
        killer.AddComponent<Killer>().m_InAir = inAir;
        return enemy;
    }
}
