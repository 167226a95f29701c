using UnityEngine;
using System.Globalization;

/// <summary>
/// This class manage the color of the background according to the scenes.
/// </summary>
public class CameraBehaviour : MonoBehaviour 
{
	// Color data.
	private Color m_tTargetColor = Color.black;
	private Color m_tCurrentColor = Color.black;
	private string m_sHexadecimalColor;
	private string m_sHexadecimalValueR;
	private string m_sHexadecimalValueG;
	private string m_sHexadecimalValueB;
	
	// Color routine data.
	private bool m_bColorIsShifting = true;
	//if the script is attaché to the "real" main cam, it eill change the bgk color
	private bool m_bCanInfluenceBackgroundColor;
	public float m_fLerpDelta = 0.1f;
	// if drawcall rereshered switch to true
	public bool m_bUseDeltaTimeInLerp;

	
	
	/// <summary>
	/// If a duplicate main Camera is present, erase it. Else, we can now do color changes.
	/// </summary>
	private void Awake()
	{
		// Only the first camera manager kept across scenes may drive the background; a newly
		// loaded duplicate removes itself.
		if (GameObject.FindGameObjectsWithTag ("CameraBackgroundManager").Length > 1) {
			Destroy(this.gameObject);
		}
		else {
			m_bCanInfluenceBackgroundColor = true;
		}
	}
	
	/// <summary>
	/// We initialize the color of the Camera.
	/// </summary>
	private void Start ()
	{
		Camera.main.backgroundColor = Color.black;
	}
		
	/// <summary>
	/// Lerp the color of the Camera if needed
	/// </summary>
	private void Update()
	{
		// if Lerp in process, color the background
		if(m_bColorIsShifting)
		{
			//Lerp the color in use
			if(m_bUseDeltaTimeInLerp)
			{
				// With deltaTime as the factor the fade closes a frame-rate dependent fraction of
				// the gap each frame, never reaching the target exactly.
				m_tCurrentColor = Color.Lerp(Camera.main.backgroundColor, m_tTargetColor, Time.deltaTime);
			}
			else
			{
				m_tCurrentColor = Color.Lerp(Camera.main.backgroundColor, m_tTargetColor, m_fLerpDelta);
			}	
		
			// Change bkg color
			if(new Vector3(m_tTargetColor.r - m_tCurrentColor.r, m_tTargetColor.g - m_tCurrentColor.g, m_tTargetColor.b - m_tCurrentColor.b).magnitude < 0.01f)
			{
				m_tCurrentColor = m_tTargetColor;
				m_bColorIsShifting = false;
			}
			Camera.main.backgroundColor = m_tCurrentColor;
		}
	}
	
	/// <summary>
	/// Set the values for the Lerp routine
	/// </summary>
	/// <param name="sHexadecimalColorValue">the final color in hexadecimal for the lerped color</param>
	private void ChangeBackgroundColor(string sHexadecimalColorValue)
	{
		m_sHexadecimalColor = sHexadecimalColorValue;
		ParseHexadecimalValue();
		
		// Launch Lerp
		m_bColorIsShifting = true;
	}
	
	/// <summary>
	/// Transform a hexadecimal color code (ex: (FFFFFF)) into a valid Unity Color code (ex: (1.0f, 1.0f, 1.0f))
	/// </summary>
	private void ParseHexadecimalValue()
	{
		bool bFirstValueAsBeenSet = false;
		bool bSecondValueAsBeenSet = false;
		
		// We parse the 3 2-letters long values R, G and B.
		for(int i = 0 ; i < 5 ; i += 2)
		{
			// A short string leaves the missing leading letters as '0', so "ff" parses as 0000ff,
			// pure blue.
			int iCurrentIndex = m_sHexadecimalColor.Length - 1 - i;
			char cFirstLetter = '0';
			char cSecondLetter = '0';
			
			// We don't trust the input
			if(iCurrentIndex >= 0)
			{
				cFirstLetter = m_sHexadecimalColor[iCurrentIndex];	
			}
			if((iCurrentIndex - 1) >= 0)
			{
				cSecondLetter = m_sHexadecimalColor[iCurrentIndex - 1];	
			}
			
			// We make sure the sring is big enough, so we check if we havent' set B yet.
			if(bFirstValueAsBeenSet)
			{
				// We check if we havent' set G yet.
				if(bSecondValueAsBeenSet)
				{
					m_sHexadecimalValueR = cSecondLetter.ToString() + cFirstLetter.ToString();
				}
				else
				{
					m_sHexadecimalValueG = cSecondLetter.ToString() + cFirstLetter.ToString();
					bSecondValueAsBeenSet = true;
				}
			}
			else
			{
				// We Set B
				m_sHexadecimalValueB = cSecondLetter.ToString() + cFirstLetter.ToString();
				bFirstValueAsBeenSet = true;
			}
		}
		
		// We update the target color with the real float values
		m_tTargetColor = new Color(int.Parse(m_sHexadecimalValueR, NumberStyles.HexNumber)/255f, 
			int.Parse(m_sHexadecimalValueG, NumberStyles.HexNumber)/255f, 
				int.Parse(m_sHexadecimalValueB, NumberStyles.HexNumber)/255f);
	}
	
	/// <summary>
	/// When a level is loaded, we make sure the background color is "smooth" during the transition
	/// because Application.LoadLevel is erasing our Time.deltaTime value. If we don't do that, the color
	/// of the background change might be a bit to abrupt so it's better to keep the old value before loading
	/// and assign it as a base for the next lerp.
	/// We also start the Lerp routine if the scene changes and color changes can be made.
	/// </summary>
	/// <param name="iLevel">New Scene to be loaded (0:Menu, 1:Arcade, etc.)</param>
	private void OnLevelWasLoaded(int iLevel)
	{
		if(m_bCanInfluenceBackgroundColor)
		{
			// The colour is restored from the stored value, so the new fade starts from where the
			// previous scene left off.
			Camera.main.backgroundColor = m_tCurrentColor;
			// Scene indices 3 and 5, and any unlisted index, fall to the default black.
			switch(iLevel)
			{
			case 1:						//BLUE normal
				ChangeBackgroundColor("2882b4");
				break;
			case 2:						//INEXTREMIS normal
				ChangeBackgroundColor("31b0ff");
				break;
			case 4:						//TIMEATTACK normal
				ChangeBackgroundColor("11a3e7");
				break;
			case 6:						//RELAX normal
				ChangeBackgroundColor("00be9c");
				break;
			case 7:						//GRAVITY normal
				ChangeBackgroundColor("4fad51");
				break;
			default: 					//GREY [Start menu]
				ChangeBackgroundColor("000000");
				break;
			}
		}
	}
}
