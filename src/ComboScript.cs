/*
 * Shows "Combo N" on this object's GUIText when the game manager's combo rises to a multiple of
 * m_iUpdateShowCycle, then fades it out over m_fFadeTime seconds; Update polls the combo each
 * frame and starts FadeOut, which advances the shared m_fCurrentFadeTime by one frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class manage the combo message.
/// </summary>
public class ComboScript : MonoBehaviour 
{
	public GameObject m_tGameManagerGO;
	
	private GameManager m_tGameManager;
	private int m_iLastCombo;
	public int m_iUpdateShowCycle = 10;
	public float m_fFadeTime = 1.0f;
	private float m_fCurrentFadeTime;

	private void Start () 
	{
		m_fCurrentFadeTime = 0.0f;
		m_tGameManager = m_tGameManagerGO.GetComponent<GameManager>();
	}

	private void Update () 
	{
		int iCurrentCombo = m_tGameManager.GetCurrentCombo();
		if(iCurrentCombo > m_iLastCombo)
		{
			// With a cycle of 10, a rise to 10 or 20 shows the text and restarts the fade; 11 does
			// not.
			if(iCurrentCombo % m_iUpdateShowCycle == 0)
			{
				this.gameObject.GetComponent<GUIText>().text = "Combo " + iCurrentCombo.ToString();
				m_fCurrentFadeTime = m_fFadeTime;
			}
		}
		StartCoroutine("FadeOut");
		m_iLastCombo = iCurrentCombo;
	}

	/// <summary>
	/// Fade the interface, until invisible.
	/// </summary>
	/// <returns>null</returns>
	private IEnumerator FadeOut()
	{
		m_fCurrentFadeTime -= Time.deltaTime;
		if(m_fCurrentFadeTime < 0)
		{
			m_fCurrentFadeTime = 0;
		}
		// Example: a fade time of 1 with 0.25 left gives (1 - 0.25) / 1 = 0.75, so alpha is 0.25.
		float fAlpha = Mathf.Lerp(1f, 0f, (m_fFadeTime - m_fCurrentFadeTime)/m_fFadeTime);
		Color tCurrentColor = gameObject.GetComponent<GUIText>().color;
		gameObject.GetComponent<GUIText>().color = new Color(tCurrentColor.r, tCurrentColor.g, tCurrentColor.b, fAlpha);
		yield return null;
	}
	
}
