/*
 * Any miss ends the round: a tap that hits no critter and a critter passing its edge both send
 * GameOver, and a bomb that passes counts as a fail too. Critters move at 0.8 times the base
 * speed.
 */
using UnityEngine;

public class GameModeRelax : GameMode
{
    protected override void FailNearestCritter()
    {
        int iNearestCritterIndex = FindNearestCritterIndex();

        SpawnParticle(iNearestCritterIndex, ParticleManager.EParticleType.EParticleType_Bad);

        m_tFallingCritters[iNearestCritterIndex].DeleteMe();

        m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Bad);

        // Goes to GameManager.GameOver on this object, which sets the game-over flag and loads the
        // GameOver scene.
        SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
    }

    protected override void CheckFailedCritters()
    {
        //check if the critter passed by the line
        foreach (TFallingCritterData tFalling in m_tFallingCritters)
        {
            if (tFalling.m_tCritterGameObject != null)
            {

                float yPos = tFalling.m_tCritterGameObject.transform.position.y;
                bool bFailed = false;

                if (GameMode.s_fFallingSpeed > 0)
                {
                    if (yPos < -DataManager.s_fVerticalTapUnit / 2.0f)
                        bFailed = true;
                }

                else if (GameMode.s_fFallingSpeed < 0)
                {
                    if (yPos > 1.0f + DataManager.s_fVerticalTapUnit / 2.0f)
                        bFailed = true;
                }

                // There is no fail-bomb case here, so every critter that passes its edge is a
                // fail.
                if (bFailed)
                {
                    int iIndex = m_tFallingCritters.IndexOf(tFalling);

                    m_tFallingCritters[iIndex].DeleteMe();

                        SpawnParticle(iIndex, ParticleManager.EParticleType.EParticleType_Bad);

                        m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Bad);

                        SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
                }

            }
        }
    }
    protected override void UpdateFallingSpeed()
    {

        GameMode.s_fFallingSpeed =
                 1.5f * m_fDifficultyMultiplyer +
                (m_iSpawnedCrittersQty / 40.0f + Mathf.Sin(m_iSpawnedCrittersQty / 6.0f) * 0.6f) * m_fDifficultyMultiplyer ;


        // For example, at multiplier 1, 0 spawned gives 1.5 * 0.8 = 1.2.
        GameMode.s_fFallingSpeed *= 0.8f;



        GameManager.SetFallingSpeed(s_fFallingSpeed);
    }
}
