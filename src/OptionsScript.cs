using UnityEngine;

/// <summary>
/// Escape or Android back acts as a press of the screen's Button_Back.
/// </summary>
public class OptionsScript : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		// if back button in android or ESC is pressed
		if(Input.GetKeyDown(KeyCode.Escape))
			GameObject.Find ("Button_Back").SendMessage("ButtonAction", SendMessageOptions.DontRequireReceiver);
	}
}
