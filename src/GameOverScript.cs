/*
 * Shows the end-of-game screen. Start displays the final score, plays the game-over sound, sets
 * the mode label and background colour, and runs the hard-mode unlock check. For a record score
 * outside level 5, it then opens the high-score popup and deactivates the scene's buttons. While
 * no popup is open, Update re-enables every tagged button each frame and forwards Escape to the
 * back button. PopUpDeactivated ends the popup state.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		int iScore = GameManager.GetScore ();
		GameObject.Find ("Score").GetComponent<GUIText>().text = iScore.ToString ();

		// These lookups must come before SetColor, which uses the mode label and the background
		// manager. The back button must be found before the popup branch hides it or
		// PopUpDeactivated shows it.
		m_tGameModeName = GameObject.Find ("GameModeNameText");
		m_tBkgManager = GameObject.Find ("CameraBackgroundManager");
		m_tBackButton = GameObject.Find ("Button_Back");
		m_tSoundManager = GameObject.Find ("AudioSources").GetComponent<SoundManager> ();

		// Every sound is stopped first so that the game-over sound plays alone.
		m_tSoundManager.StopAllSounds ();
		m_tSoundManager.PlayGameOverSound ();

		SetColor ();
		
		// Detects hard mode unlocks
		HardModeUnlockManager.UnlockHardMode ();
		
		// If game was played on tutorial level, hide pop up
		if(ButtonAction_GoToLevel.s_iPreviousLevel == 5)
		{
			// Level 5 returns here, after the score, colour and unlocks are set. The high-score
			// check below is skipped, so no popup appears even for a record score.
			m_bPopUpIsActive = false;
			GameObject.Find ("PopUpScore").SetActive(false);
			return;
		}
		
		// A score that is not a record hides the popup the same way as level 5, and Update keeps
		// the buttons active from the first frame.
		if(!ScoresManager.IsHighScore (iScore))
		{
			m_bPopUpIsActive = false;
			GameObject.Find ("PopUpScore").SetActive(false);
		}
		else
		{
			// Set popup active
			m_bPopUpIsActive = true;
			// While the popup is open, the back button is hidden and every Button-tagged object is
			// told to deactivate. m_bPopUpIsActive stops Update from reactivating them until
			// PopUpDeactivated clears it.
			m_tBackButton.SetActive(false);
			
			// Deactivate buttons
			GameObject[] tButtons = GameObject.FindGameObjectsWithTag("Button");
			foreach(GameObject tButton in tButtons)
			{
				// DontRequireReceiver lets tagged objects that have no DeactivateButton method
				// pass silently instead of raising an error.
				tButton.SendMessage("DeactivateButton", SendMessageOptions.DontRequireReceiver);
			}
			
			GameObject.Find ("HighScoreText_number").GetComponent<GUIText>().text = iScore.ToString ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With the popup open nothing runs here, so the buttons stay deactivated and Escape is
		// ignored.
		if(!m_bPopUpIsActive)
		{
			// ActivateButton is sent to every tagged button on every frame, not once, so any
			// button deactivated elsewhere is enabled again on the next frame.
			GameObject[] tButtons = GameObject.FindGameObjectsWithTag("Button");
			foreach(GameObject tButton in tButtons)
			{
				tButton.SendMessage("ActivateButton", SendMessageOptions.DontRequireReceiver);
			}

			// if back button in android or ESC is pressed
			if(Input.GetKeyDown(KeyCode.Escape))
				GameObject.Find ("Button_Back").SendMessage("ButtonAction", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Called when the popup closes: shows the back button again; from then on Update re-enables the
	/// buttons and handles Escape.
	/// </summary>
	public void PopUpDeactivated()
	{
		m_bPopUpIsActive = false;
		m_tBackButton.SetActive(true);
	}
	
	void SetColor()
	{
		// If s_eSetGameMode matches none of the cases, szColor keeps this value and the mode label
		// keeps its scene text.
		string szColor = "e84c3d"; // default : Arcade
		
		// Each mode gets a label and a hex colour string. Each hard mode reuses its normal mode's
		// colour and adds " +" to the label.
		switch(GameManager.s_eSetGameMode)
		{
		case GameManager.EGameMode.EGameMode_Arcade:
			m_tGameModeName.GetComponent<GUIText>().text = "ARCADE";
			szColor = "e84c3d";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Arcade;
			break;
			
		case GameManager.EGameMode.EGameMode_InExtremis:
			m_tGameModeName.GetComponent<GUIText>().text = "IN EXTREMIS";
			szColor = "8f44ad";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremis;
			break;

		case GameManager.EGameMode.EGameMode_Relax:
			m_tGameModeName.GetComponent<GUIText>().text = "RELAX";
			szColor = "2c97dd";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Relax;
			break;

		case GameManager.EGameMode.EGameMode_TimeAttack:
			m_tGameModeName.GetComponent<GUIText>().text = "TIME ATTACK";
			szColor = "1bbc9b";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttack;
			break;

		case GameManager.EGameMode.EGameMode_GravityInvert:
			m_tGameModeName.GetComponent<GUIText>().text = "GRAVITY";
			szColor = "34495e";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_GravityInvert;
			break;

			// Hard modes
		case GameManager.EGameMode.EGameMode_ArcadeHard:
			m_tGameModeName.GetComponent<GUIText>().text = "ARCADE +";
			szColor = "e84c3d";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_ArcadeHard;
			break;
			
		case GameManager.EGameMode.EGameMode_InExtremisHard:
			m_tGameModeName.GetComponent<GUIText>().text = "IN EXTREMIS +";
			szColor = "8f44ad";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremisHard;
			break;
			
		case GameManager.EGameMode.EGameMode_RelaxHard:
			m_tGameModeName.GetComponent<GUIText>().text = "RELAX +";
			szColor = "2c97dd";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_RelaxHard;
			break;
			
		case GameManager.EGameMode.EGameMode_TimeAttackHard:
			m_tGameModeName.GetComponent<GUIText>().text = "TIME ATTACK +";
			szColor = "1bbc9b";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttackHard;
			break;
			
		case GameManager.EGameMode.EGameMode_GravityInvertHard:
			m_tGameModeName.GetComponent<GUIText>().text = "GRAVITY +";
			szColor = "34495e";
			GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_GravityInvertHard;
			break;
		}
		
		// The hex string is sent as a message, so whatever component on the background manager
		// handles ChangeBackgroundColor applies it.
		m_tBkgManager.SendMessage ("ChangeBackgroundColor", szColor, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// True only while the high-score popup is showing. Start sets it, PopUpDeactivated clears it,
	/// and Update reads it.
	/// </summary>
	private bool m_bPopUpIsActive;
	private SoundManager m_tSoundManager;
	
	private GameObject m_tGameModeName;
	private GameObject m_tBkgManager;
	private GameObject m_tBackButton;
}
