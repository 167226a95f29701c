using UnityEngine;

/// <summary>
/// Spawns the falling pieces and builds the pile for the GameMode on the same object. A perfect or
/// good critter fills one cell, a bad one a 2 by 2 block over the two pile columns under the piece.
/// </summary>
public class GameBackgroundManager : MonoBehaviour
{
	public Texture m_tFallingCritterTexture;
	public Texture m_tFailBombTexture;
	public Texture m_tPerfectCritterTexture;
	public Texture m_tGoodCritterTexture;
	public Texture m_tBadCritterTexture;

	private GameMode m_tGameMode;
	private GameManager m_tGameManager;

	// Use this for initialization
	void Start()
	{
		m_tGameMode = GetComponent<GameMode>();
		m_tGameManager = GetComponent<GameManager>();
	}

	public void SpawnCritter(Critter.ECritterType eType)
	{
		switch(eType)
		{
		case Critter.ECritterType.ECritterType_Falling:
			SpawnFallingCritter();
			break;
		case Critter.ECritterType.ECritterType_Bad:
			SpawnBadCritter();
			break;
		default:
			SpawnSmallCritter(eType);
			break;
		}
	}

	/// <summary>
	/// The piece starts just outside the edge it comes from, centred on a random tap column.
	/// </summary>
	private void SpawnFallingCritter()
	{
		int iCollumn = Random.Range(0, DataManager.MAX_H_TAP_UNITS);

		// One piece in ten is a bomb, except in Relax, where any bomb would end the game, and In
		// Extremis, whose tap check ignores the flag.
		bool bIsFailBomb = !(m_tGameMode is GameModeRelax) && !(m_tGameMode is GameModeInExtremis) && Random.Range(0, 10) == 0;

		float fStartY = 1.0f + DataManager.s_fVerticalTapUnit / 2.0f;
		if(m_tGameMode.m_bInvertGravity)
			fStartY = -DataManager.s_fVerticalTapUnit / 2.0f;

		GameObject tCritter = CreateCritterObject(bIsFailBomb ? m_tFailBombTexture : m_tFallingCritterTexture,
			new Vector3((iCollumn + 0.5f) * DataManager.s_fHorizontalTapUnit, fStartY),
			new Vector3(DataManager.s_fHorizontalTapUnit, DataManager.s_fVerticalTapUnit));
		tCritter.AddComponent<Critter>();

		m_tGameMode.m_iCurrentCollumn = iCollumn;
		m_tGameMode.m_tFallingCritters.Add(new TFallingCritterData(tCritter, iCollumn, bIsFailBomb));
	}

	/// <summary>
	/// Goes on the lower of the two pile columns under the piece just played, the left one when
	/// equal. Scores, counts the combo and the perfects in a row, and gives the bonuses at 10 and 15.
	/// </summary>
	private void SpawnSmallCritter(Critter.ECritterType eType)
	{
		int iCollumn = 2 * m_tGameMode.m_iCurrentCollumn;
		if(GetPileHeight(iCollumn + 1) < GetPileHeight(iCollumn))
			iCollumn += 1;

		int iRow = GetPileHeight(iCollumn);
		if(iRow >= DataManager.MAX_V_UNITS)
		{
			SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
			return;
		}

		int iIndex = iRow * DataManager.MAX_H_UNITS + iCollumn;
		m_tGameMode.m_pCrittersArray[iIndex] = (int)Critter.ECritterType.ECritterType_Perfect; // The pile's code for any one-cell critter.

		AddBkgCritter(eType == Critter.ECritterType.ECritterType_Perfect ? m_tPerfectCritterTexture : m_tGoodCritterTexture,
			new Vector3((iCollumn + 0.5f) * DataManager.s_fHorizontalUnit, (iRow + m_tGameMode.m_iBottomOffset + 0.5f) * DataManager.s_fVerticalUnit),
			new Vector3(DataManager.s_fHorizontalUnit, DataManager.s_fVerticalUnit),
			iIndex);

		GameManager.AddPoints(eType == Critter.ECritterType.ECritterType_Perfect ? 2 : 1);
		m_tGameManager.IncrementCurrentCombo();
		m_tGameMode.m_iConsecutivePerfects++;

		// The time bonus goes with the time particles, which only Time Attack shows.
		if(m_tGameMode.m_iConsecutivePerfects == 10)
		{
			if(m_tGameMode.m_tParticleManager.m_bSpawnTimeBonus)
				m_tGameMode.m_fTimeLeft += 5.0f;

			m_tGameMode.ExplosionAtIndex(iIndex);
		}
		else if(m_tGameMode.m_iConsecutivePerfects == 15)
		{
			if(m_tGameMode.m_tParticleManager.m_bSpawnTimeBonus)
				m_tGameMode.m_fTimeLeft += 10.0f;

			m_tGameMode.DeleteTwoLines();
			m_tGameMode.m_iConsecutivePerfects = 0;
		}
	}

