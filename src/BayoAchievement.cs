/*
 * Holds a named achievement flag, with an optional stat ID and trigger value. Trigger sets the
 * flag and Achieved reports it.
 */
using UnityEngine;

public class BayoAchievement 
{
    public bool m_Achieved;
    public string m_Name = "ACHIEVMENT";

    public int m_StatID = -1;
    public int m_TriggerVal = -1;

    public BayoAchievement(string name)
    {
        m_Name = name;
        m_StatID = -1;
        // The name-only form keeps the stat ID at -1 but sets the trigger value to 0, not the
        // field default of -1.
        m_TriggerVal = 0;
        m_Achieved = false;
    }

    public BayoAchievement(string name, int statID, int trigger)
    {
        m_Name = name;
        m_StatID = statID;
        m_TriggerVal = trigger;
        m_Achieved = false;
    }

    public void Trigger()
    {
        if(!m_Achieved)
        {
            m_Achieved = true;
        }
    }

    public bool Achieved()
    {
        return m_Achieved;
    }
}
