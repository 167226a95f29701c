using UnityEngine;

/// <summary>
/// Handles the sound. This script need to have several SoundSources
/// </summary>
public class SoundManager : MonoBehaviour
{
	public GameObject[] m_pSoundSources;
	public AudioClip[] m_pPianoSamples;
	public AudioClip[] m_pBonusSamples;
	public AudioClip[] m_pFailSamples;
	public AudioClip m_pClickSound;
	public AudioClip m_pGameOverSound;
	public AudioClip m_pTimeTickSound;
	
	/// <summary>
	/// Start...
	/// </summary>
	private void Start()
	{
		// The manager is kept across scene loads together with its sources.
		DontDestroyOnLoad(gameObject);
		if (!ButtonAction_ToggleSound.GetIsSoundActive()) 
		{
			SetSoundActive (false);
		}
	}
	
	/// <summary>
	/// Sets Sound Active to true or false 
	/// </summary>
	/// <param name="bActive">If set to <c>true</c> sound active is set to true. Else it is set to false.</param>
	public void SetSoundActive(bool bActive)
	{
		// Muting keeps sources playing silently; Play calls still take a free source.
		for(int iCounter = 0 ; iCounter < m_pSoundSources.Length ; ++ iCounter)
		{
			if(bActive)
			{
				m_pSoundSources[iCounter].GetComponent<AudioSource>().mute = false;
			}
			else
			{
				m_pSoundSources[iCounter].GetComponent<AudioSource>().mute = true;
			}
		}
	}
	
	
	/// <summary>
	/// Stops All Sounds from playing
	/// </summary>
	public void StopAllSounds()
	{
		for(int iCounter = 0 ; iCounter < m_pSoundSources.Length ; ++ iCounter)
		{
			m_pSoundSources[iCounter].GetComponent<AudioSource>().Stop();
		}
	}
	
	/// <summary>
	/// Plays a piano sound 
	/// </summary>
	public void PlayRandom()
	{
		for(int iCounter = 0 ; iCounter < m_pSoundSources.Length ; ++ iCounter)
		{
			// Takes the first source that is not playing; if every source is busy the sound is
			// dropped.
			if(!m_pSoundSources[iCounter].GetComponent<AudioSource>().isPlaying)
			{
				// Random.Range with int bounds excludes the maximum, so any sample index can be
				// picked; an empty array throws.
				m_pSoundSources[iCounter].GetComponent<AudioSource>().clip = m_pPianoSamples[Random.Range(0, m_pPianoSamples.Length)];
				m_pSoundSources[iCounter].GetComponent<AudioSource>().Play();
				break;
			}
		}
	}
	
	/// <summary>
	/// Plays a Click sound 
	/// </summary>
	public void PlayClick()
	{
		for(int iCounter = 0 ; iCounter < m_pSoundSources.Length ; ++ iCounter)
		{
			if(!m_pSoundSources[iCounter].GetComponent<AudioSource>().isPlaying)
			{
				m_pSoundSources[iCounter].GetComponent<AudioSource>().clip = m_pClickSound;
				m_pSoundSources[iCounter].GetComponent<AudioSource>().Play();
				break;
			}
		}
	}
	
	/// <summary>
	/// Plays a GameOver sound 
	/// </summary>
	public void PlayGameOverSound()
	{
		for(int iCounter = 0 ; iCounter < m_pSoundSources.Length ; ++ iCounter)
		{
			if(!m_pSoundSources[iCounter].GetComponent<AudioSource>().isPlaying)
			{
				m_pSoundSources[iCounter].GetComponent<AudioSource>().clip = m_pGameOverSound;
				m_pSoundSources[iCounter].GetComponent<AudioSource>().Play();
				break;
			}
		}
	}
	
	/// <summary>
	/// Plays a failed note. Random among the fail sound variations
	/// </summary>
	public void PlayFailSound()
	{
		for(int iCounter = 0 ; iCounter < m_pSoundSources.Length ; ++ iCounter)
		{
			if(!m_pSoundSources[iCounter].GetComponent<AudioSource>().isPlaying)
			{
				m_pSoundSources[iCounter].GetComponent<AudioSource>().clip = m_pFailSamples[Random.Range(0, m_pFailSamples.Length)];
				m_pSoundSources[iCounter].GetComponent<AudioSource>().Play();
				break;
			}
		}
	}
	
	/// <summary>
	/// Plays a Time Tick sound, that is the "5 second left" warning sound.
	/// </summary>
	public void PlayTimeTickSound()
	{
		for(int iCounter = 0 ; iCounter < m_pSoundSources.Length ; ++ iCounter)
		{
			if(!m_pSoundSources[iCounter].GetComponent<AudioSource>().isPlaying)
			{
				m_pSoundSources[iCounter].GetComponent<AudioSource>().clip = m_pTimeTickSound;
				m_pSoundSources[iCounter].GetComponent<AudioSource>().Play();
				break;
			}
		}
	}
	
	/// <summary>
	/// Plays a Bonus sound, that is the "a bonus has spawned." sound.
	/// </summary>
	public void PlayBonusSound()
	{
		for(int iCounter = 0 ; iCounter < m_pSoundSources.Length ; ++ iCounter)
		{
			if(!m_pSoundSources[iCounter].GetComponent<AudioSource>().isPlaying)
			{
				m_pSoundSources[iCounter].GetComponent<AudioSource>().clip = m_pBonusSamples[Random.Range(0, m_pBonusSamples.Length)];
				m_pSoundSources[iCounter].GetComponent<AudioSource>().Play();
				break;
			}
		}
	}
}
