using UnityEngine;
using System.Xml;
using System.IO;

/// <summary>
/// This class is a singleton used to parse XML locasiation files.
/// </summary>
public class XmlParser
{
	private static readonly XmlParser s_tInstance = new XmlParser();
	public string m_sAchievementsText;
	public string m_sTutoText;
	public string m_sPopupText;
	public string m_sCLUFText;
	public string m_sCreditsText;
	public bool m_bParsingFinished;
	
	/// <summary>
	/// <constructor>Initialize the parser and call the parsing method.</constructor>
	/// </summary>
	private XmlParser()
	{
		this.InitializeParser();
	}
	
	/// <summary>
	/// Get the single instance if the singleton for other scripts.
	/// </summary>
	/// <value>The get instance.</value>
	public static XmlParser GetInstance
	{
	    get
		{
			return s_tInstance;
	    }
	}
	
	/// <summary>
	/// Parses the locasiation text file.
	/// </summary>
	private void InitializeParser()
	{
		TextAsset tXmlLocalizationFile = (TextAsset)Resources.Load("Data/Localization");
		if(tXmlLocalizationFile != null)
		{
			XmlTextReader tXmlReader = new XmlTextReader(new StringReader(tXmlLocalizationFile.text));
			// No resolver means external entities and DTDs are not fetched while reading.
			tXmlReader.XmlResolver = null;
			bool bHasFoundCorrectLocalizationKey = false;
			//read the Localization file
			while (tXmlReader.Read())
			{
				
				// Elements before the node named after the current language are skipped; a
				// language with no node leaves all texts null.
				if(!bHasFoundCorrectLocalizationKey)
				{
					if(tXmlReader.Name == DataManager.s_sLocalization)
					{
						bHasFoundCorrectLocalizationKey = true;
					}					
				}
				//Achievements
				else if(tXmlReader.Name == "Achievements")
				{
					m_sAchievementsText = tXmlReader.ReadElementContentAsString();
					m_sAchievementsText = TrimAllLines(m_sAchievementsText);
				}
				//Popups
				else if(tXmlReader.Name == "Popup")
				{
					m_sPopupText = tXmlReader.ReadElementContentAsString();
					m_sPopupText = TrimAllLines(m_sPopupText);
				}
				//Tuto
				else if(tXmlReader.Name == "Tuto")
				{
					m_sTutoText = tXmlReader.ReadElementContentAsString();
					m_sTutoText = TrimAllLines(m_sTutoText);
				}
				//CLUF
				else if(tXmlReader.Name == "CLUF")
				{
					m_sCLUFText = tXmlReader.ReadElementContentAsString();
					m_sCLUFText = TrimAllLines(m_sCLUFText);
				}
				//Credits
				else if(tXmlReader.Name == "Credits")
				{
					// Credits must be the last text in a language block: reading stops here, and
					// m_bParsingFinished is set only when it is found.
					m_sCreditsText = tXmlReader.ReadElementContentAsString();
					m_sCreditsText = TrimAllLines(m_sCreditsText);
					m_bParsingFinished = true;
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Checks if the string is only white spaces.
	/// </summary>
	/// <returns><c>true</c>, if string is only empty lines and spaces <c>false</c> otherwise.</returns>
	/// <param name="sStringToAnalyse">String to test.</param>
	private bool StringIsOnlyWhiteSpaces(string sStringToAnalyse)
	{
		foreach(char tTestedChar in sStringToAnalyse)
		{
			// Carriage return is not listed, but callers pass lines already trimmed.
			if( tTestedChar != ' ' &&
				tTestedChar != '\t' &&
				tTestedChar != '\n')
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Trims all lines.
	/// </summary>
	/// <returns>The text without empty lines</returns>
	/// <param name="sTextToTrim">Text to trim</param>
	private string TrimAllLines(string sTextToTrim)
	{
		string sTextToBuild = null;
		// Splits on "\n" only, so each line is trimmed on both sides and leading empty lines are
		// dropped.
		string[] pParsedText = sTextToTrim.Split(new string[] {"\n"}, System.StringSplitOptions.None);
		bool bHasFoundfirstPopulatedLine = false;
		
		foreach(string sLine in pParsedText)
		{
			if(sLine != null)
			{
				string sTrimmedText = sLine.Trim();
				// Once the first non-empty line is found, later blank lines are kept as empty
				// lines.
				if(bHasFoundfirstPopulatedLine || !StringIsOnlyWhiteSpaces(sTrimmedText))
				{
					bHasFoundfirstPopulatedLine = true;
					sTextToBuild += sTrimmedText + "\n";
				}
			}
		}
		
		// replace by tabs
		if(sTextToBuild != null)
		{
			sTextToBuild = sTextToBuild.Replace("[tab]", "              ");
		}
		
		// Returns null when the text has no non-blank line at all.
		return sTextToBuild;
	}
}
