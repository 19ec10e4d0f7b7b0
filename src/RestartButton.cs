/*
 * Reloads the game scene through the player instance when Return or joystick button 7 is pressed.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour
{
    void Update()
    {
        if(Input.GetKey(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton7))
        {
            Bayonetta.s_Instance.Restart();
        }
    }
}
