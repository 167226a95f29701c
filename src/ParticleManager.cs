/*
 * Spawns result and bonus particle prefabs at given positions and owns them in a list. Each object
 * is destroyed once its ParticlesScript sets m_bDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour {
	public bool m_bSpawnTimeBonus = false;
	public enum EParticleType {EParticleType_Perfect, EParticleType_Good, EParticleType_Bad, EParticleType_BonusA, EParticleType_BonusB};
	private List<GameObject> m_pParticleList = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Every listed object needs a ParticlesScript. After a removal, the next element shifts
		// into slot i and is skipped until the following frame.
		for(int i = 0 ; i < m_pParticleList.Count ; i++){
			if(m_pParticleList[i].GetComponent<ParticlesScript>().m_bDestroy){
				GameObject tParticle = m_pParticleList[i];
				m_pParticleList.Remove(tParticle);
				Destroy(tParticle);
			}
		}
		
	}
	
	/// <summary>
	/// Each call spawns the effect for the given type plus one destruction burst at the same
	/// position. The burst is tinted per type and stays white for Perfect and for unmatched types.
	/// </summary>
	public void CreateParticle(EParticleType eType, Vector3 tPosition){
		Color tDestructionColor = Color.white;
		switch(eType){
		case EParticleType.EParticleType_Perfect:
		{
			GameObject tParticle = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/ResultPerfectParticles"));
			tParticle.transform.position = tPosition;
			m_pParticleList.Add(tParticle);
			break;
		}
		case EParticleType.EParticleType_Good:
		{
			tDestructionColor = Color.green;
			GameObject tParticle = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/ResultGoodParticles"));
			tParticle.transform.position = tPosition;
			m_pParticleList.Add(tParticle);
			break;
		}
		case EParticleType.EParticleType_Bad:
		{
			tDestructionColor = Color.red;
			GameObject tParticle = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/ResultBadParticles"));
			tParticle.transform.position = tPosition;
			m_pParticleList.Add(tParticle);
			break;
		}
		case EParticleType.EParticleType_BonusA:
		{
			tDestructionColor = new Color(0.22352941f, 0.87058824f, 0.09411765f);
			GameObject tParticle = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/BonusParticles1"));
			tParticle.transform.position = tPosition;
			m_pParticleList.Add(tParticle);
			// With m_bSpawnTimeBonus set, a second effect appears at 80% width and 85% height of
			// the screen, 5 units in front of the main camera, whatever the bonus position was.
			if(m_bSpawnTimeBonus){
				GameObject tTimeParticle = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/BonusTimeParticles1"));
				tTimeParticle.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0.8f*Screen.width, 0.85f*Screen.height , 5.0f));
				m_pParticleList.Add(tTimeParticle);
			}
			break;
		}
		case EParticleType.EParticleType_BonusB:
		{
			tDestructionColor = new Color(0.13725491f, 0.7294118f, 1.0f);
			GameObject tParticle = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/BonusParticles2"));
			tParticle.transform.position = tPosition;
			m_pParticleList.Add(tParticle);
			if(m_bSpawnTimeBonus){
				GameObject tTimeParticle = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/BonusTimeParticles2"));
				tTimeParticle.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0.8f*Screen.width, 0.85f*Screen.height , 5.0f));
				m_pParticleList.Add(tTimeParticle);
			}
			break;
		}
		// An unmatched type only logs; the white destruction burst below is still created.
		default:		
			Debug.Log("Error : missing particle type");
			break;
		}
			
		GameObject tDestructionParticle = (GameObject)Instantiate(Resources.Load("Prefabs/Particles/DestructionParticles"));
		tDestructionParticle.transform.position = tPosition;
		// startColor is set on the new instance only, so the prefab keeps its own colour.
		tDestructionParticle.GetComponent<ParticleSystem>().startColor = tDestructionColor;
		m_pParticleList.Add(tDestructionParticle);

	}
}
