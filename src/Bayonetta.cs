/*
 * Drives the player character: a state machine (Idle, Jumping, Falling, Dead) computes a vertical
 * offset each frame, and that offset is added to the start position. Update handles the quit
 * input, clears the jump debounce, advances the current state and then runs per-key shooting with
 * cooldowns. Each shot spawns a bullet and starts a short shoot pose, after which the state's
 * animation is restored. Killer objects call Die, which ends input handling and shows the
 * game-over UI. Other scripts reach the player through s_Instance, which Start sets.
 */
using UnityEngine;

public class Bayonetta : MonoBehaviour
{
    Animator m_Animator;
    public SoundManager m_SoundManager;

    public GameObject m_BulletPrefab;
    public Transform m_Muzzle;

    public BayoState m_State = BayoState.Idle;

    public enum BayoState {
        Idle = 0,
        Jumping = 1,
		Falling = 2,
		Dead = 3,
	}

    /// <summary>
    /// Height above m_BasePosition; it is applied to the transform at the end of every Update.
    /// </summary>
    float m_Height;
    float m_JumpHeight;

    public float m_Jump = 0.9f;
    public float m_JumpSpeed = 5.0f;

    public float m_JumpMax = 1.0f;
    public float m_FallMax = -1.0f;
    public float m_JumpAccel = 5.0f;
    public float m_JumpScale = 0.1f;

    public float m_Gravity = 1.0f;
    /// <summary>
    /// Counts jumps since the last landing, so the player gets one extra jump in the air before
    /// Idle resets it.
    /// </summary>
    public int m_NumJumps = 0;

    public float m_Accel = 0.0f;
    /// <summary>
    /// Set by Jump and cleared only when the Jump axis reads exactly 0, so holding the button gives
    /// one jump per press.
    /// </summary>
    public bool m_JumpDebounce = false;

    Vector3 m_BasePosition;

    public string[] m_ShootKeys;
    public float[] m_ShootTimers;
    public bool[] m_ShootDebounce;

    public float m_ShootAnimTime = 0.1f;
    public float m_ShootTimer = 0.2f;

    float m_ShootPoseTime;

    public float m_ShotSpeed = 1.0f;

    public static Bayonetta s_Instance;

    public Animator m_GameOverUI;

    public void Restart()
    {
        Application.LoadLevel("Game");
    }

    void Start() {
        s_Instance = this;

        m_Animator = GetComponent<Animator>();
        m_Animator.SetTrigger("Idle");

        m_BasePosition = transform.position;

        // The arrays are rebuilt to match m_ShootKeys, so one cooldown and one debounce flag exist
        // for each shoot axis name.
        m_ShootTimers = new float[m_ShootKeys.Length];
        m_ShootDebounce = new bool[m_ShootKeys.Length];

        for(int i = 0; i < m_ShootTimers.Length; i++)
        {
            m_ShootTimers[i] = 0.0f;
            m_ShootDebounce[i] = false;
        }
    }

    void Jump() {
        // The first jump takes the count to 1 and a mid-air jump takes it to 2. Any further press
        // is ignored until Idle zeroes the count.
        if(m_NumJumps < 2) {
            m_Animator.SetTrigger("Jump");

            m_State = BayoState.Jumping;
            // Resetting m_Accel here lets a second jump restart the upward speed even while
            // falling.
            m_Accel = m_JumpAccel;
            m_NumJumps++;

            m_SoundManager.PlayJump();

            m_JumpDebounce = true;
        }
    }

    void Idle() {
        m_Animator.SetTrigger("Idle");

        m_State = BayoState.Idle;
        m_NumJumps = 0;
        m_JumpHeight = 0;
        m_Height = 0;
    }

    void Fall() {
        m_Animator.SetTrigger("Fall");

        m_State = BayoState.Falling;
    }

    public void Die(bool inAir)
    {
        if(m_State != BayoState.Dead)
        { 
            // A ground-level killer (inAir false) only kills an Idle player, while an airborne one
            // kills in any live state. The Dead check makes the rest run once.
            if(inAir || m_State == BayoState.Idle)
            {
                m_Animator.SetTrigger("Die");
                m_SoundManager.PlayDeath();
                m_State = BayoState.Dead;
                // PlayDeath has already run, so the death sound still plays; SoundManager ignores
                // any later Play call.
                m_SoundManager.m_PlayerDead = true;
                m_GameOverUI.SetTrigger("GameOver");
            }
        }
    }

