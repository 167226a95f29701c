/*
 * Checks the game's rules by driving a running game directly. Each pile test starts a mode with
 * StartGame and drops critters with Spawn, as if a piece had landed in a tap column. It then reads
 * the board through Cells, where 0 is empty, 1 a perfect and 3 a bad. Later tests cover
 * perfect-streak bonuses, game over, score files, unlock popups and the mode carousel. State set
 * through Mode and GameManager persists within a test, so tests reset it where it matters, as with
 * s_bGameOver.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the pile, the bonuses, the modes' rules, scores and unlocks.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Looked up again on every access, so it always reaches the manager of the scene that is
	/// loaded at that moment.
	/// </summary>
	private static GameBackgroundManager BkgManager { get { return Find("GameManager").GetComponent<GameBackgroundManager>(); } }

	/// <summary>Critters as the game adds them after a piece in that tap column; the perfects in a row only count on when asked.</summary>
	private static void Spawn(int iTapCollumn, Critter.ECritterType eType, int iCount = 1, bool bInARow = false)
	{
		// Set before spawning because SpawnCritter places the critter relative to the current
		// column.
		Mode.m_iCurrentCollumn = iTapCollumn;
		for (int i = 0; i < iCount; ++i)
		{
			// Clearing the streak before each spawn stops the bonuses at the tenth and fifteenth
			// perfect from firing while a test builds a pile. Passing true lets the count climb.
			if (!bInARow)
				Mode.m_iConsecutivePerfects = 0;
			BkgManager.SpawnCritter(eType);
		}
	}

	private static int[] Cells(params int[] pIndexes)
	{
		// Returns values in argument order. The asserts show a row spans 8 cells, with each tap
		// column owning two side-by-side cells: column 1 is cells 2,3 and then 10,11 one row up.
		return System.Array.ConvertAll(pIndexes, iIndex => Mode.m_pCrittersArray[iIndex]);
	}

	[Fact]
	public void CrittersGoUnderThePlayedColumnLowerSideFirstAndABadOnTopOfBoth()
	{
		StartGame(0);
		Spawn(1, Critter.ECritterType.ECritterType_Perfect, 3);
		// Three perfects fill 2, then 3, then 10: the left cell of each row comes first.
		Assert.Equal(new[] { 1, 1, 1, 0 }, Cells(2, 3, 10, 11));
		Spawn(1, Critter.ECritterType.ECritterType_Bad);
		// The bad sits above the higher of the two cells and takes a 2x2 block, rows 2 and 3,
		// leaving cell 11 empty.
		Assert.Equal(new[] { 0, 3, 3, 3, 3 }, Cells(11, 18, 19, 26, 27));
		Vector3 tBad = Mode.m_tBkgCritterData[3].m_tCritterGameObject.transform.position;
		// The fourth critter spawned is the bad, placed at 3 horizontal and 3 vertical units.
		Assert.Equal(3 * DataManager.s_fHorizontalUnit, tBad.x, 4);
		Assert.Equal(3 * DataManager.s_fVerticalUnit, tBad.y, 4);
	}

	[Fact]
	public void AnExplosionAtAnEdgeColumnDoesNotWrapToTheNextRow()
	{
		StartGame(0);
		Spawn(0, Critter.ECritterType.ECritterType_Perfect, 6);
		Spawn(3, Critter.ECritterType.ECritterType_Perfect, 6);
		// Cell 15 is the right edge of row 1. The cleared block 6,7,14,15,22,23 stays on that edge
		// and does not spill into column 0's cells 16 and 17, leaving 6 of the 12 critters.
		Mode.ExplosionAtIndex(15);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0 }, Cells(0, 1, 8, 9, 16, 17, 6, 7, 14, 15, 22, 23));
		Assert.Equal(6, Mode.m_tBkgCritterData.Count);
	}

	[Fact]
	public void DeleteTwoLinesDropsWhatIsLeftTwoRows()
	{
		StartGame(0);
		Spawn(0, Critter.ECritterType.ECritterType_Perfect, 6);
		Spawn(2, Critter.ECritterType.ECritterType_Bad, 2);
		// Rows 1 and 2 go. Perfects at 16,17 drop to 0,1's row and the upper bad drops from
		// 20,21,28,29 to 4,5,12,13, a shift of 16 indexes.
		Mode.DeleteTwoLines();
		Assert.Equal(new[] { 1, 1, 0, 0, 3, 3, 0, 0, 0, 0, 0, 0, 3, 3 }, Cells(0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13));
		Assert.Equal(6, Filled(1) + Filled(3));
		Assert.Equal(DataManager.s_fVerticalUnit, Mode.m_tBkgCritterData[2].m_tCritterGameObject.transform.position.y, 4);
	}

	[Fact]
	public void ABadFallsIntoAHoleAboveTheBottomRowUnlessItsRightColumnHoldsItAndAGoodFallsLikeAPerfect()
	{
		StartGame(0);
		Spawn(2, Critter.ECritterType.ECritterType_Perfect, 8);
		Spawn(2, Critter.ECritterType.ECritterType_Bad);
		Mode.ExplosionAtIndex(21);
		Assert.Equal(new[] { 1, 1, 3, 3, 3, 3, 0, 0 }, Cells(4, 5, 12, 13, 20, 21, 36, 37));

		Spawn(1, Critter.ECritterType.ECritterType_Perfect, 6);
		Spawn(1, Critter.ECritterType.ECritterType_Bad);
		Mode.ExplosionAtIndex(9);
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 3, 3 }, Cells(2, 10, 18, 3, 11, 19, 26, 27));

		Spawn(0, Critter.ECritterType.ECritterType_Perfect, 4);
		Spawn(0, Critter.ECritterType.ECritterType_Good);
		Mode.ExplosionAtIndex(1);
		Assert.Equal(new[] { 1, 0, 0 }, Cells(0, 8, 16));
	}

	[Fact]
	public void APileWithNoRoomLeftEndsTheGame()
	{
		StartGame(0);
		// Twenty perfects fill column 1 without ending the game; the twenty-first has no room.
		Spawn(1, Critter.ECritterType.ECritterType_Perfect, 20);
		Assert.False(GameManager.s_bGameOver);
		Spawn(1, Critter.ECritterType.ECritterType_Perfect);
		Assert.True(GameManager.s_bGameOver);
		Assert.Equal(20, Filled(1));

		// Cleared so the same check can run for column 0. There, five bads fit and the sixth ends
		// the game.
		GameManager.s_bGameOver = false;
		Spawn(0, Critter.ECritterType.ECritterType_Bad, 5);
		Assert.False(GameManager.s_bGameOver);
		Spawn(0, Critter.ECritterType.ECritterType_Bad);
		Assert.True(GameManager.s_bGameOver);
		Run("wait 0.1");
		Assert.Equal("GameOver", Level);
	}

	[Fact]
	public void TheTenthPerfectInARowExplodesTheFifteenthClearsTwoLinesAndABadResetsTheCount()
	{
		StartGame(0);
		// Nine perfects stay one short of the explosion, and the bad then zeroes both the streak
		// and the combo.
		Spawn(3, Critter.ECritterType.ECritterType_Perfect, 9, true);
		Spawn(0, Critter.ECritterType.ECritterType_Bad);
		Assert.Equal(0, Mode.m_iConsecutivePerfects);
		Assert.Equal(0, Find("GameManager").GetComponent<GameManager>().GetCurrentCombo());

		Spawn(1, Critter.ECritterType.ECritterType_Perfect, 10, true);
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0 }, Cells(18, 19, 26, 27, 34, 35));
		Assert.Equal(9 + 6, Filled(1));

		// Reaching fifteen clears two lines, which empties column 3 entirely and restarts the
		// streak.
		Spawn(1, Critter.ECritterType.ECritterType_Perfect, 5, true);
		Assert.Equal(0, Mode.m_iConsecutivePerfects);
		Assert.Equal(0, Filled(3));
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 0 }, Cells(2, 3, 10, 11, 18, 19, 26, 27));
	}

	[Fact]
	public void ATappedBombEndsTheGame()
	{
		StartGame(0);
		// Taps each piece away until a fail bomb shows up, for at most 30 pieces, then taps the
		// bomb itself.
		for (int i = 0; i < 30 && WaitForPiece() && !Piece.m_bIsFailBomb; ++i)
			Tap(Piece.m_tCritterGameObject.transform.position.x * Screen.width, PieceY);
		Tap(Piece.m_tCritterGameObject.transform.position.x * Screen.width, PieceY);
		Assert.Equal("GameOver", Level);
	}

	[Fact]
	public void InRelaxAPieceLetThroughEndsTheGame()
	{
		StartGame(2);
		WaitUntil(() => Level != "InGame");
		Assert.Equal(0, GameManager.GetScore());
	}

	[Fact]
	public void TimeAttackGivesFiveSecondsAtTheTenthPerfectAndTenAtTheFifteenth()
	{
		StartGame(3);
		float fTimeLeft = Mode.m_fTimeLeft;
		Spawn(0, Critter.ECritterType.ECritterType_Perfect, 10, true);
		Assert.Equal(fTimeLeft + 5.0f, Mode.m_fTimeLeft, 4);
		Spawn(2, Critter.ECritterType.ECritterType_Perfect, 5, true);
		Assert.Equal(fTimeLeft + 15.0f, Mode.m_fTimeLeft, 4);
	}

	[Fact]
	public void ScoresAreReadPaddedInsertedInOrderAndOnlyAboveTheFifthAreHigh()
	{
		GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttackHard;
		string sFile = Path.Combine(m_sDataPath, "Scores_TimeAttack+");
		Assert.False(ScoresManager.IsHighScore(0));
		Assert.Equal(5, File.ReadAllLines(sFile).Length);

		File.WriteAllText(sFile, "A;5\nB;40\n");
		// With two lines stored, a score of 1 already counts as high, and a rank with no line
		// reads as eight underscores.
		Assert.True(ScoresManager.IsHighScore(1));
		Assert.Equal("________", ScoresManager.GetScoreName(4));

		File.WriteAllText(sFile, "A;50\nB;40\nC;30\nD;20\nE;10\n");
		// With five lines stored, a score must beat the fifth score of 10 strictly.
		Assert.False(ScoresManager.IsHighScore(10));
		Assert.True(ScoresManager.IsHighScore(11));
		// 35 goes between 40 and 30, and the old fifth entry E;10 is dropped.
		ScoresManager.InsertScore("F", 35);
		Assert.Equal(new[] { "A;50", "B;40", "F;35", "C;30", "D;20" }, File.ReadAllLines(sFile));
	}

	[Fact]
	public void AScoreRowPadsTheNameToEightAndTheScoreToThree()
	{
		TScoreStruct tScore = new TScoreStruct { m_sName = "AB", m_iScore = 7 };
		// The rank passed in is zero-based and is printed plus one.
		Assert.Equal("1   AB          7", tScore.ToString(0));
		Assert.Equal("10  AB          7", tScore.ToString(9));
	}

	[Fact]
	public void AHardModeUnlocksAtItsScoreOnceAndStaysUnlocked()
	{
		Run("wait 2");
		GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_InExtremisHard;
		HardModeUnlockManager.LockPopup();
		Assert.Equal("Score 300 points in\nIn Extremis mode\n to unlock.", Text("PopUpNoChoiceText"));
		Tap("PopUpNoChoiceValidate");
		Run("wait 0.03");

		GameManager.s_eSetGameMode = GameManager.EGameMode.EGameMode_TimeAttack;
		// Adds just enough points to land one below the threshold, whatever the score was before.
		GameManager.AddPoints(HardModeUnlockManager.s_iTimeUnlockScore - 1 - GameManager.GetScore());
		Assert.False(HardModeUnlockManager.UnlockHardMode());
		GameManager.AddPoints(1);
		Assert.True(HardModeUnlockManager.UnlockHardMode());
		// A second call returns false once the mode is already unlocked.
		Assert.False(HardModeUnlockManager.UnlockHardMode());
		Assert.Equal("Mode \"Time +\"\nunlocked!", Text("PopUpNoChoiceText"));

		Launch();
		ToModeChoice(8);
		Assert.Equal("TIME +", Text("GameModeChoice"));
		Tap("Button_Play");
		Assert.Equal("InGame", Level);
	}

	[Fact]
	public void TheCarouselStopsAtBothEnds()
	{
		ToModeChoice();
		// A right swipe at the first mode stays on ARCADE, and ten left swipes stop at GRAVITY +.
		Run(SWIPE_RIGHT, "wait 0.1");
		Assert.Equal("ARCADE", Text("GameModeChoice"));
		for (int i = 0; i < 10; ++i)
			Run(SWIPE_LEFT, "wait 0.1");
		Assert.Equal("GRAVITY +", Text("GameModeChoice"));
	}
}
