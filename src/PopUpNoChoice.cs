/*
 * Shows a one-button text pop-up. The static flag allows only one at a time, and it is cleared
 * once the pop-up object is gone, either by a tap on the validate button or by outside
 * destruction.
 */
using UnityEngine;

public class PopUpNoChoice : MonoBehaviour {

	public GameObject m_tPopUpObject;
	public GUIText m_tPopUpGUIText;

	public GameObject m_tValidateButton;

	// PopUp status
	public static bool s_bPopUpIsActive = false;

	// Update is called once per frame
	void Update() {
		// The null checks catch a pop-up destroyed elsewhere. A tap ending inside the validate
		// button's screen rect destroys it. In the editor, the mouse position stands in for the
		// touch position.
		if(s_bPopUpIsActive){

			if(m_tPopUpObject == null)
				s_bPopUpIsActive = false;

			else if(Input.touchCount >= 1){
				if(Input.GetTouch(0).phase == TouchPhase.Ended){
					// Tokenizing
					Vector2 tCurrentTouch = Application.isEditor ? (Vector2)Input.mousePosition : Input.GetTouch(0).position;

					// In case of Button: Validate
					if(m_tValidateButton.GetComponent<GUITexture>().GetScreenRect().Contains( tCurrentTouch ) ){
						Destroy(m_tPopUpObject);
					}

				}
			}

			if(m_tPopUpObject == null)
				s_bPopUpIsActive = false;
		}
	}

	/// <summary>
	/// Ignored while a pop-up is active. The validate button is found by name in the freshly
	/// spawned prefab.
	/// </summary>
	public void CreatePopUp(string sPopUpText){
		if(!s_bPopUpIsActive){
			m_tPopUpObject = Instantiate(Resources.Load("Prefabs/PopUps/PopUpNoChoice")) as GameObject;
			m_tPopUpGUIText = m_tPopUpObject.GetComponentInChildren<GUIText>();
			m_tPopUpGUIText.text = sPopUpText;		
			m_tValidateButton = GameObject.Find("PopUpNoChoiceValidate");
			s_bPopUpIsActive = true;
		}


	}


}
