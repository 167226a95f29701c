using UnityEngine;

/// <summary>
/// Base of the screen buttons. While active, a touch that ends on the button's texture plays the
/// click and calls ButtonAction, which the screens also send as a message.
/// </summary>
public abstract class ButtonScript : MonoBehaviour
{
	private bool m_bIsActive = true;

	// Update is called once per frame
	void Update()
	{
		if(m_bIsActive && Input.touchCount >= 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			if(GetComponent<GUITexture>().GetScreenRect().Contains(Input.GetTouch(0).position))
			{
				GameObject.Find("AudioSources").GetComponent<SoundManager>().PlayClick();
				ButtonAction();
			}
		}
	}

	public void ActivateButton()
	{
		m_bIsActive = true;
	}

	public void DeactivateButton()
	{
		m_bIsActive = false;
	}

	public abstract void ButtonAction();
}
