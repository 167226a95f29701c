using UnityEngine;

/// <summary>
/// This class represent the TimeAttack mode. Inherits from GameMode and implement special condition for Game over
/// (the time left runs out).
/// This class also implement the "Time" mecanism, which allow player to select notes before a delegraded gameover.
/// </summary>
public class GameModeTimeAttack : GameMode
{
	/////////////////////
	// Methods
	/////////////////////

	/// Constructor
	public GameModeTimeAttack() {}

	/// Initialize the GameMode.
	protected override void Initialize()
	{
		//initialize the time of the player and its UI
		m_fTimeLeft = 20f;
		// The particle manager and background manager must sit on the same GameObject as this
		// mode, or GetComponent returns null here.
		m_tParticleManager = this.gameObject.GetComponent<ParticleManager>();
		m_tParticleManager.m_bSpawnTimeBonus = true;
		m_tGameBkgManager = this.gameObject.GetComponent<GameBackgroundManager>();
		m_iCurrentCollumn = 0;

		s_fFallingSpeed = 0.2f;
		m_iSpawnedCrittersQty = 0;
		m_tTimeText = GameObject.Find("TimeText");
		
		//clear the array of gameobject
		for (int i = 0; i <= 9; i++)
		{
			
			for (int j = 0; j <= 7; j++)
			{
				// Row-major index into the 10x8 grid: row i, column j maps to i*8+j, so row 9
				// column 7 gives 79, the last of 80 cells.
				int iIndex = i * DataManager.MAX_H_UNITS + j;
				m_pCrittersArray[iIndex] = 0;			
			}
		}
	}
	
	/// Update method for TimeAttack mode. check the amount of time the player as.
	protected override void CheckSpecialConditions()
	{
		//Special condition for game mode that diminush the time left for the player. Get Game Over when time pass 0.
		m_fTimeLeft -= Time.deltaTime;
		// The clamp to zero keeps the displayed value from going negative; game over is flagged
		// and broadcast each frame while time stays at zero.
		if(m_fTimeLeft <= 0f)
		{
			m_fTimeLeft = 0f;
			m_bGameOver = true;
			SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
		}
		// The cast truncates toward zero, so 4.9 seconds left shows as "Time : 4".
		m_tTimeText.GetComponent<GUIText>().text = "Time : " + (int)m_fTimeLeft;
	}
}
