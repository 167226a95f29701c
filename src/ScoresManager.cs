using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// This class is a singleton handling the scores saving and retrieving (each game mode has its own score file).
/// </summary>
public class ScoresManager
{
	private static readonly ScoresManager s_tInstance = new ScoresManager();
	
	private static TScoreStruct[] s_tScoreTable;
	
	/// <summary>
	/// <constructor>Initialize the score manager.</constructor>
	/// </summary>
	private ScoresManager()
	{
		// Table size is fixed at five; every loop in this class assumes exactly five entries.
		s_tScoreTable = new TScoreStruct[5];
		LoadScores();
		ReorderScores();
	}
	
	/// <summary>
	/// Get the single instance of this singleton.
	/// </summary>
	/// <value>The get instance.</value>
	public static ScoresManager GetInstance
	{
	    get
		{
			return s_tInstance;
	    }
	}
	
	/// <summary>
	/// This method expression is required to construct the object.
	/// </summary>
	public static void Wake()
	{
		// Required method
	}
	
	/// <summary>
	/// LoadS the scores found in a text file (one for each game mode, and for hard modes.
	/// </summary>
	public static void LoadScores()
	{
		// Entries are reset first so a mode with no saved data starts from default entries rather
		// than another mode's scores.
		for(int iCounter = 0 ; iCounter < 5 ; ++ iCounter)
		{
			TScoreStruct tNewScore = new TScoreStruct();
			s_tScoreTable[iCounter] = tNewScore;
		}
		
		string sFinalDatapath;
		// Every mode, including each hard mode, has its own file; an unknown mode logs and leaves
		// the defaults.
		switch(GameManager.s_eSetGameMode)
		{
		case (GameManager.EGameMode.EGameMode_Arcade):
			sFinalDatapath = Application.persistentDataPath + "/Scores_Arcade";
			break;
		case (GameManager.EGameMode.EGameMode_InExtremis):
			sFinalDatapath = Application.persistentDataPath + "/Scores_InExtremis";
			break;
		case (GameManager.EGameMode.EGameMode_Relax):
			sFinalDatapath = Application.persistentDataPath + "/Scores_Relax";
			break;
		case (GameManager.EGameMode.EGameMode_TimeAttack):
			sFinalDatapath = Application.persistentDataPath + "/Scores_TimeAttack";
			break;
		case (GameManager.EGameMode.EGameMode_GravityInvert):
			sFinalDatapath = Application.persistentDataPath + "/Scores_GravityInvert";
			break;
		case (GameManager.EGameMode.EGameMode_ArcadeHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_Arcade+";
			break;
		case (GameManager.EGameMode.EGameMode_InExtremisHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_InExtremis+";
			break;
		case (GameManager.EGameMode.EGameMode_RelaxHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_Relax+";
			break;
		case (GameManager.EGameMode.EGameMode_TimeAttackHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_TimeAttack+";
			break;
		case (GameManager.EGameMode.EGameMode_GravityInvertHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_GravityInvert+";
			break;
		default:
			Debug.Log("error : default gamemode score");
			return;
		}
		
		// A missing file is created from the default table, so later reads find five lines.
		if(!File.Exists(sFinalDatapath))
		{
			WriteScores();
		}
		else
		{
			string[] pLines = File.ReadAllLines(sFinalDatapath, Encoding.UTF8);
			for(int iCurrentLine = 0 ; iCurrentLine < 5 ; ++ iCurrentLine)
			{
				// Files with fewer than five lines are padded with placeholder names and zero
				// scores.
				if(iCurrentLine < pLines.Length)
				{
					string sCurrentLine = pLines[iCurrentLine];
					// The score follows the last ';', so a name may hold ';' too.
					int iSeparator = sCurrentLine.LastIndexOf(';');
					s_tScoreTable[iCurrentLine].m_sName = sCurrentLine.Substring(0, iSeparator);
					// Each line must be "name;score"; a line without ';' or a non-numeric score
					// throws here.
					s_tScoreTable[iCurrentLine].m_iScore = int.Parse(sCurrentLine.Substring(iSeparator + 1));
				}
				else
				{
					s_tScoreTable[iCurrentLine].m_sName = "________";
					s_tScoreTable[iCurrentLine].m_iScore = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Writes the scores in the file.
	/// </summary>
	private static void WriteScores()
	{
		string sFinalDatapath;
		switch(GameManager.s_eSetGameMode)
		{
		case (GameManager.EGameMode.EGameMode_Arcade):
			sFinalDatapath = Application.persistentDataPath + "/Scores_Arcade";
			break;
		case (GameManager.EGameMode.EGameMode_InExtremis):
			sFinalDatapath = Application.persistentDataPath + "/Scores_InExtremis";
			break;
		case (GameManager.EGameMode.EGameMode_Relax):
			sFinalDatapath = Application.persistentDataPath + "/Scores_Relax";
			break;
		case (GameManager.EGameMode.EGameMode_TimeAttack):
			sFinalDatapath = Application.persistentDataPath + "/Scores_TimeAttack";
			break;
		case (GameManager.EGameMode.EGameMode_GravityInvert):
			sFinalDatapath = Application.persistentDataPath + "/Scores_GravityInvert";
			break;
		case (GameManager.EGameMode.EGameMode_ArcadeHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_Arcade+";
			break;
		case (GameManager.EGameMode.EGameMode_InExtremisHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_InExtremis+";
			break;
		case (GameManager.EGameMode.EGameMode_RelaxHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_Relax+";
			break;
		case (GameManager.EGameMode.EGameMode_TimeAttackHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_TimeAttack+";
			break;
		case (GameManager.EGameMode.EGameMode_GravityInvertHard):
			sFinalDatapath = Application.persistentDataPath + "/Scores_GravityInvert+";
			break;
		default:
			Debug.Log("error : default gamemode score");
			return;
		}
		
		// The file is emptied first, then the five lines are appended in table order, best first.
		File.WriteAllText(sFinalDatapath, null, Encoding.UTF8);
		for(int iCurrentIndex = 0 ; iCurrentIndex < 5 ; ++ iCurrentIndex)
		{
			string sCurrentLine = s_tScoreTable[iCurrentIndex].m_sName + ";" + s_tScoreTable[iCurrentIndex].m_iScore.ToString() + "\n";
			File.AppendAllText(sFinalDatapath, sCurrentLine);
		}
	}
	
	/// <summary>
	/// Reorders the scores in the array. Always order the scores after loading or modifying them, or things might get unsync!
	/// </summary>
	private static void ReorderScores()
	{
		TScoreStruct[] pOrderedArray = new TScoreStruct[5];
		IList<TScoreStruct> tRemainingScores = new List<TScoreStruct>();
		for(int iCounter = 0 ; iCounter < 5 ; ++ iCounter)
		{
			tRemainingScores.Add(s_tScoreTable[iCounter]);
		}
		
		// Selection sort: each pass takes the largest remaining entry and removes it, so five
		// passes fill the ordered array.
		for(int iCounter = 0 ; iCounter < 5 ; ++ iCounter)
		{
			int iMaxIndex = 0;
			int iCurrentTestIndex = 0;
			TScoreStruct tMaxScore = new TScoreStruct();
			
			foreach(TScoreStruct tCurrentScorestruct in tRemainingScores)
			{
				// Uses the struct's > operator; an entry that never beats a default struct leaves
				// index 0, taking the first remaining item.
				if(tCurrentScorestruct > tMaxScore)
				{
					tMaxScore = tCurrentScorestruct;
					iMaxIndex = iCurrentTestIndex;
					
				}
				++ iCurrentTestIndex;
			}
			
			pOrderedArray[iCounter] = tRemainingScores[iMaxIndex];
			tRemainingScores.RemoveAt(iMaxIndex);
		}
		
		for(int iCounter = 0 ; iCounter < 5 ; ++ iCounter)
		{
			s_tScoreTable[iCounter] = pOrderedArray[iCounter];
		}
	}
	
	/// <summary>
	/// Determines the provided score is a high score (this calls loadScore internally to check).
	/// </summary>
	/// <returns><c>true</c> if the specified score to test is a high score; otherwise, <c>false</c>.</returns>
	/// <param name="iScoreToTest">Score to test.</param>
	public static bool IsHighScore(int iScoreToTest)
	{
		// Reloads from disk so the check uses the current mode's file, not a table left from
		// another mode.
		LoadScores();
		// Strictly greater: a score equal to fifth place does not qualify.
		if(iScoreToTest > s_tScoreTable[4].m_iScore)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Inserts the new score in the array. The the name provided in entry screen.
	/// </summary>
	/// <param name="sName">Player's name.</param>
	/// <param name="iScore">Player's score.</param>
	public static void InsertScore(string sName, int iScore)
	{
		// The new entry replaces the lowest slot, then the table is reordered before saving, so
		// callers should pass only scores that passed IsHighScore.
		s_tScoreTable[4].m_iScore = iScore;
		s_tScoreTable[4].m_sName = sName;
		ReorderScores();
		WriteScores();
	}
	
	public static string GetScoreString(int iIndex)
	{
		return s_tScoreTable[iIndex].ToString(iIndex);
	}
	
	/// <summary>
	/// Gets the name of the score at the specified index in the array.
	/// </summary>
	/// <returns>The score name.</returns>
	/// <param name="iIndex">Score'sPlayer index in the array.</param>
	public static string GetScoreName(int iIndex)
	{
		return s_tScoreTable[iIndex].m_sName;
	}
	
	/// <summary>
	/// Gets the points of the score at the specified index in the array.
	/// </summary>
	/// <returns>The score point.</returns>
	/// <param name="iIndex">Score's Player index in the array.</param>
	public static string GetScorePoints(int iIndex)
	{
		return s_tScoreTable[iIndex].m_iScore.ToString();
	}
}
