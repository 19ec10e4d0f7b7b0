/*
 * Controls a flying enemy. In Fly it drifts left while bobbing on a sine wave around its spawn
 * height. A hit shoves it right for m_DamagedTime and costs one life; at zero lives it is
 * destroyed and scores 100. When TamogoroAttack calls Attack, it homes in on the player's position
 * until within 0.01 units, then enters End, which Update leaves still. Once it has started
 * attacking, it returns to the attack after any damage instead of flying.
 */
using UnityEngine;

public class Tamogoro : MonoBehaviour
{
    Animator m_Animator;
    float m_DamageTimer;

    float m_Height;

    public float m_Speed = 1.0f;
    public float m_DamagedTime = 1.0f;
    public float m_ShoveSpeed = 0.1f;

    public int m_Life = 2;

    public enum TamogoroState { 
        Fly,
        Damaged,
        Attacking,
        End
    }

    public TamogoroState m_State;

    float m_Bounce;
    public float m_BounceSpeed = 1.0f;
    public float m_BounceScale = 0.5f;

    void Start()
    {
        m_Animator = GetComponent<Animator>();
        Fly();

        // The spawn height is read once and becomes the centre line for the bob.
        m_Height = transform.position.y;

        // The integer Range excludes its upper bound, so the phase starts between 0 and 359;
        // different phases keep enemies from bobbing in step.
        m_Bounce = Random.Range(0, 360);
    }

    void Fly()
    {
        m_State = TamogoroState.Fly;
        m_Animator.SetTrigger("Fly");
    }

    void Damage()
    {
        m_Life--;
        m_State = TamogoroState.Damaged;
        m_Animator.SetTrigger("Damaged");
        m_DamageTimer = m_DamagedTime;

        SoundManager.s_Instance.PlayEnemyDamage();

        if(m_Life <= 0)
        {
            // Destroy takes effect at the end of the frame, so the score is still added.
            Destroy(this.gameObject);
            Score.s_Instance.AddScore(100);
        }
    }

    /// <summary>
    /// m_Attacking is never cleared, so a damaged attacker resumes the attack. m_AttackAnim records
    /// that the attack animation has started.
    /// </summary>
    bool m_Attacking;
    bool m_AttackAnim;

    public void Attack()
    {
        m_State = TamogoroState.Attacking;

        m_Attacking = true;

        // Once the attack animation has begun, a repeat Attack replays it; before that the enemy
        // keeps its fly animation until it is near the player.
        if(m_AttackAnim)
        {
            m_Animator.SetTrigger("Attack");
        }
        else
        { 
            m_Animator.SetTrigger("Fly");
        }
    }

    float GetBounce()
    {
        // The bob speeds up with both m_BounceSpeed and movement speed. With the default scale of
        // 0.5, y stays within 0.5 of the spawn height.
        return Mathf.Sin(m_Bounce * m_BounceSpeed * m_Speed) * m_BounceScale; 
    }

    void Update()
    {
        switch(m_State)
        {
            case TamogoroState.Fly:
            {
                Vector3 pos = transform.position;

                pos.x -= m_Speed * Time.deltaTime;
                m_Bounce += Time.deltaTime;

                pos.y = m_Height + GetBounce();

                transform.position = pos;
                break;
            }

            case TamogoroState.Damaged:
            {
                Vector3 pos = transform.position;

                pos.x += m_ShoveSpeed * Time.deltaTime;

                m_Bounce += Time.deltaTime;

                // While attacking, damage leaves y alone so the enemy stays on its homing path.
                if(!m_Attacking)
                {
                    pos.y = m_Height + GetBounce();
                }

                transform.position = pos;
                m_DamageTimer -= Time.deltaTime;

                if(m_DamageTimer <= 0.0f)
                {
                    if(m_Attacking)
                    {
                        Attack();
                    }
                    else
                    { 
                        Fly();
                    }
                }
                break;
            }

            case TamogoroState.Attacking:
            {
                if(!m_AttackAnim)
                {

                    Vector3 pos = transform.position;

                    float delta = pos.x - Bayonetta.s_Instance.transform.position.x;

                    // The delta is signed, so an enemy already to the left of the player also
                    // triggers the attack animation.
                    if(delta < 0.3f)
                    {
                        m_Animator.SetTrigger("Attack");
                        m_AttackAnim = true;
                    }
                }

                if(Vector3.Distance(transform.position, Bayonetta.s_Instance.transform.position) < 0.01f)
                {
                    m_Animator.SetTrigger("Fly");
                    // End has no case in Update, so the enemy stays where it is from here on.
                    m_State = TamogoroState.End;
                }
                else
                { 
                    // The move covers all three axes at m_Speed units per second and never
                    // overshoots the target.
                    transform.position = Vector3.MoveTowards(transform.position, Bayonetta.s_Instance.transform.position, m_Speed * Time.deltaTime);
                }
                break;
            }
        }
    }

    public void OnShot(Bullet b)
    {
        // Damage decrements the life afterwards, so a life of 1 means this hit kills: the death
        // effect goes at the enemy and the impact effect at the bullet otherwise.
        if(m_Life == 1)
        {
            EffectsManager.s_Instance.EnemyDeath(transform.position);
        }
        else
        { 
            EffectsManager.s_Instance.BulletImpact(b.transform.position);
        }
        Damage();
    }
}
