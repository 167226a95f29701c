/*
 * Start launches the WaitAndGoTo coroutine by name. It waits m_fTimeToWait seconds, two unless set
 * in the inspector, then changes scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Loads MainMenu after m_fTimeToWait seconds.
/// </summary>
public class SplashScreenScript : MonoBehaviour 
{
	void Start()
	{
		StartCoroutine ("WaitAndGoTo");
	}
	
	IEnumerator WaitAndGoTo()
	{
		yield return new WaitForSeconds(m_fTimeToWait);
		
		Application.LoadLevel("MainMenu");
	}

	public float m_fTimeToWait = 2.0f;
}
