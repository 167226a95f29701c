/*
 * Makes a GUITexture glow: mid-grey, with alpha going from 1 to 0 and back to 1 every m_fCycle
 * seconds, set each frame.
 */
using UnityEngine;
using System.Collections;

public class TextureFadeCycleScript : MonoBehaviour {
	public float m_fCycle = 0.2f;
	public float m_fMaxYScaleOver = 0.5f;
	private float m_fTimeSpan = 0f;
	
	void Update () {
		StartCoroutine("Glow");
	}
	
	IEnumerator Glow(){
		m_fTimeSpan += Time.deltaTime;
		m_fTimeSpan %= m_fCycle;
		
		float fAlpha = (Mathf.Cos(m_fTimeSpan * Mathf.PI / (m_fCycle / 2.0f))+1.0f)/ 2.0f;
		GetComponent<GUITexture>().color = new Color (0.5f,0.5f,0.5f,fAlpha);
		
		
		yield return null;
	}
}
