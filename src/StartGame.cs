using UnityEngine;

public class StartGame : MonoBehaviour 
{
	void Update()
    {
        // Fire1 is an axis, so holding it starts the game at once.
        if(Input.GetAxis("Fire1") > 0.0f || Input.GetKeyDown(KeyCode.JoystickButton7))
        {
            LoadGame();
        }
	}

    public void LoadGame()
    {
        Application.LoadLevel("Game");
    }
}
