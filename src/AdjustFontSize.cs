using UnityEngine;

/// <summary>
/// This class regulate the fonts according to resolution.
/// </summary>
public class AdjustFontSize : MonoBehaviour
{
	// value to set. increase for bigger text.
	public int m_iFontSize = 14;
	/// <summary>
	/// Evaluated once at class load, so a later change of screen height is not picked up; at 960
	/// pixels high the ratio is 2.
	/// </summary>
	public static float s_fFontRatio = Screen.height/480.0f;
	
	// get the fonts
	void Start()
	{
		SetFontSize(m_iFontSize);
	}
	
	/// adjust the size
	public void SetFontSize(int iNewFontSize)
	{
		m_iFontSize = iNewFontSize;
		// Font size scales with screen height against a 480 pixel base: size 14 at 960 pixels high
		// becomes 28.
		GetComponent<GUIText>().fontSize = (int)(m_iFontSize * s_fFontRatio);
		GetComponent<GUIText>().font = (Font)Resources.Load("Fonts/Cicle_Semi");
	}
}
