/*
 * Runs endless waves of Zako and Tamogoro enemies. Update prunes destroyed enemies from both
 * lists, and when both lists are empty it starts the next wave. The lists start empty, so wave 1
 * spawns on the first Update. Wave N places N pairs in slots m_SpawnOffset wide, stepping right
 * from m_SpawnLeft, and every enemy in the wave gets a speed that grows with N. Other scripts can
 * reach it through s_WaveManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveManager : MonoBehaviour
{
    public GameObject m_Zako;
    public GameObject m_Tamogoro;

    /// <summary>
    /// Destroyed enemies compare equal to null under Unity's object rules, which is how Update
    /// finds them.
    /// </summary>
    List<Zako> m_Zakos = new List<Zako>();
    List<Tamogoro> m_Tamogoros = new List<Tamogoro>();

    public int Wave;
    public static WaveManager s_WaveManager;

    public Transform m_SpawnLeft;
    public Transform m_SpawnRight;

    public Transform m_SpawnTop;
    public Transform m_SpawnBottom;

    public float m_BaseSpeed = 0.2f;
    public float m_SpeedPerLevel = 0.02f;

    public float m_SpawnOffset = 0.5f;
    float m_SpawnX;
    public bool m_Active = true;

    void Start()
    {
        s_WaveManager = this;
    }

    void Update()
    {
        // The loops walk backwards so that RemoveAt does not shift an unvisited entry past the
        // index.
        for(int i = m_Zakos.Count - 1; i >= 0; i--)
        {
            if(m_Zakos[i] == null)
            {
                m_Zakos.RemoveAt(i);
            }
        }

        for(int i = m_Tamogoros.Count - 1; i >= 0; i--)
        {
            if(m_Tamogoros[i] == null)
            {
                m_Tamogoros.RemoveAt(i);
            }
        }

        if(m_Zakos.Count == 0 && m_Tamogoros.Count == 0)
        {
            NextWave();
        }
    }

    void SpawnZako(int level)
    {
        // Each enemy lands 10 to 90 percent of the way across its slot. With an offset of 0.5, x
        // falls between slot start + 0.05 and slot start + 0.45.
        float x = m_SpawnX + Random.Range(0.1f, 0.9f) * m_SpawnOffset;
        // Zako spawn at the height of m_SpawnLeft.
        float y = m_SpawnLeft.position.y;

        GameObject obj = (GameObject) Instantiate(m_Zako, new Vector3(x, y, 0.0f), Quaternion.identity);
        Zako zako = obj.GetComponent<Zako>();
        // Speed grows linearly with the wave. With the defaults, wave 3 gives 0.2 + 0.02 × 3 =
        // 0.26.
        zako.m_Speed = m_BaseSpeed + (m_SpeedPerLevel * level);
        m_Zakos.Add(zako);
    }

    void SpawnTamogoro(int level)
	{
        float x = m_SpawnX + Random.Range(0.1f, 0.9f) * m_SpawnOffset;
        // Height is picked between 10 and 90 percent of the way from m_SpawnBottom to m_SpawnTop.
        float y = Mathf.Lerp(m_SpawnBottom.position.y, m_SpawnTop.position.y, Random.Range(0.1f, 0.9f));

        GameObject obj = (GameObject) Instantiate(m_Tamogoro, new Vector3(x, y, 0.0f), Quaternion.identity);
        Tamogoro tamogoro = obj.GetComponent<Tamogoro>();
        tamogoro.m_Speed = m_BaseSpeed + (m_SpeedPerLevel * level);
        m_Tamogoros.Add(tamogoro);
	}

    void NextWave()
    {
        Wave++;
        // Slots restart at the left spawn point each wave.
        m_SpawnX = m_SpawnLeft.position.x;

        for(int i = 0; i < Wave; i++)
        {
            SpawnZako(Wave);
            SpawnTamogoro(Wave);
            // Each Zako and Tamogoro pair shares a slot before the next slot to the right begins.
            m_SpawnX += m_SpawnOffset;
        }
    }
}
