/*
 * Shows the system cursor while the mouse has moved within the last two seconds and hides it
 * otherwise.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
    float m_Timer;
    Vector3 m_LastPos;
    
    void Start()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        m_LastPos = Input.mousePosition;
    }

    void Update()
    {
        Vector3 mousePos = Input.mousePosition;

        if(m_LastPos != mousePos)
        {
            m_LastPos = mousePos;
            // Any change in mouse position restarts the 2-second window. Once the timer is at or
            // below 0, Update hides the cursor.
            m_Timer = 2.0f;
        }

        if(m_Timer > 0.0f)
        {
            m_Timer -= Time.deltaTime;
        }

        Cursor.visible = m_Timer > 0.0f;
    }
}
