using UnityEngine;

/// <summary>
/// The Play button of the mode choice; while the chosen mode is locked it shows the lock popup
/// instead of starting the game.
/// </summary>
public class ButtonAction_StartGame : ButtonAction_GoToLevel
{
	private bool m_bIsLocked;

	public void SetLock(bool bIsLocked)
	{
		m_bIsLocked = bIsLocked;
	}

	public override void ButtonAction()
	{
		if(m_bIsLocked)
			HardModeUnlockManager.LockPopup();
		else
			base.ButtonAction();
	}
}
