using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the player does, in a data folder of its own with a fixed random seed, and
/// gives input through the player's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected const string SWIPE_LEFT = "drag 400 450 100 450";
	protected const string SWIPE_RIGHT = "drag 100 450 400 450";
	protected readonly string m_sDataPath = Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Launch();
	}

	/// <summary>What a new process starts from: the statics, then the player's start-up.</summary>
	protected void Launch(int iSeed = 3)
	{
		GameModeChoiceScript.s_iLastGameMode = 0;
		PopUpNoChoice.s_bPopUpIsActive = false;
		HardModeUnlockManager.s_bArcadeHardModeUnlocked = HardModeUnlockManager.s_bInExtremisHardModeUnlocked = false;
		HardModeUnlockManager.s_bRelaxHardModeUnlocked = HardModeUnlockManager.s_bTimeHardModeUnlocked = false;
		HardModeUnlockManager.s_bGravityHardModeUnlocked = false;
		UnityEngine.Random.InitState(iSeed);
		Program.Boot(m_sDataPath);
	}

	public void Dispose()
	{
		Directory.Delete(m_sDataPath, true);
	}

	protected static void Run(params string[] pCommands)
	{
		foreach (string sCommand in pCommands)
			Assert.True(Program.Run(sCommand), sCommand);
	}

	protected static string Level { get { return EngineHost.LoadedLevelName; } }

	protected static GameObject Find(string sName)
	{
		return GameObject.Find(sName);
	}

	protected static string Text(string sName)
	{
		return Find(sName).GetComponent<GUIText>().text;
	}

	protected static void Tap(float fX, float fY)
	{
		Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", fX, fY));
	}

	protected static void Tap(string sName)
	{
		Rect tRect = Find(sName).GetComponent<GUITexture>().GetScreenRect();
		Tap(tRect.x + tRect.width / 2.0f, tRect.y + tRect.height / 2.0f);
	}

	/// <summary>From the splash to the mode choice, then iPanels swipes to the left.</summary>
	protected static void ToModeChoice(int iPanels = 0)
	{
		Run("wait 2");
		Tap("Button_Play");
		Run("wait 0.1");
		for (int i = 0; i < iPanels; ++i)
			Run(SWIPE_LEFT, "wait 0.1");
	}

	/// <summary>Plays the mode of the panel once its countdown is over.</summary>
	protected static void StartGame(int iPanel)
	{
		ToModeChoice(iPanel);
		Tap("Button_Play");
		Run("wait 3.1");
		Assert.Equal("InGame", Level);
	}

	protected static GameMode Mode { get { return Find("GameManager").GetComponent<GameMode>(); } }

	protected static TFallingCritterData Piece { get { return Mode.m_tFallingCritters[0]; } }

	protected static float PieceY { get { return Piece.m_tCritterGameObject.transform.position.y * Screen.height; } }

	/// <summary>Runs frames until pDone holds, at most fSeconds of game time.</summary>
	protected static void WaitUntil(Func<bool> pDone, float fSeconds = 20.0f)
	{
		for (int i = 0; i < fSeconds * 30.0f && !pDone(); ++i)
			Run("wait 0.03");
		Assert.True(pDone());
	}

	/// <summary>Waits for the piece to be in the playing area, where a tap counts; false once the game is over.</summary>
	protected static bool WaitForPiece(float fMinY = 10.0f, float fMaxY = 690.0f)
	{
		for (int i = 0; i < 600 && Level == "InGame"; ++i)
		{
			if (Mode.m_tFallingCritters.Count > 0 && PieceY > fMinY && PieceY < fMaxY)
				return true;
			Run("wait 0.03");
		}
		Assert.NotEqual("InGame", Level);
		return false;
	}

	/// <summary>Taps the piece, or lets a bomb through, which also counts as a perfect.</summary>
	protected static void Perfect()
	{
		if (!WaitForPiece())
			return;
		TFallingCritterData tPiece = Piece;
		if (tPiece.m_bIsFailBomb)
		{
			WaitUntil(() => Level != "InGame" || !Mode.m_tFallingCritters.Contains(tPiece));
		}
		else
			Tap(tPiece.m_tCritterGameObject.transform.position.x * Screen.width, PieceY);
	}

	/// <summary>A tap two columns away from the piece.</summary>
	protected static void TapBeside()
	{
		if (WaitForPiece())
			Tap(((Piece.m_iFallCollumn + 2) % 4 + 0.5f) * 120.0f, 300.0f);
	}

	protected static int Filled(int iValue)
	{
		return Array.FindAll(Mode.m_pCrittersArray, iCell => iCell == iValue).Length;
	}
}
