/*
 * Keeps a named integer counter with a global flag. Increment goes through Set, so every change,
 * including increments, is logged with the stat's name.
 */
using UnityEngine;

public class BayoStat 
{
    public int m_Value;
    public string m_Name = "STAT";
    public bool m_Global;

    public BayoStat(string name, bool global)
    {
        m_Name = name;
        m_Global = global;
    }

    public int Increment()
    {
        Set(m_Value + 1);
        return m_Value;
    }

    public void Set(int val)
    {
        m_Value = val;

        Debug.Log("Stat " + m_Name + " = " + m_Value);
    }
}
