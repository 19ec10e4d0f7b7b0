/*
 * Controls a ground enemy. In Walk it moves left at m_Speed. A hit shoves it right for
 * m_DamagedTime and costs one life; at zero lives it is destroyed and scores 100. ZakoAttack
 * starts an attack while it walks inside the attack zone. Attacking then repeats every
 * m_AttackTime with its animation and sound until a hit moves it to Damaged, and from there it
 * goes back to Walk.
 */
using UnityEngine;

public class Zako : MonoBehaviour
{
    Animator m_Animator;
    float m_DamageTimer;
    float m_AttackTimer;
    public float m_Speed = 1.0f;
    public float m_DamagedTime = 1.0f;
    public float m_ShoveSpeed = 0.1f;
    public float m_AttackTime = 3.0f;

    public int m_Life = 4;

    public enum ZakoState { 
        Walk,
        Damaged,
        Attacking
    }

    public ZakoState m_State;

    void Start()
    {
        m_Animator = GetComponent<Animator>();
        Walk();
    }

    void Walk()
    {
        m_State = ZakoState.Walk;
        m_Animator.SetTrigger("Walk");
    }

    void Damage()
    {
        m_Life--;
        m_State = ZakoState.Damaged;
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

    public void Attack()
    {
        // Calling this again restarts the attack timer and reissues the animation and sound.
        m_State = ZakoState.Attacking;
        m_Animator.SetTrigger("Attack");
        m_AttackTimer = m_AttackTime;

        SoundManager.s_Instance.PlayZakoAttack();
    }

    public void AttackEnd()
    {
    }

    void Update()
    {
        switch(m_State)
        {
            case ZakoState.Damaged:
                // While damaged the enemy is pushed right, away from the player's side, at
                // m_ShoveSpeed units per second.
                transform.position += Vector3.right * m_ShoveSpeed * Time.deltaTime;
                m_DamageTimer -= Time.deltaTime;

                if(m_DamageTimer <= 0.0f)
                {
                    Walk();
                }
                break;

            case ZakoState.Attacking:
                m_AttackTimer -= Time.deltaTime;
                // Attacking has no way out on its own; the timer only makes the attack repeat.
                if(m_AttackTimer <= 0.0f)
                {
                    Attack();
                }
                break;

            default:
                // Walk is the only state left for the default branch.
                transform.position -= Vector3.right * m_Speed * Time.deltaTime;
                break;
        }
    }

    public void OnShot(Bullet b)
    {
        // Damage decrements the life afterwards, so a life of 1 means this hit kills. The death
        // effect is raised 0.2 units above the enemy's position.
        if(m_Life == 1)
        {
            EffectsManager.s_Instance.EnemyDeath(transform.position + new Vector3(0.0f, 0.2f, 0.0f));
        }
        else
        { 
            EffectsManager.s_Instance.BulletImpact(b.transform.position);
        }
        Damage();
    }
}
