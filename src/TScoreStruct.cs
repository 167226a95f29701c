/*
 * Pairs a score with a name, eight dashes by default. It compares entries by score alone and
 * formats one fixed-width table line.
 */
using UnityEngine;

public class TScoreStruct
{
	public int m_iScore;
	public string m_sName = "--------";

	public TScoreStruct(){}

    public static bool operator > (TScoreStruct tScoreStruct1, TScoreStruct tScoreStruct2)
    {
        if (tScoreStruct1.m_iScore > tScoreStruct2.m_iScore)
            return true;

        return false;
    }

    public static bool operator < (TScoreStruct tScoreStruct1, TScoreStruct tScoreStruct2)
    {
        if (tScoreStruct1.m_iScore < tScoreStruct2.m_iScore)
            return true;

        return false;
	}

	/// <summary>
	/// For index 0, name BOB and score 42, the result is "1", three spaces, "BOB", eight spaces,
	/// "42". Names longer than 8 characters or scores longer than 3 digits get no padding and push
	/// the columns wider.
	/// </summary>
	public string ToString(int iIndex)
	{
		string sString = (iIndex+1) + "  ";

		if (iIndex+1 < 10)
			sString += " ";

		sString += m_sName;

		// Complete string to be same length as all scores
		int iNameLength = m_sName.Length;
		int iDiff = 8 - iNameLength;
		for (int index = 0; index < iDiff; index++)
			sString += " ";

		sString += "  ";

		int iPointsLength = m_iScore.ToString ().Length;
		int iPointsDiff = 3 - iPointsLength;
		for (int index = 0; index < iPointsDiff; index++)
			sString += " ";

		sString += m_iScore;

		return sString;
	}
}
