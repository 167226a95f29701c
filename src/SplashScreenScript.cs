using UnityEngine;
using System.Collections;

/// <summary>
/// Loads MainMenu after fTimeToWait seconds.
/// </summary>
public class SplashScreenScript : MonoBehaviour 
{
	void Start()
	{
		StartCoroutine ("WaitAndGoTo");
	}
	
	IEnumerator WaitAndGoTo()
	{
		yield return new WaitForSeconds(fTimeToWait);
		
		Application.LoadLevel("MainMenu");
	}

	public float fTimeToWait = 2.0f;
}
