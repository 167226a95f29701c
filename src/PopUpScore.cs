/*
 * Lets the player name a finished score and saves it. The last used name comes from PlayerPrefs
 * and is shown on screen. A tap on the name zone opens the on-screen keyboard, whose text is
 * copied back each GUI pass, cut to 10 characters. A tap on validate inserts the score, stores the
 * name and loads the Scores scene.
 */
using UnityEngine;

public class PopUpScore : MonoBehaviour {
	public static string s_sScoreName = "Your Name";


	private Rect m_tNameRect;
	private GameObject m_tNameText;
	
	private Rect m_tValidateRect;
	
	private TouchScreenKeyboard m_tKeyboard;

	// Use this for initialization
	void Start () {
		m_tNameText = GameObject.Find("NameText");
		m_tNameRect = GameObject.Find("NameZone").GetComponent<GUITexture>().GetScreenRect();

		// A missing key reads as an empty string, so the first run stores and shows the default
		// name.
		s_sScoreName = PlayerPrefs.GetString("sLastUsedName");
		if(s_sScoreName == string.Empty){
			s_sScoreName = "Your Name";
			PlayerPrefs.SetString("sLastUsedName", s_sScoreName);
		}
		m_tNameText.GetComponent<GUIText>().text = s_sScoreName;

		m_tValidateRect = GameObject.Find("PopUpValide").GetComponent<GUITexture>().GetScreenRect();

	}
	
	void Update() {

		// Only the first touch counts. Vector2.zero is never tested alone, because both branches
		// also require a touch to be present.
		Vector2 tCurrentTouch = Input.touchCount >= 1 ? Input.GetTouch(0).position : Vector2.zero;

		// Edit the name of the score
		if(Input.touchCount >= 1 && Input.GetTouch(0).phase == TouchPhase.Ended && m_tNameRect.Contains( tCurrentTouch )){
			m_tKeyboard = TouchScreenKeyboard.Open(s_sScoreName, TouchScreenKeyboardType.Default, false, false, false, false, "Nom");
		}

		// Validate button
		else if(Input.touchCount >= 1 && Input.GetTouch(0).phase == TouchPhase.Ended && m_tValidateRect.Contains( tCurrentTouch )){
			ScoresManager.InsertScore(s_sScoreName, GameManager.GetScore());
			PlayerPrefs.SetString("sLastUsedName", s_sScoreName);
			Application.LoadLevel("Scores");		
		}




	}

	void OnGUI(){
		if(m_tKeyboard == null)
			return;
		// Runs on every GUI event while a keyboard exists, so the name follows the typing even
		// after the keyboard closes.
		s_sScoreName = checkSizeTextField(m_tKeyboard.text, 10);
		m_tNameText.GetComponent<GUIText>().text = s_sScoreName;
	}

	/// <summary>
	/// Keeps at most size characters: "ABCDEFGHIJKL" with size 10 becomes "ABCDEFGHIJ".
	/// </summary>
	string checkSizeTextField(string s , int size) {
		if (s.Length <= size){
			return s;
		}
		else return s.Substring(0,size);
	}


}