	void Shoot(int index)
	{
        // Starts the pose countdown that Update uses to switch back to the state's own animation.
        m_ShootPoseTime = m_ShootAnimTime;
		m_Animator.SetTrigger("Shoot");
        // Starts the cooldown for this key only; other keys keep their own timers.
        m_ShootTimers[index] = m_ShootTimer;

        m_SoundManager.PlayShot();

        GameObject obj = (GameObject) Instantiate(m_BulletPrefab, m_Muzzle.position, Quaternion.identity);
        Bullet bullet = obj.GetComponent<Bullet>();
        bullet.Shoot(m_ShotSpeed);
	}

    bool WantJump()
    {
        return !m_JumpDebounce && Input.GetAxis("Jump") > 0.0f;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    float m_SpeedShotTimer;

    void Update() {

        if(Input.GetKey(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton6))
        {
            ExitGame();
        }

        m_SpeedShotTimer -= Time.deltaTime;
        if(m_SpeedShotTimer <= 0.0f)
        {
            m_SpeedShotTimer = 5.0f;
        }

        if(Input.GetAxis("Jump") == 0.0f)
        {
            m_JumpDebounce = false;
        }

        switch(m_State) { 
            // Only Dead has no case of its own, so this branch is the death sink. The height drops
            // at the m_FallMax rate down to 0, and the background music fades a little each frame.
            default:
                m_Height += m_FallMax * Time.deltaTime * m_JumpScale;

                if(m_Height < 0.0f) {
                    m_Height = 0.0f;
                }

                SoundManager.s_Instance.FadeBGM();
                break;

            case BayoState.Idle:
			    if(WantJump()) {
				    Jump();
                }
                break;

            case BayoState.Jumping:
                // Gravity is scaled by m_JumpScale. With the defaults (accel 5, gravity 1, scale
                // 0.1), m_Accel loses 0.1 per second.
                m_Accel -= m_Gravity * Time.deltaTime * m_JumpScale;

                if(WantJump()) {
				    Jump();
                }

                // Once upward speed goes negative the state becomes Falling. The height update
                // below still runs this frame.
                if(m_Accel < 0.0f) {
                    Fall();
                }

                // Upward speed is capped at m_JumpMax. With the defaults the cap is 1, so the
                // height rises 0.1 per second until m_Accel drops below 1.
                float speed = Mathf.Min(m_Accel, m_JumpMax);
                 
                m_Height += speed * Time.deltaTime * m_JumpScale;
                break;

            case BayoState.Falling:
                m_Accel -= m_Gravity * Time.deltaTime * m_JumpScale;
                // The upper bound is m_Accel itself, so only the floor acts: downward speed never
                // goes below m_FallMax.
                m_Accel = Mathf.Clamp(m_Accel, m_FallMax, m_Accel);

                if(WantJump()) {
				    Jump();
                }

                m_Height += m_Accel * Time.deltaTime * m_JumpScale;

                // Landing at or below 0 calls Idle, which zeroes the height and the jump count.
                if(m_Height <= 0.0f) {
                    Idle();
                }
                break;
        }

        if(m_State != BayoState.Dead) {
            // After the shoot pose runs out, the animation trigger matching the current state is
            // fired again.
            if(m_ShootPoseTime > 0.0f)
            {
                m_ShootPoseTime -= Time.deltaTime;
                if(m_ShootPoseTime <= 0.0f) {
                    switch(m_State) {
                        case BayoState.Jumping:
                            m_Animator.SetTrigger("Jump");
                            break;
                        case BayoState.Falling:
                            m_Animator.SetTrigger("Fall");
                            break;
                        default:
                            m_Animator.SetTrigger("Idle");
                            break;
                    }
                }
            }

            for(int i = 0; i < m_ShootTimers.Length; i++)
            {
			    // A shoot axis must return to exactly 0 before it can fire again, so holding a key
			    // gives one shot.
			    if(Input.GetAxis(m_ShootKeys[i]) == 0)
                {
				    m_ShootDebounce[i] = false;
                }

                if(m_ShootTimers[i] > 0.0f)
                {
                    // The upper bound is the current value, so this only keeps the cooldown from
                    // going below 0.
                    m_ShootTimers[i] = Mathf.Clamp(m_ShootTimers[i] - Time.deltaTime, 0.0f, m_ShootTimers[i]);
                }
                else if(!m_ShootDebounce[i] && Input.GetAxis(m_ShootKeys[i]) > 0.0f)
                {
                    m_ShootDebounce[i] = true;
				    // This only runs on a frame after the cooldown has reached 0, with the axis
				    // pressed and released since the last shot.
				    Shoot(i);
                }
            }
        } 

        // The position is rebuilt from the base each frame, so only y ever changes. This also runs
        // while Dead.
        Vector3 pos = m_BasePosition;
        pos.y = pos.y + m_Height;

        transform.position = pos;
    }
}
