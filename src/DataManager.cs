using UnityEngine;

/// <summary>
/// This class is a singleton handling the references and data used by the game.
/// </summary>
public class DataManager
{
	// singleton
	private static readonly DataManager s_tInstance = new DataManager();
	
	// global values representing screen ratio and unit values to be used for 
	// critter placement
	public static float s_fScreenRatio;
	public static float s_fHorizontalUnit;
	public static float s_fVerticalUnit;
	public static float s_fHorizontalTapUnit;
	public static float s_fVerticalTapUnit;
	public const int MAX_H_UNITS = 8;
	public const int MAX_V_UNITS = 10;
	public const int TOTAL_UNITS = 80;
	public const int MAX_H_TAP_UNITS = 4;
	
	// localisation code. "EN", "FR" or more languages.
	public static string s_sLocalization;
	
	// transform the units values into screen values compatible units
	private DataManager()
	{
		// On a 480 by 800 screen the ratio is 0.6, so a vertical unit is 0.075 against a
		// horizontal 0.125.
		s_fScreenRatio = (float)Screen.width/Screen.height;
		
		// One eighth of the width matches the 8 horizontal units.
		s_fHorizontalUnit = 0.125f;
		s_fVerticalUnit = s_fHorizontalUnit * s_fScreenRatio;
		
		// One quarter of the width matches the 4 horizontal tap units.
		s_fHorizontalTapUnit = 0.25f;
		s_fVerticalTapUnit = s_fHorizontalTapUnit * s_fScreenRatio;
		
		// The system language name, such as "English", is used as the XML element name looked up
		// by XmlParser.
		s_sLocalization = Application.systemLanguage.ToString();
		if(s_sLocalization == "English")
		{
			// "English" forced to "French".
			s_sLocalization = "French";
		}
	}
		
	public static DataManager GetInstance
	{
	    get
		{
			return s_tInstance;
	    }
	}
	
	/// <summary>
	/// Empty on purpose: calling it touches the class so the static instance and constructor run.
	/// </summary>
	public static void Wake()
	{
		
	}
}
