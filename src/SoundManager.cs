/*
 * Plays one-shot sounds by cycling through the AudioSources on this object and its children, and
 * fades the background music on request. Setting m_PlayerDead silences every later one-shot.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip m_ShotSound;
    public AudioClip m_JumpSound;
    public AudioClip m_DeathSound;
    public AudioClip m_EnemyDamageSound;
    public AudioClip m_ZakoAttackSound;

    public AudioSource[] m_Sources;
    public int m_Idx;

    public AudioSource m_BGM;

    public bool m_PlayerDead;

    public static SoundManager s_Instance;

    void Start()
    {
        s_Instance = this;
        // The inspector array is replaced by every AudioSource found under this object, so at
        // least one must exist.
        m_Sources = GetComponentsInChildren<AudioSource>();
    }

    public void FadeBGM()
    {
        if(m_BGM.volume > 0.0f)
        {
            // Called once per frame from the player's Dead branch, so the volume falls by about 1
            // per second of play.
            m_BGM.volume -= Time.deltaTime;
        }
    }

    void Play(AudioClip clip)
    {
        if(!m_PlayerDead)
        {
            // Sources are used round-robin, so a new clip rarely cuts one still playing. With
            // three sources the index goes 0, 1, 2, 0.
            m_Sources[m_Idx].clip = clip;
            m_Sources[m_Idx].Play();
            m_Idx++;
            if(m_Idx >= m_Sources.Length)
            {
                m_Idx = 0;
            }
        }
    }

    public void PlayShot()
    {
        Play(m_ShotSound);
    }

    public void PlayJump()
    {
        Play(m_JumpSound);
    }

    public void PlayEnemyDamage()
    {
        Play(m_EnemyDamageSound);
    }

    public void PlayZakoAttack()
    {
        Play(m_ZakoAttackSound);
    }

    public void PlayDeath()
    {
        Play(m_DeathSound);
    }
}
