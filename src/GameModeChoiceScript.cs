/*
 * Runs a swipeable carousel of game modes and records the chosen mode, label, background colour,
 * start-button lock and hard-mode flag in GameManager. Indexes run from 0 to
 * 2*GameManager.s_iGameModeQty-1; the upper half holds the hard variants, which stay locked until
 * HardModeUnlockManager unlocks them. Start restores the index from s_iLastGameMode. Update moves
 * the panel with a drag, shifts the index by at most one on release, and otherwise eases the panel
 * to that index's slot. Tagged buttons are switched off during a drag and back on one frame after
 * it ends. The static index keeps the selection across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameModeChoiceScript : MonoBehaviour {

	/// <summary>
	/// A carousel position: index is the selected mode and x is the panel's horizontal offset in
	/// pixels, which is negative for indexes above zero.
	/// </summary>
	struct TPanel{
		public int index;
		public float x;
	}; // position in pixel in X axis
	
	// Parameters
	public float m_fTouchMargin; // positive percentage of screen width for the touch threshold
	/// <summary>
	/// Each idle frame this fraction of the remaining distance is covered. Start overwrites it to
	/// 0.1.
	/// </summary>
	public float m_fMoveDamping; // Should be between 0.0 and 1.0

	// Properties
	private GameObject m_tGameModeName;
	private GameObject m_tBkgManager;
	/// <summary>
	/// The parent of the mode buttons; its position follows m_tPanel.x so that all buttons slide
	/// together.
	/// </summary>
	private Transform m_tGameModeButtonParent;

	/// <summary>
	/// Where the current press started; the drag direction is measured from here, not from the
	/// previous frame.
	/// </summary>
	private Vector2 m_tInitialTouch;
	private Vector2 m_tPreviousMousePosition;
	
	/// <summary>
	/// Holds -1, 0 or +1 during a drag and is added to the panel index on release.
	/// </summary>
	private int m_iMoveIndex;
	private TPanel m_tPanel;

	/// <summary>
	/// The spacing between panels as a fraction of screen width. Start overwrites it to 0.67.
	/// </summary>
	public float m_fPanelWidth;
	private bool m_bIsMoving;
	/// <summary>
	/// Starts true so that the first frame after a drag only clears it; activation waits until the
	/// frame after that.
	/// </summary>
	private bool m_bHasJustStoppedMoving;

	/// <summary>
	/// Tutorial objects matched to panel indexes; only the entries next to the current index stay
	/// active.
	/// </summary>
	public GameObject[] m_pTutolist;
	public GameObject m_tButtonPlay;
	private ButtonAction_StartGame m_tStartAction;
	
	// tracking
	public static int s_iLastGameMode = 0;
	
	
	// Use this for initialization
	void Start () {

		//StopSelect
		m_tStartAction = m_tButtonPlay.GetComponent<ButtonAction_StartGame>();

		m_tGameModeName = GameObject.Find("GameModeChoice");
		m_tGameModeButtonParent = GameObject.Find("GameModeButtonParent").transform;
		m_tBkgManager = GameObject.Find("CameraBackgroundManager");

		m_fPanelWidth = 0.67f;
		m_fMoveDamping = 0.1f;
		m_bHasJustStoppedMoving = true;
		
		// m_tPanel.x is still 0 here, so the panel slides from the first slot to the restored
		// index over the next idle frames.
		m_tPanel.index = s_iLastGameMode; 
		HardModeUnlockManager.WakeUnlocks ();
		// Maps the saved index to its mode. Indexes 0 to 4 are the normal modes and 5 to 9 their
		// hard variants, in the same order. Any other value falls back to Arcade, but the panel
		// index keeps the raw value.
		switch(s_iLastGameMode)
		{
			case 0 :
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Arcade;
				break;
			case 1 :
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremis;
				break;
			case 2 :
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Relax;
				break;	
			case 3 :
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttack;
				break;
			case 4 :
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_GravityInvert;
				break;
			case 5:
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_ArcadeHard;
				break;
			case 6:
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremisHard;
				break;
			case 7:
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_RelaxHard;
				break;
			case 8:
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttackHard;
				break;
			case 9:
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_GravityInvertHard;
				break;
			default:
			{
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Arcade;
				break;
			}
		}

		
		//GameMode Name et Couleurs
		string colString = "e84c3d";
		// Sets the label and the background colour hex for the mode. Normal modes always unlock
		// the start button. A hard mode unlocks it only when its unlock flag is set.
		switch (GameManager.s_eSetGameMode){
			case GameManager.EGameMode.EGameMode_Arcade :
				m_tGameModeName.GetComponent<GUIText>().text = "ARCADE";
				colString = "e84c3d";
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Arcade;

				m_tStartAction.SetLock(false);
				break;
			case GameManager.EGameMode.EGameMode_InExtremis :
					m_tGameModeName.GetComponent<GUIText>().text = "IN EXTREMIS";
					colString = "8f44ad";
					GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremis;

					m_tStartAction.SetLock(false);
					break;
			case GameManager.EGameMode.EGameMode_Relax :
						m_tGameModeName.GetComponent<GUIText>().text = "RELAX";
						colString = "2c97dd";
						GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Relax;

						m_tStartAction.SetLock(false);
						break;
			case GameManager.EGameMode.EGameMode_TimeAttack :
							m_tGameModeName.GetComponent<GUIText>().text = "TIME ATTACK";
							colString = "1bbc9b";
							GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttack;

							m_tStartAction.SetLock(false);
							break;
			case GameManager.EGameMode.EGameMode_GravityInvert :
								m_tGameModeName.GetComponent<GUIText>().text = "GRAVITY";
								colString = "34495e";
								GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_GravityInvert;

								m_tStartAction.SetLock(false);
								break;
			
			case GameManager.EGameMode.EGameMode_ArcadeHard:
				m_tGameModeName.GetComponent<GUIText>().text = "ARCADE +";
				colString = "e84c3d";
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_ArcadeHard;

				if (HardModeUnlockManager.s_bArcadeHardModeUnlocked)
				{	
					m_tStartAction.SetLock(false);
				}
				else
				{
					m_tStartAction.SetLock(true);
				}
				break;
			
			case GameManager.EGameMode.EGameMode_InExtremisHard:
				m_tGameModeName.GetComponent<GUIText>().text = "IN EXTREMIS +";
				colString = "8f44ad";
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremisHard;

				if (HardModeUnlockManager.s_bInExtremisHardModeUnlocked)
				{	
					m_tStartAction.SetLock(false);
				}
				else
				{
					m_tStartAction.SetLock(true);
				}
				break;	

			
			case GameManager.EGameMode.EGameMode_RelaxHard:
				m_tGameModeName.GetComponent<GUIText>().text = "RELAX +";
				colString = "2c97dd";
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_RelaxHard;

				if (HardModeUnlockManager.s_bRelaxHardModeUnlocked)
				{	
					m_tStartAction.SetLock(false);
				}
				else
				{
					m_tStartAction.SetLock(true);
				}
				break;

			
			case GameManager.EGameMode.EGameMode_TimeAttackHard:
				m_tGameModeName.GetComponent<GUIText>().text = "TIME +";
				colString = "1bbc9b";
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttackHard;

				if (HardModeUnlockManager.s_bTimeHardModeUnlocked)
				{	
					m_tStartAction.SetLock(false);
				}
				else
				{
					m_tStartAction.SetLock(true);
				}
				break;
				
			case GameManager.EGameMode.EGameMode_GravityInvertHard:
				m_tGameModeName.GetComponent<GUIText>().text = "GRAVITY +";
				colString = "34495e";
				GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_GravityInvertHard;
				
				if (HardModeUnlockManager.s_bGravityHardModeUnlocked)
				{	
					m_tStartAction.SetLock(false);
				}
				else
				{
					m_tStartAction.SetLock(true);
				}
				break;

		}

		// DontRequireReceiver means nothing fails if the background manager has no
		// ChangeBackgroundColor method.
		m_tBkgManager.SendMessage("ChangeBackgroundColor", colString, SendMessageOptions.DontRequireReceiver);

		// Check wich mode, Normal or Hard, is activated
		if (s_iLastGameMode > GameManager.s_iGameModeQty-1)
		{
			GameManager.s_bHardMode = true;
		}
		else
		{
			GameManager.s_bHardMode = false;
		}

		ActivateTutoPanel();


	} // END START
	
	// Update is called once per frame
	void Update () {
		// Touche back du tel
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find("Button_Back").SendMessage("ButtonAction", SendMessageOptions.DontRequireReceiver);
		}

		// MAC ONLY
		if(Input.GetMouseButtonDown(0))
		{
			// A new press resets the move to 0, so a tap without dragging leaves the index
			// unchanged on release.
			m_tInitialTouch = Input.mousePosition;
			m_tPreviousMousePosition = m_tInitialTouch;
			m_iMoveIndex = 0;
		}
		else if(Input.GetMouseButton(0))
		{
			

			// The finger must travel more than the margin before a move counts. With a 1000 px
			// screen and a 0.1 margin, dragging left by more than 100 px selects the next panel
			// (+1), and dragging right by as much selects the previous one (-1). Dragging back
			// within the margin resets the move to 0, but m_bIsMoving stays true until release.
			if(m_tInitialTouch.x > Input.mousePosition.x + m_fTouchMargin * Screen.width)
			{	
				m_bIsMoving = true;
				m_iMoveIndex = 1;

			}
			else if(m_tInitialTouch.x < Input.mousePosition.x - m_fTouchMargin * Screen.width)
			{
				m_bIsMoving = true;
				m_iMoveIndex = -1;

			}
			else 
			{
				m_iMoveIndex = 0;	
			}
			
			// The panel follows the pointer's per-frame delta, so it tracks the finger whether or
			// not the margin has been passed.
			m_tPanel.x += (Input.mousePosition).x - m_tPreviousMousePosition.x; 

			m_tPreviousMousePosition = Input.mousePosition;

			
		}
		else if(Input.GetMouseButtonUp(0))
		{
			m_bIsMoving = false;

			// Clamped to the valid range. At index 0, a right swipe gives -1, which becomes 0. At
			// the last index, a left swipe stays on the last index.
			m_tPanel.index = m_tPanel.index + m_iMoveIndex;
			if(m_tPanel.index < 0)
			{
				m_tPanel.index = 0;	
			}
			if(m_tPanel.index >= GameManager.s_iGameModeQty * 2)
			{
				m_tPanel.index = GameManager.s_iGameModeQty*2-1;	
			}
			
			string colString = "e84c3d";
			// Same mapping as in Start, but indexes outside 0 to 9 match no case here, leaving the
			// previous label, mode and lock in place while the background resets to the default
			// colour.
			switch (m_tPanel.index){
				case 0 :
					m_tGameModeName.GetComponent<GUIText>().text = "ARCADE";
					colString = "e84c3d";
					GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Arcade;

					m_tStartAction.SetLock(false);
					break;
				case 1 :
						m_tGameModeName.GetComponent<GUIText>().text = "IN EXTREMIS";
						colString = "8f44ad";
						GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremis;

						m_tStartAction.SetLock(false);
						break;
				case 2 :
							m_tGameModeName.GetComponent<GUIText>().text = "RELAX";
							colString = "2c97dd";
							GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_Relax;

							m_tStartAction.SetLock(false);
							break;

				case 3 :
								m_tGameModeName.GetComponent<GUIText>().text = "TIME ATTACK";
								colString = "1bbc9b";
								GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttack;

								m_tStartAction.SetLock(false);
								break;
					
				case 4 :
									m_tGameModeName.GetComponent<GUIText>().text = "GRAVITY";
									colString = "34495e";
									GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_GravityInvert;

									m_tStartAction.SetLock(false);
									break;

				case 5:
						m_tGameModeName.GetComponent<GUIText>().text = "ARCADE +";
						colString = "e84c3d";
						GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_ArcadeHard;

						if (HardModeUnlockManager.s_bArcadeHardModeUnlocked)
						{	
							m_tStartAction.SetLock(false);
						}
						else
						{
							m_tStartAction.SetLock(true);
						}
					break;
				
				case 6:
						m_tGameModeName.GetComponent<GUIText>().text = "IN EXTREMIS +";
						colString = "8f44ad";
						GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremisHard;

						if (HardModeUnlockManager.s_bInExtremisHardModeUnlocked)
						{	
							m_tStartAction.SetLock(false);
						}
						else
						{
							m_tStartAction.SetLock(true);
						}
					break;	

				case 7:
						m_tGameModeName.GetComponent<GUIText>().text = "RELAX +";
						colString = "2c97dd";
						GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_RelaxHard;

						if (HardModeUnlockManager.s_bRelaxHardModeUnlocked)
						{	
							m_tStartAction.SetLock(false);
						}
						else
						{
							m_tStartAction.SetLock(true);
						}
					break;

				case 8:
						m_tGameModeName.GetComponent<GUIText>().text = "TIME +";
						colString = "1bbc9b";
						GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttackHard;

						if (HardModeUnlockManager.s_bTimeHardModeUnlocked)
						{	
							m_tStartAction.SetLock(false);
						}
						else
						{
							m_tStartAction.SetLock(true);
						}
					break;

				case 9:
						m_tGameModeName.GetComponent<GUIText>().text = "GRAVITY +";
						colString = "34495e";
						GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_GravityInvertHard;
						
						if (HardModeUnlockManager.s_bGravityHardModeUnlocked)
						{	
							m_tStartAction.SetLock(false);
						}
						else
						{
							m_tStartAction.SetLock(true);
						}
					break;
				
			}

			m_tBkgManager.SendMessage("ChangeBackgroundColor", colString, SendMessageOptions.DontRequireReceiver);

			// Check wich mode, Normal or Hard, is activated
			if (m_tPanel.index > GameManager.s_iGameModeQty-1)
			{
				GameManager.s_bHardMode = true;
			}
			else
			{
				GameManager.s_bHardMode = false;
			}

			ActivateTutoPanel();
			
		}
		else
		{
			// The slot for the current index. For example, index 2 on a 1000 px screen targets -2
			// * 670 = -1340 px.
			float fTargetX = -m_tPanel.index * (m_fPanelWidth*Screen.width);

			if(m_tPanel.x != fTargetX)
			{
				// With damping 0.1, a 1340 px gap shrinks to about 1206 px on the next frame.
				// Because the Lerp never lands exactly on the target, the snap below ends the
				// easing once the gap is under one pixel.
				m_tPanel.x = Mathf.Lerp(m_tPanel.x, fTargetX, m_fMoveDamping);
				
				if(Mathf.Abs(m_tPanel.x - fTargetX) < 1)
				{
					m_tPanel.x = fTargetX;
				}
			}
		}

		// Divides by the screen width to turn the pixel offset into a fraction of the screen for
		// the button parent's position.
		m_tGameModeButtonParent.position = new Vector3(m_tPanel.x / Screen.width, 0.0f);

		// Saved every frame, so leaving the scene at any point keeps the latest index for the next
		// Start.
		s_iLastGameMode = m_tPanel.index;

		// StartSelect
		
		if(m_bIsMoving)
		{
			m_bHasJustStoppedMoving = true;
			IList<GameObject> tButtons = GameObject.FindGameObjectsWithTag("Button");
			foreach(GameObject tButton in tButtons)
			{
				tButton.SendMessage("DeactivateButton", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if(!m_bHasJustStoppedMoving)
		{
			IList<GameObject> tButtons = GameObject.FindGameObjectsWithTag("Button");
			foreach(GameObject tButton in tButtons)
			{
				tButton.SendMessage("ActivateButton", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			m_bHasJustStoppedMoving = false;
		}

	} // END UPDATE
	
	/// <summary>
	/// Activates the tutorial entries at index-1, index and index+1, and deactivates the rest. For
	/// index 3, entries 2, 3 and 4 are on. At index 0, only entries 0 and 1 match.
	/// </summary>
	void ActivateTutoPanel()
	{
		for (int i=0;i<m_pTutolist.Length; i++)
		{
			if (i==m_tPanel.index-1 || i==m_tPanel.index|| i==m_tPanel.index+1 )
			{
				m_pTutolist[i].SetActive(true);
			}
			else
			{
				m_pTutolist[i].SetActive(false);
			}
		}
	}


} // END CLASS
