using UnityEngine;

/// <summary>
/// SoundSource. Keeps the sound source alive between scenes.
/// </summary>
public class SoundSource : MonoBehaviour
{
	public GameObject m_tSoundSourceParent;
	
	/// <summary>
	/// Start...
	/// </summary>
	void Start()
	{
		// Without this the source would be destroyed on scene change while the manager still holds
		// it.
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Update is unused.
	/// </summary>
	void Update ()
	{
	}
}
