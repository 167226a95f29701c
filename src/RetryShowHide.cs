/*
 * Decides in Awake whether this object is shown, based on the selected game mode. The five normal
 * modes always activate it. Each hard mode activates it only when its own HardModeUnlockManager
 * flag is set, and deactivates it otherwise.
 */
using UnityEngine;

public class RetryShowHide : MonoBehaviour 
{
	void Awake()
	{
		// A mode that matches none of the ten cases leaves the object's active state as it was
		// placed in the scene.
		switch(GameManager.s_eSetGameMode)
		{
		case GameManager.EGameMode.EGameMode_Arcade:
			gameObject.SetActive(true);
			break;

		case GameManager.EGameMode.EGameMode_InExtremis:
			gameObject.SetActive(true);
			break;

		case GameManager.EGameMode.EGameMode_Relax:
			gameObject.SetActive(true);
			break;

		case GameManager.EGameMode.EGameMode_TimeAttack:
			gameObject.SetActive(true);
			break;

		case GameManager.EGameMode.EGameMode_GravityInvert:
			gameObject.SetActive(true);
			break;

		case GameManager.EGameMode.EGameMode_ArcadeHard:
			if(HardModeUnlockManager.s_bArcadeHardModeUnlocked)
				gameObject.SetActive(true);
			else
				gameObject.SetActive(false);
			break;

		case GameManager.EGameMode.EGameMode_InExtremisHard:
			if(HardModeUnlockManager.s_bInExtremisHardModeUnlocked)
				gameObject.SetActive(true);
			else
				gameObject.SetActive(false);
			break;
			
		case GameManager.EGameMode.EGameMode_RelaxHard:
			if(HardModeUnlockManager.s_bRelaxHardModeUnlocked)
				gameObject.SetActive(true);
			else
				gameObject.SetActive(false);
			break;
			
		case GameManager.EGameMode.EGameMode_TimeAttackHard:
			if(HardModeUnlockManager.s_bTimeHardModeUnlocked)
				gameObject.SetActive(true);
			else
				gameObject.SetActive(false);
			break;
			
		case GameManager.EGameMode.EGameMode_GravityInvertHard:
			if(HardModeUnlockManager.s_bGravityHardModeUnlocked)
				gameObject.SetActive(true);
			else
				gameObject.SetActive(false);
			break;
		}
	}
}
