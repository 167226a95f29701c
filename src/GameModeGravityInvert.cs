/*
 * Runs the base rules with critters rising instead of falling. Initialize starts the shared speed
 * at -1.5 and marks gravity as inverted, and UpdateFallingSpeed negates the base speed formula.
 * Because the base fail and nearest-critter checks test the speed's sign, they judge critters at
 * the top edge instead.
 */
using UnityEngine;


public class GameModeGravityInvert : GameMode
{
    protected override void Initialize()
    {

        m_fTimeLeft = 20;

        m_bInvertGravity = true;


        m_tParticleManager = gameObject.GetComponent<ParticleManager>();

        m_tGameBkgManager = gameObject.GetComponent<GameBackgroundManager>();

        m_iCurrentCollumn = 0;

        GameMode.s_fFallingSpeed = -1.5f;

        m_iSpawnedCrittersQty = 0;

        m_tTimeText = GameObject.Find("TimeText");

        for (int iRow = 0; iRow < DataManager.MAX_V_UNITS; ++iRow)
        {
            for (int iCollumn = 0; iCollumn < DataManager.MAX_H_UNITS; ++iCollumn)
            {
                int iIndex = iRow * DataManager.MAX_H_UNITS + iCollumn;

                m_pCrittersArray[iIndex] = 0;

            }
        }
    }

    protected override void UpdateFallingSpeed()
    {
        GameMode.s_fFallingSpeed =
                -(1.5f * m_fDifficultyMultiplyer +
                (m_iSpawnedCrittersQty / 40.0f + Mathf.Sin(m_iSpawnedCrittersQty / 6.0f) * 0.6f) * m_fDifficultyMultiplyer);

        GameManager.SetFallingSpeed(GameMode.s_fFallingSpeed);
    }


}
