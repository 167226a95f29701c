/*
 * Builds the credits screen at startup: a new text object, font size 17, shows the parser's
 * credits string near the top left. Escape presses the back button.
 */
using UnityEngine;

public class CreditsScript : MonoBehaviour 
{
	void Start()
	{
		DataManager.Wake();
		GameObject tCreditsText = new GameObject("CreditsGameObject");
		tCreditsText.AddComponent<GUIText>();
		tCreditsText.AddComponent<AdjustFontSize>();
		// AdjustFontSize must be added before this call so that GetComponent finds it.
		tCreditsText.GetComponent<AdjustFontSize>().SetFontSize(17);
		tCreditsText.GetComponent<GUIText>().text = XmlParser.GetInstance.m_sCreditsText; 
		tCreditsText.transform.position = new Vector3(0.05f, 0.75f);
	}

	void Update()
	{
		// Touche back du tel
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// SendMessage on Find's result needs an object named Button_Back in the scene.
			GameObject.Find("Button_Back").SendMessage("ButtonAction", SendMessageOptions.DontRequireReceiver);
		}
	}

}
