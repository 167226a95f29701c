using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns every particle object it spawns and destroys each one once its ParticlesScript raises
/// m_bDestroy.
/// </summary>
public class ParticleManager : MonoBehaviour {
	public bool m_bSpawnTimeBonus = false;
	public enum EParticleType {EParticleType_Perfect, EParticleType_Good, EParticleType_Bad, EParticleType_BonusA, EParticleType_BonusB};
	private List<GameObject> m_pParticleList = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Removing inside this loop shifts the next item into slot i, so that item is skipped
		// until the next frame and is destroyed one frame later.
		for(int i = 0 ; i < m_pParticleList.Count ; i++){
			// Every object in the list must carry a ParticlesScript; one without it throws here
			// every frame.
			if(m_pParticleList[i].GetComponent<ParticlesScript>().m_bDestroy){
				GameObject pTemp = m_pParticleList[i];
				m_pParticleList.Remove(pTemp);
				Destroy(pTemp);
			}
		}
		
	}
	
	/// <summary>
	/// Spawns the burst for the type at tPosition, then always adds one destruction burst tinted by
	/// type, even when the type is unknown.
	/// </summary>
	public void CreateParticle(EParticleType eType, Vector3 tPosition){
		// White is kept for Perfect and for the default branch.
		Color tDestructionColor = Color.white;
		switch(eType){
		case EParticleType.EParticleType_Perfect:
		{
			GameObject pTemp1 = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/ResultPerfectParticles"));
			pTemp1.transform.position = tPosition;
			m_pParticleList.Add(pTemp1);
			break;
		}
		case EParticleType.EParticleType_Good:
		{
			tDestructionColor = Color.green;
			GameObject pTemp1 = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/ResultGoodParticles"));
			pTemp1.transform.position = tPosition;
			m_pParticleList.Add(pTemp1);
			break;
		}
		case EParticleType.EParticleType_Bad:
		{
			tDestructionColor = Color.red;
			GameObject pTemp1 = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/ResultBadParticles"));
			pTemp1.transform.position = tPosition;
			m_pParticleList.Add(pTemp1);
			break;
		}
		case EParticleType.EParticleType_BonusA:
		{
			tDestructionColor = new Color(0.22352941f, 0.87058824f, 0.09411765f);
			GameObject pTemp1 = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/BonusParticles1"));
			pTemp1.transform.position = tPosition;
			m_pParticleList.Add(pTemp1);
			// The time bonus burst appears at a fixed screen spot, not at tPosition.
			if(m_bSpawnTimeBonus){
				GameObject pTempTime = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/BonusTimeParticles1"));
				// At 80% of width and 85% of height, 5 units in front of the camera; on 1280x720
				// that is pixel (1024, 612).
				Vector3 tRectTransformPosition = new Vector3(0.8f*Screen.width, 0.85f*Screen.height , 5.0f);
				pTempTime.transform.position = Camera.main.ScreenToWorldPoint(tRectTransformPosition);
				m_pParticleList.Add(pTempTime);
			}
			break;
		}
		case EParticleType.EParticleType_BonusB:
		{
			tDestructionColor = new Color(0.13725491f, 0.7294118f, 1.0f);
			GameObject pTemp1 = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/BonusParticles2"));
			pTemp1.transform.position = tPosition;
			m_pParticleList.Add(pTemp1);
			if(m_bSpawnTimeBonus){
				GameObject pTempTime = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/BonusTimeParticles2"));
				Vector3 tRectTransformTimePosition = new Vector3(0.8f*Screen.width, 0.85f*Screen.height , 5.0f);
				pTempTime.transform.position = Camera.main.ScreenToWorldPoint(tRectTransformTimePosition);
				m_pParticleList.Add(pTempTime);
			}
			break;
		}
		default:		
			Debug.Log("Error : missing particle type");
			break;
		}
			
		GameObject pTempDestruction = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/DestructionParticles"));
		pTempDestruction.transform.position = tPosition;
		// The tint is set on the fresh instance only, so the prefab itself keeps its colour.
		pTempDestruction.GetComponent<ParticleSystem>().startColor = tDestructionColor;
		m_pParticleList.Add(pTempDestruction);

	}
}
