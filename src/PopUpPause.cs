using UnityEngine;

/// <summary>
/// Pause dialog; resume goes to the game manager, restart and quit load scenes.
/// </summary>
public class PopUpPause : MonoBehaviour {

	//Button close pop up = button pause
	public GameObject m_tResumeButton;
	public GameObject m_tRestartButton;
	public GameObject m_tQuitButton;
	public GameObject m_tGameManager;
	public GameObject m_tButtonPause;

	/// <summary>
	/// Screen rects are cached in Start and must match the layout while the dialog is up.
	/// </summary>
	Rect m_tResumeButtonZone;
	Rect m_tRestartButtonZone;
	Rect m_tQuitButtonZone;

	// Use this for initialization
	void Start () {	

		// Screen positions
		m_tResumeButtonZone = m_tResumeButton.GetComponent<GUITexture>().GetScreenRect();
		m_tRestartButtonZone = m_tRestartButton.GetComponent<GUITexture>().GetScreenRect();
		m_tQuitButtonZone = m_tQuitButton.GetComponent<GUITexture>().GetScreenRect();

	}

	// Update is called once per frame
	void Update () {

		if(Input.touchCount >= 1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				// Tokenizing
				Vector2 tCurrentTouch = Application.isEditor ? (Vector2)Input.mousePosition : Input.GetTouch(0).position;

				// In case of Button: Resume
				if(m_tResumeButtonZone.Contains( tCurrentTouch ) ){
					// The game manager's TogglePause is expected to close the dialog; nothing here
					// destroys it.
					m_tGameManager.SendMessage("TogglePause", SendMessageOptions.DontRequireReceiver);

				// In case of Button: Restart
				} else if(m_tRestartButtonZone.Contains( tCurrentTouch ) ){
					Application.LoadLevel("InGame");

				// In case of Button: Quit
				} else if(m_tQuitButtonZone.Contains( tCurrentTouch ) ){
					Application.LoadLevel("GameModeChoice");

				}
				
			}
		}
	}
}
