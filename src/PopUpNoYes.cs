using UnityEngine;

/// <summary>
/// Both buttons unpause and close the dialog; the choice itself is not passed on.
/// </summary>
public class PopUpNoYes : MonoBehaviour {
	
	// Buttons
	public GameObject m_tNoButton = null;
	public GameObject m_tYesButton = null;
	
	// Screen positions
	private Rect m_tNoButtonZone;
	private Rect m_tYesButtonZone;

	// Use this for initialization
	void Start () {
		// Button zones are read once, so they stay stale if the screen size changes while the
		// dialog is open.
		m_tNoButtonZone = m_tNoButton.GetComponent<GUITexture>().GetScreenRect();
		m_tYesButtonZone = m_tYesButton.GetComponent<GUITexture>().GetScreenRect();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.touchCount >= 1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				// Tokenizing
				Vector2 tCurrentTouch = Application.isEditor ? (Vector2)Input.mousePosition : Input.GetTouch(0).position;

				// In case of Button: No
				if(m_tNoButtonZone.Contains( tCurrentTouch ) ){
					GameManager.s_bIsPaused = false;
					Destroy(gameObject);
				}

				// In case of Button: Yes
				else if(m_tYesButtonZone.Contains( tCurrentTouch ) ){
					GameManager.s_bIsPaused = false;
					Destroy(gameObject);
				}
				
			}
		}
	}
}
