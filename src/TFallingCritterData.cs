/*
 * Holds one falling critter's GameObject, its column, its deletion and fail flags, and its tap
 * area.
 */
using UnityEngine;

public class TFallingCritterData
{
	public GameObject m_tCritterGameObject;
	public int m_iFallCollumn;
	public bool m_bDeleteMe;

	// Fail stuff
	public bool m_bIsFailBomb;
	public bool m_bIsFailed;

	private Rect m_tTouchZone;
	
	public TFallingCritterData(GameObject tCritterGameObject, int iFallCollumn, bool bIsFailBomb = false)
	{
		m_tCritterGameObject = tCritterGameObject;
		m_iFallCollumn = iFallCollumn;

		m_bDeleteMe = false;

		m_bIsFailBomb = bIsFailBomb;

		// This starting size is replaced on every GetTouchZone call.
		m_tTouchZone = new Rect (0.0f, 0.0f, DataManager.s_fHorizontalTapUnit * 1.2f, DataManager.s_fVerticalTapUnit * 1.2f);
	}
	
	public void DeleteMe()
	{
		m_bDeleteMe = true;
	}

	public Rect GetTouchZone()
	{
		// The texture's screen rect grows by 5% of screen width on each side and 7% of screen
		// height above and below. On a 1000-pixel-wide screen, a 100-pixel texture becomes a
		// 200-pixel-wide touch zone.
		m_tTouchZone = m_tCritterGameObject.GetComponent<GUITexture> ().GetScreenRect ();
		m_tTouchZone.xMin -= 0.05f * Screen.width;
		m_tTouchZone.xMax += 0.05f * Screen.width;
		m_tTouchZone.yMin -= 0.07f * Screen.height;
		m_tTouchZone.yMax += 0.07f * Screen.height;

		return m_tTouchZone;
	}
}
