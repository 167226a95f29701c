/*
 * Cycles a GUITexture through five tutorial textures assigned in the inspector, starting with the
 * first. Update starts a Delay coroutine every frame. Once one finishes after m_fSlideDelay
 * seconds it sets m_bCanSlide, and the next Update shows the following texture, stops the Delay
 * coroutines and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class TutoSlideshowScript : MonoBehaviour 
{
	public float m_fSlideDelay = 1.5f;

	public Texture m_tTutoTextureA;
	public Texture m_tTutoTextureB;
	public Texture m_tTutoTextureC;
	public Texture m_tTutoTextureD;
	public Texture m_tTutoTextureE;
	
	private bool m_bCanSlide;
	private int m_iCurrentImageIndex;
	const int SLIDES_QTY = 5;

	private Texture[] m_pTextures = new Texture[SLIDES_QTY];

	// Use this for initialization
	void Start () 
	{
		m_pTextures[0] = m_tTutoTextureA;
		m_pTextures[1] = m_tTutoTextureB;
		m_pTextures[2] = m_tTutoTextureC;
		m_pTextures[3] = m_tTutoTextureD;
		m_pTextures[4] = m_tTutoTextureE;

		GetComponent<GUITexture>().texture = m_pTextures[0];
	}
	
	// Update is called once per frame
	void Update () 
	{
		StartCoroutine("Delay");

		if(m_bCanSlide)
		{
			// The modulo wraps back to the first slide: index 4 plus one gives 0.
			m_iCurrentImageIndex = (m_iCurrentImageIndex + 1) % SLIDES_QTY;
			GetComponent<GUITexture>().texture = m_pTextures[m_iCurrentImageIndex];
			StopCoroutine("Delay");
			m_bCanSlide = false;
		}
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds(m_fSlideDelay);

		m_bCanSlide = true;
	}
}
