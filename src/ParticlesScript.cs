using UnityEngine;
using System.Collections;

/// <summary>
/// Counts down m_fTimer and flags m_bDestroy; the owning ParticleManager does the destroying.
/// </summary>
public class ParticlesScript : MonoBehaviour {
	public enum EParticleType {EParticleType_Perfect, EParticleType_Bad};
	
	public bool m_bDestroy = false;
	public float m_fTimer = 0.5f; //duration

	// Update is called once per frame
	void Update () {
		// The coroutine body runs through once in this call, so the timer drops by one frame's
		// delta per frame.
		StartCoroutine("TimerDestruction");
	}
	
	IEnumerator TimerDestruction()
	{
		m_fTimer -= Time.deltaTime;
		if( m_fTimer <= 0.0f ) {
			m_bDestroy = true;
		}

		yield return null;
	}

}
