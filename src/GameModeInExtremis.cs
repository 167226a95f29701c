/*
 * Judges taps only inside a band at the bottom of the screen and grades them by how close the
 * critter is to the band's centre. Initialize reshapes the TapZone object into that band and sets
 * a bottom offset of 2. FoundClickedCritter checks only the nearest critter and needs the tap to
 * fall both in the band and in that critter's column; it then gives a perfect or a good background
 * critter based on distance. Any other tap returns false, so the base Update fails the nearest
 * critter.
 */
using UnityEngine;

public class GameModeInExtremis : GameMode
{
    protected override void Initialize()
    {

        m_fTimeLeft = 20;

        m_tParticleManager = gameObject.GetComponent<ParticleManager>();

        m_tGameBkgManager = GameObject.Find("GameManager").GetComponent<GameBackgroundManager>();

        m_iCurrentCollumn = 0;

        GameMode.s_fFallingSpeed = 0.2f;

        m_iSpawnedCrittersQty = 0;

        m_iBottomOffset = 2;

        m_tTapZone = GameObject.Find("TapZone");

        // Four vertical units tall and placed at x 0.5, y 0.055.
        m_tTapZone.transform.localScale = new Vector3(1.2f, DataManager.s_fVerticalUnit * 4.0f, 0.0f);
        m_tTapZone.transform.position = new Vector3(0.5f, 0.055f, 0.0f);

        for (int iRow = 0; iRow < DataManager.MAX_V_UNITS; ++iRow)
        {
            for (int iCollumn = 0; iCollumn < DataManager.MAX_H_UNITS; ++iCollumn)
            {
                int iIndex = iRow * DataManager.MAX_H_UNITS + iCollumn;

                m_pCrittersArray[iIndex] = 0;

            }
        }
    }

    protected override bool FoundClickedCritter()
    {
        Vector2 tClickPos = Input.GetTouch(0).position;

        // Touch y is in pixels, so the band height is scaled by Screen.height, and taps above the
        // band return false.
        if (tClickPos.y <= DataManager.s_fVerticalTapUnit * Screen.height)
        {
            int iNearestCritterIndex = FindNearestCritterIndex();

            // The column spans from col to col + 1 times the horizontal tap unit as screen
            // fractions, and the tap's x is divided by Screen.width to match.
            float fStartOfCollumn = m_tFallingCritters[iNearestCritterIndex].m_iFallCollumn * DataManager.s_fHorizontalTapUnit;
            float fEndOfCollumn = (m_tFallingCritters[iNearestCritterIndex].m_iFallCollumn + 1) * DataManager.s_fHorizontalTapUnit;

            if ((tClickPos.x / Screen.width <= fEndOfCollumn) && (tClickPos.x / Screen.width >= fStartOfCollumn))
            {
                float fCritterTapLevel = m_tFallingCritters[iNearestCritterIndex].m_tCritterGameObject.transform.position.y;

                // Distance from the band's centre, which lies at half a tap unit. With a tap unit
                // of 0.1, y 0.08 gives 0.03, a perfect; y 0.13 gives 0.08, a good; and y 0.16
                // gives 0.11, so the tap returns false.
                fCritterTapLevel = Mathf.Abs(fCritterTapLevel - DataManager.s_fVerticalTapUnit / 2.0f);

                if (fCritterTapLevel < DataManager.s_fVerticalTapUnit / 2.0f)
                {

                    m_tFallingCritters[iNearestCritterIndex].DeleteMe();

                    if (m_iConsecutivePerfects == 14)
                    {
                        SpawnParticle(iNearestCritterIndex, ParticleManager.EParticleType.EParticleType_BonusB);
                    }

                    else if (m_iConsecutivePerfects == 9)
                    {
                        SpawnParticle(iNearestCritterIndex, ParticleManager.EParticleType.EParticleType_BonusA);
                    }

                    else
                    {
                        SpawnParticle(iNearestCritterIndex, ParticleManager.EParticleType.EParticleType_Perfect);
                    }

                    m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Perfect);
                }

                else if (fCritterTapLevel < DataManager.s_fVerticalTapUnit)
                {
                    m_tFallingCritters[iNearestCritterIndex].DeleteMe();

                    if (m_iConsecutivePerfects == 14)
                    {
                        SpawnParticle(iNearestCritterIndex, ParticleManager.EParticleType.EParticleType_BonusB);
                    }

                    else if (m_iConsecutivePerfects == 9)
                    {
                        SpawnParticle(iNearestCritterIndex, ParticleManager.EParticleType.EParticleType_BonusA);
                    }

                    else
                    {
                        SpawnParticle(iNearestCritterIndex, ParticleManager.EParticleType.EParticleType_Good);
                    }

                    m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Good);
                }
                else
                {
                    return false;
                }

                return true;
            }
            
        }

        return false;
    }
}
