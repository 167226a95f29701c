using UnityEngine;

/// <summary>
/// This class handles the unlocking of the hard modes and its popups.
/// </summary>
public class HardModeUnlockManager : MonoBehaviour
{
	// Arcade score to reach to unlock Arcade hard
	public static int s_iArcadeUnlockScore = 400;
	
	// Bools representing the availability of hard modes.
	public static bool s_bArcadeHardModeUnlocked;
	public static bool s_bInExtremisHardModeUnlocked;
	public static bool s_bRelaxHardModeUnlocked;
	public static bool s_bTimeHardModeUnlocked;
	public static bool s_bGravityHardModeUnlocked;
	
	// Scores required to unlock hard modes.
	public static int s_iInExtremisUnlockScore = 300;
	public static int s_iRelaxUnlockScore = 500;
	public static int s_iTimeUnlockScore = 250;
	public static int s_iGravityUnlockScore = 350;
	
	
	/// <summary>
	/// Loads the unlocks.
	/// </summary>
	public static void WakeUnlocks()
	{
		LoadUnlocks();
	}
	
	/// <summary>
	/// Loads the player Preferences about unlocked modes.
	/// </summary>
	private static void LoadUnlocks()
	{
		
		
		// Arcade
		if(PlayerPrefs.GetInt("ArcadeHardModeUnlocked") != 0)
		{
			s_bArcadeHardModeUnlocked = true;
		}
		
		
		// InExtremis
		if(PlayerPrefs.GetInt("InExtremisHardModeUnlocked") != 0)
		{
			s_bInExtremisHardModeUnlocked = true;
		}
		
		
		// Relax
		if(PlayerPrefs.GetInt("RelaxHardModeUnlocked") != 0)
		{
			s_bRelaxHardModeUnlocked = true;
		}
		
		
		// TimeAttack
		if(PlayerPrefs.GetInt("TimeHardModeUnlocked") != 0)
		{
			s_bTimeHardModeUnlocked = true;
		}
		
		
		// GravityInvert
		if(PlayerPrefs.GetInt("GravityHardModeUnlocked") != 0)
		{
			s_bGravityHardModeUnlocked = true;
		}
	}
	
	/// <summary>
	/// Tries to unlock a mode if the player just reached...
	/// ...a high enough score in a mode the give him the right to play the hard counterpart.
	/// </summary>
	/// <returns><c>false</c> if no unlock happened.</returns>
	public static bool UnlockHardMode()
	{
		// Only normal modes can unlock their hard variant; hard modes and other values fall
		// through and return false.
		switch(GameManager.s_eSetGameMode)
		{
		case (GameManager.EGameMode.EGameMode_Arcade):
			// Already unlocked modes return false at once, so the popup and save happen only the
			// first time.
			if(s_bArcadeHardModeUnlocked)
				{ return false; }
			// The threshold is inclusive: 400 points in Arcade is enough.
			if(GameManager.GetScore() >= s_iArcadeUnlockScore)
			{
				s_bArcadeHardModeUnlocked = true;
				// The key names must match those read in LoadUnlocks or the unlock is lost on the
				// next launch.
				PlayerPrefs.SetInt("ArcadeHardModeUnlocked", 1);
				UnlockPopup("Mode \"Arcade +\"\nunlocked!");
				return true;
			}
			break;
		case (GameManager.EGameMode.EGameMode_InExtremis):
			if(s_bInExtremisHardModeUnlocked)
				{ return false; }
			if(GameManager.GetScore() >= s_iInExtremisUnlockScore)
			{
				s_bInExtremisHardModeUnlocked = true;
				PlayerPrefs.SetInt("InExtremisHardModeUnlocked", 1);
				UnlockPopup("Mode \"In Extremis +\"\nunlocked!");
				return true;
			}
			break;
		case (GameManager.EGameMode.EGameMode_Relax):
			if(s_bRelaxHardModeUnlocked)
				{ return false; }
			if(GameManager.GetScore() >= s_iRelaxUnlockScore)
			{
				s_bRelaxHardModeUnlocked = true;
				PlayerPrefs.SetInt("RelaxHardModeUnlocked", 1);
				UnlockPopup("Mode \"Relax +\"\nunlocked!");
				return true;
			}
			break;
		case (GameManager.EGameMode.EGameMode_TimeAttack):
			if(s_bTimeHardModeUnlocked)
				{ return false; }
			if(GameManager.GetScore() >= s_iTimeUnlockScore)
			{
				s_bTimeHardModeUnlocked = true;
				PlayerPrefs.SetInt("TimeHardModeUnlocked", 1);
				UnlockPopup("Mode \"Time +\"\nunlocked!");
				return true;
			}
			break;
		case (GameManager.EGameMode.EGameMode_GravityInvert):
			if(s_bGravityHardModeUnlocked)
				{ return false; }
			if(GameManager.GetScore() >= s_iGravityUnlockScore)
			{
				s_bGravityHardModeUnlocked = true;
				PlayerPrefs.SetInt("GravityHardModeUnlocked", 1);
				UnlockPopup("Mode \"Gravity +\"\nunlocked!");
				return true;
			}
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Unlocks the hard mode popup. tui use to invite the player to dive deeper in the game
	/// </summary>
	/// <param name="sUnlockText">Custom Text.</param>
	private static void UnlockPopup(string sUnlockText)
	{
		// Find returns null if no object carries this name, and the SendMessage call then throws.
		GameObject tManager = GameObject.Find("CameraBackgroundManager");
		tManager.SendMessage("CreatePopUp", sUnlockText, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Locks the popup. Message that object is locked and the condition to obtain it
	/// </summary>
	public static void LockPopup()
	{
		string sLockText;
		// Only hard modes have a lock text; the score shown is the one needed in the matching
		// normal mode.
		switch(GameManager.s_eSetGameMode)
		{
		case (GameManager.EGameMode.EGameMode_ArcadeHard):
			sLockText = "Score " + s_iArcadeUnlockScore.ToString() + " points in\nArcade mode to unlock.";
			break;
		case (GameManager.EGameMode.EGameMode_InExtremisHard):
			sLockText = "Score " + s_iInExtremisUnlockScore.ToString() + " points in\nIn Extremis mode\n to unlock.";
			break;
		case (GameManager.EGameMode.EGameMode_TimeAttackHard):
			sLockText = "Score " + s_iTimeUnlockScore.ToString() + " points in\nTime mode to unlock.";
			break;
		case (GameManager.EGameMode.EGameMode_RelaxHard):
			sLockText = "Score " + s_iRelaxUnlockScore.ToString() + " points in\nRelax mode to unlock.";
			break;
		case (GameManager.EGameMode.EGameMode_GravityInvertHard):
			sLockText = "Score " + s_iGravityUnlockScore.ToString() + " points in\nGravity mode to unlock.";
			break;
		default:
			sLockText = "This mode has\nno lock message!";
			break;
		}
		
		GameObject tManager = GameObject.Find("CameraBackgroundManager");
		tManager.SendMessage("CreatePopUp", sLockText, SendMessageOptions.DontRequireReceiver);
	}
}
