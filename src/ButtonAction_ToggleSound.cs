using UnityEngine;

/// <summary>
/// Mutes or unmutes every sound source; the choice is saved, so it holds at the next start.
/// </summary>
public class ButtonAction_ToggleSound : ButtonScript
{
	public static bool GetIsSoundActive()
	{
		// Sound is on until the player turns it off.
		return PlayerPrefs.GetInt("SoundActive", 1) != 0;
	}

	public override void ButtonAction()
	{
		bool bIsSoundActive = !GetIsSoundActive();
		PlayerPrefs.SetInt("SoundActive", bIsSoundActive ? 1 : 0);
		GameObject.Find("AudioSources").GetComponent<SoundManager>().SetSoundActive(bIsSoundActive);
	}
}
