/*
 * Pulses the object's Y scale between 1 + m_fMaxYScaleOver times its Awake-time height and that
 * height, restarting every m_fCycle seconds.
 */
using UnityEngine;
using System.Collections;

public class LimitZoneScript : MonoBehaviour {
	public float m_fCycle = 0.1f;
	public float m_fMaxYScaleOver = 0.5f;
	private float m_fTimeSpan = 0f;

	private float m_fOriginalScaleY;

	void Awake(){
		m_fOriginalScaleY = gameObject.transform.localScale.y;
	}

	void Update () {
		StartCoroutine("Pulse");
	}
	
	/// <summary>
	/// The body runs immediately when each frame's StartCoroutine is called. With a 0.1 s cycle,
	/// the cosine term falls from 1 to 0, and the scale falls from 1.5x to 1x before jumping back.
	/// </summary>
	IEnumerator Pulse(){
		m_fTimeSpan += Time.deltaTime;
		m_fTimeSpan %= m_fCycle;

		float fScale = (Mathf.Cos(m_fTimeSpan * Mathf.PI / m_fCycle)+1.0f)/2.0f;
		// X and Z keep their scale.
		transform.localScale = new Vector3(transform.localScale.x, m_fOriginalScaleY * (1f+(fScale*m_fMaxYScaleOver)), transform.localScale.z);


		yield return null;
	}

}
