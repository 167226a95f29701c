using UnityEngine;

/// <summary>
/// A falling piece. The type codes are the values written into GameMode.m_pCrittersArray, where 0
/// is an empty cell; a good critter is written as 1, like any one-cell critter.
/// </summary>
public class Critter : MonoBehaviour
{
	public enum ECritterType
	{
		ECritterType_Falling	= 0,
		ECritterType_Perfect	= 1,
		ECritterType_Good		= 2,
		ECritterType_Bad		= 3,
	};

	// Update is called once per frame
	void Update()
	{
		// A negative speed, as in the gravity mode, makes the piece rise.
		if(!GameManager.s_bIsPaused)
		{
			transform.Translate(new Vector3(0.0f, -GameManager.GetFallingSpeed() * DataManager.s_fVerticalTapUnit * Time.deltaTime));
		}
	}
}
