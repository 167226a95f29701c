/*
 * Plays the game end to end through the player's text commands. Each test inherits a fresh boot
 * from GameTest, with an empty data folder and random seed 3. Taps, drags, waits and keys go in as
 * commands. Results are read back by object name, from the loaded level's name, from the game's
 * statics and from files in the data folder. Some tests set state before play by writing a score
 * file or a PlayerPrefs key, and one reboots midway with Launch to check what persists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, played through the player's screens and commands.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void SplashOpensTheMenuAfterTwoSecondsAndTheSoundsStay()
	{
		// The splash must still be up at 1.9 seconds of game time and gone by 2.0, so the switch
		// falls between those two frames.
		Run("wait 1.9");
		Assert.Equal("SplashScreen", Level);
		Run("wait 0.1");
		Assert.Equal("MainMenu", Level);
		GameObject tAudio = Find("AudioSources");
		Tap("Button_Options");
		Tap("Button_Back");
		// Options and Back are two level loads, so the sound object must be the same instance
		// after both: it is kept across loads, not rebuilt.
		Assert.Same(tAudio, Find("AudioSources"));
		Assert.NotNull(Find("SoundSource3"));
	}

	[Fact]
	public void MainMenuLeadsToEachScreenAndEscapeQuits()
	{
		Run("wait 2");
		Tap("Button_Options");
		Assert.Equal("Options", Level);
		Tap("Button_Back");
		Tap("Button_Credits");
		Assert.Equal("Credits", Level);
		Tap("Button_Back");
		Tap("Button_Play");
		Assert.Equal("GameModeChoice", Level);
		Tap("Button_Back");
		Run("key Escape");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void ModeChoiceSwipesPanelsWithTheirTitleColourAndTutorials()
	{
		ToModeChoice();
		Assert.Equal("ARCADE", Text("GameModeChoice"));
		Run(SWIPE_LEFT, "wait 2");
		Assert.Equal("IN EXTREMIS", Text("GameModeChoice"));
		// The two-second wait lets the background fade reach the panel's colour, which Program.Hex
		// gives as #RRGGBB.
		Assert.Equal("#8F44AD", Program.Hex(Camera.main.backgroundColor));
		Rect tPanel = Find("TutoPanel1").GetComponent<GUITexture>().GetScreenRect();
		// With 0 decimal places, the panel centre must round to x 240.
		Assert.Equal(240.0f, tPanel.x + tPanel.width / 2.0f, 0);
		Assert.NotNull(Find("TutoPanel2"));
		Assert.Null(Find("TutoPanel3"));
		Assert.NotEqual("Tuto1A", Find("TutoPanel1").GetComponent<GUITexture>().texture.name);

		// A swipe that ends on Play moves the carousel and starts nothing.
		Run("drag 400 120 240 120", "wait 0.1");
		// One swipe on from IN EXTREMIS gives RELAX, so the drag moved the carousel by exactly one
		// panel.
		Assert.Equal("GameModeChoice", Level);
		Assert.Equal("RELAX", Text("GameModeChoice"));

		// Back and then Play reopen on RELAX, so the last panel outlives the level loads; Launch
		// resets it to 0 before each test.
		Tap("Button_Back");
		Tap("Button_Play");
		Run("wait 0.1");
		Assert.Equal("RELAX", Text("GameModeChoice"));
		Run("key Escape");
		Assert.Equal("MainMenu", Level);
	}

	[Fact]
	public void PlayOnALockedHardModeShowsTheLockPopup()
	{
		// Five swipes reach ARCADE +. Launch clears every unlock flag, so the mode is locked and
		// Play only raises the popup.
		ToModeChoice(5);
		Assert.Equal("ARCADE +", Text("GameModeChoice"));
		Tap("Button_Play");
		Assert.Equal("GameModeChoice", Level);
		Assert.Equal("Score 400 points in\nArcade mode to unlock.", Text("PopUpNoChoiceText"));
		Tap("PopUpNoChoiceValidate");
		Assert.Null(Find("PopUpNoChoice"));

		// One swipe right returns to panel 4, an unlocked mode, so Play loads InGame at once.
		Run(SWIPE_RIGHT, "wait 0.1");
		Tap("Button_Play");
		Assert.Equal("InGame", Level);
	}

	[Fact]
	public void ArcadeCountsDownScoresBuildsThePileAndEndsWhenItIsFull()
	{
		ToModeChoice();
		Tap("Button_Play");
		// Clips played in the menus are cleared so that only the countdown is counted: at 0.5 s it
		// shows 3, and by 3.1 s four TimeTick clips have played and the text is gone.
		EngineHost.PlayedClips.Clear();
		Run("wait 0.5");
		Assert.Equal("3", Text("CountDownText"));
		Run("wait 2.6");
		Assert.Equal(4, EngineHost.PlayedClips.FindAll(sClip => sClip == "TimeTick").Count);
		Assert.Null(Find("CountDownText"));

		int iCollumn = Piece.m_iFallCollumn;
		Perfect();
		Assert.Equal("Score : 2", Text("ScoreText"));
		// A perfect scores 2 and puts value 1 in cell 2 × column, e.g. cell 6 for column 3.
		Assert.Equal(1, Mode.m_pCrittersArray[2 * iCollumn]);

		iCollumn = Piece.m_iFallCollumn;
		int iBad = Filled(3);
		TapBeside();
		// A miss adds four cells of value 3, resets the combo to 0 and leaves the score as it was.
		Assert.Equal(iBad + 4, Filled(3));
		Assert.Equal(0, Find("GameManager").GetComponent<GameManager>().GetCurrentCombo());
		Assert.Equal("Score : 2", Text("ScoreText"));

		// Each miss adds four bad cells until the pile is full; the 30 bounds the loop, and the
		// assert below fails if the game outlasts it.
		for (int i = 0; i < 30 && Level == "InGame"; ++i)
			TapBeside();
		Run("wait 0.1");
		Assert.Equal("GameOver", Level);
	}

	[Fact]
	public void InExtremisJudgesTapsInTheBottomBand()
	{
		StartGame(1);
		// PieceY is y × Screen.height in pixels. A tap at y 60 lands in the bottom band only while
		// the piece is between 50 and 70.
		WaitForPiece(50.0f, 70.0f);
		Tap((Piece.m_iFallCollumn + 0.5f) * 120.0f, 60.0f);
		Assert.Equal(1, Filled(1));
		Assert.Equal("Score : 2", Text("ScoreText"));
		// The pile stands two rows higher.
		Assert.Equal(150.0f, Mode.m_tBkgCritterData[0].m_tCritterGameObject.transform.position.y * Screen.height, 1);

		// With the pile two rows higher, a second tap in the band raises the score from 2 to 3.
		WaitForPiece(130.0f, 170.0f);
		Tap((Piece.m_iFallCollumn + 0.5f) * 120.0f, 60.0f);
		Assert.Equal(2, Filled(1));
		Assert.Equal("Score : 3", Text("ScoreText"));

		// The piece is at 250 to 400 but the tap stays at y 60, away from it, so it counts as a
		// miss.
		WaitForPiece(250.0f, 400.0f);
		Tap((Piece.m_iFallCollumn + 0.5f) * 120.0f, 60.0f);
		Assert.Equal(4, Filled(3));
	}

	[Fact]
	public void RelaxIsSlowerAndATapOnNothingEndsTheGame()
	{
		StartGame(2);
		int iSpawned = Mode.m_iSpawnedCrittersQty;
		// The expected speed repeats the curve. With 0 spawned it is 1.5 + 0 + 0 = 1.5, and Relax
		// takes 0.8 of it, 1.2. With 6 spawned it is 1.5 + 0.15 + sin(1) × 0.6 ≈ 2.155, giving
		// about 1.724.
		float fCurve = 1.5f + iSpawned / 40.0f + Mathf.Sin(iSpawned / 6.0f) * 0.6f;
		Assert.Equal(fCurve * 0.8f, GameManager.GetFallingSpeed(), 4);
		TapBeside();
		Run("wait 0.1");
		Assert.Equal("GameOver", Level);
	}

	[Fact]
	public void TimeAttackCountsDownTwentySecondsToGameOver()
	{
		StartGame(3);
		Run("wait 1");
		// One second after the countdown the timer reads 18; 19 more seconds reach game over.
		Assert.Equal("Time : 18", Text("TimeText"));
		Run("wait 19");
		Assert.Equal("GameOver", Level);
	}

	[Fact]
	public void GravityPiecesRiseAndOnePastTheTopIsAMiss()
	{
		StartGame(4);
		float fStartY = PieceY;
		Run("wait 1");
		Assert.True(PieceY > fStartY + 100.0f);
		TFallingCritterData tPiece = Piece;
		Assert.False(tPiece.m_bIsFailBomb);
		EngineHost.PlayedClips.Clear();
		// The piece is left untapped until it leaves the list. Then a Fail clip plays, the next
		// piece starts below 100 pixels and four bad cells are added.
		WaitUntil(() => !Mode.m_tFallingCritters.Contains(tPiece));
		Assert.Contains(EngineHost.PlayedClips, sClip => sClip.StartsWith("Fail"));
		Assert.True(PieceY < 100.0f);
		Assert.Equal(4, Filled(3));
	}

	[Fact]
	public void HardModePlaysItsModeAtDoubleSpeed()
	{
		// The saved key alone unlocks ARCADE +, since StartGame(5) must reach InGame.
		PlayerPrefs.SetInt("ArcadeHardModeUnlocked", 1);
		StartGame(5);
		Assert.IsType<GameModeArcade>(Mode);
		int iSpawned = Mode.m_iSpawnedCrittersQty;
		// Hard mode doubles the curve: with 0 spawned, 2 × 1.5 = 3.0.
		Assert.Equal(2.0f * (1.5f + iSpawned / 40.0f + Mathf.Sin(iSpawned / 6.0f) * 0.6f), GameManager.GetFallingSpeed(), 4);
	}

	[Fact]
	public void PauseFreezesResumeCountsDownRestartAndQuit()
	{
		ToModeChoice();
		Tap("Button_Play");
		Tap("Button_Pause");
		// A pause tap during the countdown opens no popup.
		Assert.Null(Find("PopUpPause"));
		Run("wait 3.1");

		GUITexture tPauseButton = Find("Button_Pause").GetComponent<GUITexture>();
		Color tNormal = tPauseButton.color;
		Tap("Button_Pause");
		Assert.NotNull(Find("PopUpPause"));
		Assert.NotEqual(tNormal, tPauseButton.color);
		float fY = PieceY;
		Run("wait 1");
		Assert.Equal(fY, PieceY);

		Tap("Button_Resume");
		Assert.Null(Find("PopUpPause"));
		// Resume starts a countdown first: the piece still holds after 2 seconds, falls once 3.1
		// seconds have passed, and by then the button's colour is back.
		Run("wait 2");
		Assert.Equal(fY, PieceY);
		Run("wait 1.1");
		Assert.True(PieceY < fY);
		Assert.Equal(tNormal, tPauseButton.color);

		// Escape in game opens the pause popup, which holds Restart and Quit.
		Run("key Escape");
		Tap("Button_Restart");
		Assert.Equal("InGame", Level);
		Assert.False(GameManager.s_bIsPaused);
		Run("wait 3.1", "key Escape");
		Tap("Button_Quit");
		Assert.Equal("GameModeChoice", Level);
	}

	[Fact]
	public void GameOverShowsTheRunAndAnUnlockScoreUnlocksTheHardMode()
	{
		StartGame(4);
		// Perfects go on until the score reaches Gravity's unlock score, at most 300 of them; then
		// misses end the game.
		for (int i = 0; i < 300 && GameManager.GetScore() < HardModeUnlockManager.s_iGravityUnlockScore; ++i)
			Perfect();
		EngineHost.PlayedClips.Clear();
		for (int i = 0; i < 30 && Level == "InGame"; ++i)
			TapBeside();
		Run("wait 2");

		Assert.Equal(GameManager.GetScore().ToString(), Text("Score"));
		Assert.Equal("GRAVITY", Text("GameModeNameText"));
		Assert.Equal("#34495E", Program.Hex(Camera.main.backgroundColor));
		Assert.Contains("GameOver", EngineHost.PlayedClips);
		Assert.Equal("Mode \"Gravity +\"\nunlocked!", Text("PopUpNoChoiceText"));
		Assert.Equal(1, PlayerPrefs.GetInt("GravityHardModeUnlocked"));
		Assert.NotNull(Find("Button_Retry"));
	}

	[Fact]
	public void AScoreBelowTheTableLeavesRetryAndBackOn()
	{
		StartGame(2);
		TapBeside();
		Run("wait 0.1");
		// Losing on the first tap leaves a score of 0, which brings no name popup, so Retry works
		// at once.
		Assert.Null(Find("PopUpScore"));
		Tap("Button_Retry");
		Assert.Equal("InGame", Level);
		Run("wait 3.1");
		TapBeside();
		Run("wait 0.1", "key Escape");
		Assert.Equal("GameModeChoice", Level);
	}

	[Fact]
	public void AHighScoreIsNamedSavedAndTheNameRemembered()
	{
		StartGame(2);
		Perfect();
		TapBeside();
		Run("wait 0.1");
		// A score of 2 makes a high score. While its popup is up, Back is gone and Retry does not
		// leave the screen.
		Assert.Equal("2", Text("HighScoreText_number"));
		Assert.Null(Find("Button_Back"));
		Tap("Button_Retry");
		Assert.Equal("GameOver", Level);

		Tap("NameZone");
		Run("type AB;CDEFGHIJKLM");
		// Of the 14 characters typed, only the first 10 are kept, semicolon included; the file
		// line is name;score.
		Assert.Equal("AB;CDEFGHI", Text("NameText"));
		Tap("PopUpValide");
		Assert.Equal("Scores", Level);
		Assert.StartsWith("AB;CDEFGHI;2\n", File.ReadAllText(Path.Combine(m_sDataPath, "Scores_Relax")));

		Tap("Button_Back");
		Tap("Button_Play");
		Run("wait 3.1");
		Perfect();
		Perfect();
		TapBeside();
		Run("wait 0.1");
		Assert.Equal("AB;CDEFGHI", Text("NameText"));

		// Once the popup closes, the back button is back and Escape works.
		Find("GameOverScript").GetComponent<GameOverScript>().PopUpDeactivated();
		Run("key Escape");
		Assert.Equal("GameModeChoice", Level);
	}

	[Fact]
	public void ScoresShowTheModesFiveBestRowsFromItsFile()
	{
		// The file holds name;score rows. With 30 and 1 already there, the new 2 ranks second.
		// Validating without typing saves "Your Name", and the two empty rows show ________ and 0.
		File.WriteAllText(Path.Combine(m_sDataPath, "Scores_Relax"), "Ann;30\nBob;1\n");
		StartGame(2);
		Perfect();
		TapBeside();
		Run("wait 0.1");
		Tap("PopUpValide");
		Run("wait 2");

		Assert.Equal("Relax", Text("GameModeText"));
		Assert.Equal("#2C97DD", Program.Hex(Camera.main.backgroundColor));
		string[] pExpected = { "Ann", "30", "Your Name", "2", "Bob", "1", "________", "0", "________", "0" };
		for (int i = 0; i < 5; ++i)
		{
			// The rows are objects named "1." to "5.", with their name and points texts as
			// children.
			Transform tRow = Find((i + 1) + ".").transform;
			Assert.Equal(pExpected[2 * i], Text(tRow, "NameTemplate"));
			Assert.Equal(pExpected[2 * i + 1] + " PTS", Text(tRow, "PointsTemplate"));
		}
		Run("key Escape");
		Assert.Equal("GameModeChoice", Level);
	}

	/// <summary>
	/// Only the row's direct children are searched, by name; it returns null when none matches.
	/// </summary>
	private static string Text(Transform tRow, string sChild)
	{
		foreach (Transform tChild in tRow)
		{
			if (tChild.name == sChild)
				return tChild.GetComponent<GUIText>().text;
		}
		return null;
	}

	[Fact]
	public void CreditsShowTheLocalisedTextTrimmed()
	{
		Run("wait 2");
		Tap("Button_Credits");
		Run("wait 0.1");
		Assert.Equal("CREDITS\n\nGame design, code and art\n              The development team\n\nThanks for playing!\n\n", Text("CreditsGameObject"));
		Run("key Escape");
		Assert.Equal("MainMenu", Level);
	}

	[Fact]
	public void TheSoundToggleMutesEverySourceAndIsRememberedAtTheNextStart()
	{
		Run("wait 2");
		Tap("Button_Options");
		Tap("Button_Sound");
		for (int i = 0; i < 4; ++i)
			Assert.True(Find("SoundSource" + i).GetComponent<AudioSource>().mute);

		// Launch reboots in the same data folder, so the mute comes back from what was saved; a
		// second toggle unmutes.
		Launch();
		Run("wait 0.1");
		Assert.True(Find("SoundSource0").GetComponent<AudioSource>().mute);
		Run("wait 2");
		Tap("Button_Options");
		Tap("Button_Sound");
		Assert.False(Find("SoundSource3").GetComponent<AudioSource>().mute);
		Run("key Escape");
		Assert.Equal("MainMenu", Level);
	}

	[Fact]
	public void EveryScreenFadesTheBackgroundToItsColour()
	{
		Run("wait 3.5");
		// At 3.5 s the menu has been up for 1.5 s, long enough for its fade to finish.
		Assert.Equal("#2882B4", Program.Hex(Camera.main.backgroundColor));
		// Short codes are read from the right: the missing letters are zeros.
		Find("CameraBackgroundManager").SendMessage("ChangeBackgroundColor", "ff", SendMessageOptions.DontRequireReceiver);
		Run("wait 2");
		Assert.Equal("#0000FF", Program.Hex(Camera.main.backgroundColor));
	}

	[Fact]
	public void TheInnerTapZoneGlowsOnlyInInExtremis()
	{
		StartGame(0);
		Assert.Null(Find("TapZone_Inner"));
		Run("key Escape");
		Tap("Button_Quit");
		Run(SWIPE_LEFT, "wait 0.1");
		Tap("Button_Play");
		List<float> pAlphas = new List<float>();
		for (int i = 0; i < 6; ++i)
		{
			Run("wait 0.03");
			pAlphas.Add(Find("TapZone_Inner").GetComponent<GUITexture>().color.a);
		}
		// Over six 0.03-second frames the alpha must dip below 0.1 and rise above 0.9.
		Assert.True(pAlphas.Min() < 0.1f && pAlphas.Max() > 0.9f);
	}

	[Fact]
	public void EitherButtonOfTheYesNoPopupClosesItAndUnpauses()
	{
		Run("wait 2");
		foreach (float fX in new[] { 100.0f, 380.0f })
		{
			// The popup is built by hand from two GUITexture buttons, 0.3 by 0.05 of the screen
			// and centred at x 0.2 and 0.8, y 0.1; the taps at x 100 and 380, y 80 each hit one.
			GameObject tPopUp = new GameObject("PopUpNoYes");
			PopUpNoYes tPopUpNoYes = tPopUp.AddComponent<PopUpNoYes>();
			tPopUpNoYes.m_tNoButton = new GameObject("No");
			tPopUpNoYes.m_tYesButton = new GameObject("Yes");
			foreach (GameObject tButton in new[] { tPopUpNoYes.m_tNoButton, tPopUpNoYes.m_tYesButton })
			{
				tButton.AddComponent<GUITexture>();
				tButton.transform.localScale = new Vector3(0.3f, 0.05f);
				tButton.transform.parent = tPopUp.transform;
			}
			tPopUpNoYes.m_tNoButton.transform.position = new Vector3(0.2f, 0.1f);
			tPopUpNoYes.m_tYesButton.transform.position = new Vector3(0.8f, 0.1f);
			// Pausing first lets the test check that either button clears the flag as well as
			// closing the popup.
			GameManager.s_bIsPaused = true;
			Tap(fX, 80.0f);
			Assert.Null(Find("PopUpNoYes"));
			Assert.False(GameManager.s_bIsPaused);
		}
	}
}
