using UnityEngine;

/// <summary>
/// The pause button; it shows itself pressed while the game is paused.
/// </summary>
public class ButtonAction_Pause : ButtonScript
{
	private Color m_tNormalColor;

	void Start()
	{
		m_tNormalColor = GetComponent<GUITexture>().color;
	}

	/// <summary>
	/// Does nothing while pausing is not allowed: during the countdowns and while paused.
	/// </summary>
	public override void ButtonAction()
	{
		if(!GameManager.s_bCanPause)
			return;

		GameObject.Find("GameManager").SendMessage("TogglePause", SendMessageOptions.DontRequireReceiver);
		GetComponent<GUITexture>().color = new Color(m_tNormalColor.r / 2.0f, m_tNormalColor.g / 2.0f, m_tNormalColor.b / 2.0f, m_tNormalColor.a);
	}

	/// <summary>
	/// Sent by GameManager.Unpause; gives the button back its normal colour.
	/// </summary>
	public void SetUnactive()
	{
		GetComponent<GUITexture>().color = m_tNormalColor;
	}
}
