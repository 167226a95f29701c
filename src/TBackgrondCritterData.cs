/*
 * Tracks one background critter: its GameObject, the grid cell indexes it occupies, and a deletion
 * flag that DeleteMe sets for other code to act on. ContainsIndex reports whether any assigned
 * index matches one given index or any index in a list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TBackgrondCritterData
{
	public bool m_bDeleteMe;
	public GameObject m_tCritterGameObject;
	public IList m_tAssignedIndexes = new List<int>();
	
	public TBackgrondCritterData()
	{
		m_bDeleteMe = false;
	}
	
	public bool ContainsIndex(List<int> tIndexesToCheck)
	{
		foreach(int assignedIndex in m_tAssignedIndexes)
		{
			foreach(int checkIndex in tIndexesToCheck)
			{
				if(assignedIndex == checkIndex)
					return true;
			}
		}
		
		return false;
	}
	
	public bool ContainsIndex(int iIndexToCheck)
	{
		foreach(int assignedIndex in m_tAssignedIndexes)
		{
			if(assignedIndex == iIndexToCheck)
				return true;
		}
		
		return false;
	}
	
	public void DeleteMe()
	{
		m_bDeleteMe = true;
	}

	public void Translate(int iTranslation)
	{
		m_tCritterGameObject.transform.Translate(new Vector3(0.0f, -iTranslation*DataManager.s_fVerticalUnit));
		for(int index=0; index<m_tAssignedIndexes.Count; index++)
		{
			// Indexes count MAX_H_UNITS cells per row, so moving down iTranslation rows subtracts
			// iTranslation times that width. The cast is needed because the non-generic IList
			// returns object.
			m_tAssignedIndexes[index] = (int) m_tAssignedIndexes[index] - (iTranslation*DataManager.MAX_H_UNITS);
		}
	}
}
