/*
 * Builds the high-score screen for the current game mode. Start labels the mode, tints the camera
 * background and loads the stored scores. It then clones a row template five times and fills each
 * clone's children with the name and points for that rank. ScoresManager.LoadScores must run
 * before UpdateGameObjectsTexts, which reads scores by rank index 0 to 4. Update forwards Escape
 * to the back button's ButtonAction.
 */
using UnityEngine;

public class ScoresScript : MonoBehaviour
{
	void Start()
	{
		m_tCamBkgManager = GameObject.Find ("CameraBackgroundManager");

		// Set the background color and score text
		m_tGameModeText = GameObject.Find ("GameModeText");
		// Hard modes reuse their normal mode's colour and add " +" to the label. An unmatched mode
		// only logs a message and keeps the scene's text and colour.
		switch (GameManager.s_eSetGameMode) 
		{
		case GameManager.EGameMode.EGameMode_Arcade:
			m_tGameModeText.GetComponent<GUIText>().text = "Arcade";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "e84c3d", SendMessageOptions.DontRequireReceiver);
			break;
			
		case GameManager.EGameMode.EGameMode_InExtremis:
			m_tGameModeText.GetComponent<GUIText>().text = "In Extremis";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "8f44ad", SendMessageOptions.DontRequireReceiver);
			break;
			
		case GameManager.EGameMode.EGameMode_Relax:
			m_tGameModeText.GetComponent<GUIText>().text = "Relax";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "2c97dd", SendMessageOptions.DontRequireReceiver);
			break;
			
		case GameManager.EGameMode.EGameMode_TimeAttack:
			m_tGameModeText.GetComponent<GUIText>().text = "Time Attack";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "1bbc9b", SendMessageOptions.DontRequireReceiver);
			break;
			
		case GameManager.EGameMode.EGameMode_GravityInvert:
			m_tGameModeText.GetComponent<GUIText>().text = "Gravity Invert";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "34495e", SendMessageOptions.DontRequireReceiver);
			break;

		case GameManager.EGameMode.EGameMode_ArcadeHard:
			m_tGameModeText.GetComponent<GUIText>().text = "Arcade +";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "e84c3d", SendMessageOptions.DontRequireReceiver);
			break;

		case GameManager.EGameMode.EGameMode_InExtremisHard:
			m_tGameModeText.GetComponent<GUIText>().text = "In Extremis +";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "8f44ad", SendMessageOptions.DontRequireReceiver);
			break;
			
		case GameManager.EGameMode.EGameMode_RelaxHard:
			m_tGameModeText.GetComponent<GUIText>().text = "Relax +";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "2c97dd", SendMessageOptions.DontRequireReceiver);
			break;
			
		case GameManager.EGameMode.EGameMode_TimeAttackHard:
			m_tGameModeText.GetComponent<GUIText>().text = "Time Attack +";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "1bbc9b", SendMessageOptions.DontRequireReceiver);
			break;
			
		case GameManager.EGameMode.EGameMode_GravityInvertHard:
			m_tGameModeText.GetComponent<GUIText>().text = "Gravity Invert +";
			m_tCamBkgManager.SendMessage ("ChangeBackgroundColor", "34495e", SendMessageOptions.DontRequireReceiver);
			break;

		default:
			Debug.Log ("error : default score");
			break;
		}

		ScoresManager.LoadScores();


		// Instantiate Template
		GameObject tScoreTableTemplate = GameObject.Find ("RankTemplate");

		for(int index = 0; index < 5; index++)
		{
			// Each clone copies the template along with its child texts. Row index 2, for example,
			// moves 0.16 units down and is named and labelled "3.".
			GameObject tGameObject = Instantiate (tScoreTableTemplate);
			tGameObject.transform.Translate (0.0f, -0.08f*index, 0.0f);
			string szString = (index+1) + ".";
			tGameObject.name = szString;
			tGameObject.GetComponent<GUIText>().text = szString;

			m_tScoreTableGameObjects[index] = tGameObject;
		}

		// The template is destroyed once it has been cloned, so only the five numbered rows
		// remain.
		Destroy (tScoreTableTemplate);

		UpdateGameObjectsTexts ();
	}
	
	// Update is called once per frame
	void Update()
	{
		// if back button in android or ESC is pressed
		if(Input.GetKeyDown(KeyCode.Escape))
			GameObject.Find ("Button_Back").SendMessage("ButtonAction", SendMessageOptions.DontRequireReceiver);
	}

	private void UpdateGameObjectsTexts()
	{
		// The five rows here match the array size and the loop in Start.
		for(int iIndex = 0; iIndex < 5; iIndex++)
		{
			Transform tScoreRow = m_tScoreTableGameObjects[iIndex].transform;
			foreach(Transform child in tScoreRow)
			{
				// Within a row, the child named NameTemplate gets the player name and every other
				// child gets the points, so a score of 42 shows as "42 PTS".
				if(child.name == "NameTemplate")
					child.GetComponent<GUIText>().text = ScoresManager.GetScoreName (iIndex);
				else
					child.GetComponent<GUIText>().text = (ScoresManager.GetScorePoints (iIndex)) + " PTS";
			}
		}
	}

	private GameObject m_tGameModeText;
	private GameObject m_tCamBkgManager;

	/// <summary>
	/// Holds the five cloned rows in rank order, with index 0 for first place.
	/// </summary>
	private GameObject[] m_tScoreTableGameObjects = new GameObject[5];
}
