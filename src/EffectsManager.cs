/*
 * Spawns the bullet-impact and enemy-death effect prefabs at a given position. Enemies reach it
 * through s_Instance, which Start sets.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviour
{
    public GameObject m_BulletImpact;
    public GameObject m_EnemyDeath;

    public static EffectsManager s_Instance;

    void Start()
    {
        s_Instance = this;
    }

    public void BulletImpact(Vector3 position)
    {
        Instantiate(m_BulletImpact, position, Quaternion.identity);
    }

    public void EnemyDeath(Vector3 position)
    {
        Instantiate(m_EnemyDeath, position, Quaternion.identity);
    }
}