	/// <summary>
	/// Its bottom row is the first from which both pile columns under the piece are empty upwards.
	/// Resets the combo and the perfects in a row.
	/// </summary>
	private void SpawnBadCritter()
	{
		int iCollumn = 2 * m_tGameMode.m_iCurrentCollumn;
		int iRow = GetPileHeight(iCollumn);
		if(GetPileHeight(iCollumn + 1) > iRow)
			iRow = GetPileHeight(iCollumn + 1);

		if(iRow + 1 >= DataManager.MAX_V_UNITS)
		{
			SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
			return;
		}

		int iIndex = iRow * DataManager.MAX_H_UNITS + iCollumn;
		int[] pIndexes = { iIndex, iIndex + 1, iIndex + DataManager.MAX_H_UNITS, iIndex + DataManager.MAX_H_UNITS + 1 };
		foreach(int iAssignedIndex in pIndexes)
		{
			m_tGameMode.m_pCrittersArray[iAssignedIndex] = (int)Critter.ECritterType.ECritterType_Bad;
		}

		AddBkgCritter(m_tBadCritterTexture,
			new Vector3((iCollumn + 1) * DataManager.s_fHorizontalUnit, (iRow + m_tGameMode.m_iBottomOffset + 1) * DataManager.s_fVerticalUnit),
			new Vector3(2.0f * DataManager.s_fHorizontalUnit, 2.0f * DataManager.s_fVerticalUnit),
			pIndexes);

		m_tGameManager.ResetCurrentCombo();
		m_tGameMode.m_iConsecutivePerfects = 0;
	}

	/// <summary>
	/// The row above the highest filled cell of the pile column, 0 when it is empty.
	/// </summary>
	private int GetPileHeight(int iCollumn)
	{
		for(int iRow = DataManager.MAX_V_UNITS - 1; iRow >= 0; --iRow)
		{
			if(m_tGameMode.m_pCrittersArray[iRow * DataManager.MAX_H_UNITS + iCollumn] != 0)
				return iRow + 1;
		}
		return 0;
	}

	private void AddBkgCritter(Texture tTexture, Vector3 tPosition, Vector3 tScale, params int[] pIndexes)
	{
		TBackgrondCritterData tCritterData = new TBackgrondCritterData();
		tCritterData.m_tCritterGameObject = CreateCritterObject(tTexture, tPosition, tScale);
		foreach(int iIndex in pIndexes)
		{
			tCritterData.m_tAssignedIndexes.Add(iIndex);
		}
		m_tGameMode.m_tBkgCritterData.Add(tCritterData);
	}

	private GameObject CreateCritterObject(Texture tTexture, Vector3 tPosition, Vector3 tScale)
	{
		GameObject tCritter = new GameObject("Critter");
		tCritter.AddComponent<GUITexture>().texture = tTexture;
		tCritter.transform.position = tPosition;
		tCritter.transform.localScale = tScale;
		return tCritter;
	}
}
