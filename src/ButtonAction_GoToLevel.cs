using UnityEngine;

/// <summary>
/// Loads the level m_sLevelName and remembers the level it was pressed in.
/// </summary>
public class ButtonAction_GoToLevel : ButtonScript
{
	public string m_sLevelName;

	public static int s_iPreviousLevel;

	public override void ButtonAction()
	{
		s_iPreviousLevel = Application.loadedLevel;
		Application.LoadLevel(m_sLevelName);
	}
}
