using UnityEngine;

/// <summary>
/// Escape, which is also the Android back button, quits the application from the main menu.
/// </summary>
public class MainMenuScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		// if back button in android or ESC is pressed
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
