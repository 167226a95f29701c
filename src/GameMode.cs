/*
 * Runs a round: first a countdown, then on each frame it raises level and falling speed from the
 * spawn count and judges the first new touch against the falling critters. It also fails any
 * critter that passes its edge and replaces each removed critter with a new one. Falling critters
 * live in m_tFallingCritters. Landed ones are tracked both as objects in m_tBkgCritterData and as
 * type codes in the grid m_pCrittersArray, which ExplosionAtIndex, DeleteTwoLines and
 * MakeAllCrittersFall keep in step. Subclasses change behaviour by overriding Initialize,
 * UpdateFallingSpeed, FoundClickedCritter, FailNearestCritter and CheckFailedCritters, and the
 * sign of the static s_fFallingSpeed sets the direction critters move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMode : MonoBehaviour
{
    public float m_fSpawnDelay = 1.0f;         //spawn delay on start

    public float m_fTimeLeft = -1.0f;          //time left for current game mode

    /// <summary>
    /// Start sets this to 2 in hard mode. It scales both the base speed and the spawn-driven
    /// increase in UpdateFallingSpeed.
    /// </summary>
    public float m_fDifficultyMultiplyer = 1.0f;

    protected float m_fCountdowTime = 3.0f;     //time of the countdown when starting or unpausing

    public int m_iCurrentCollumn;               //current collumn for spawning

    public bool m_bGameOver;                    //indicates if the game is over

    public bool m_bPaused;                      //pasues the game

    public bool m_bPlaying;                     //if the game is playing

    public bool m_bInvertGravity;               //if the gravity is inverted

    public float m_fSpawnTimer;                 //spawn timer

    /// <summary>
    /// Drives the level (one per 30 spawns) and the falling speed. SpawnFallingCritter raises it,
    /// and so does the end of each countdown.
    /// </summary>
    public int m_iSpawnedCrittersQty;           //quantity of spawned critters

    /// <summary>
    /// Read to choose bonus particles at 9 and 14 and the bonus sound at 0 or 10.
    /// </summary>
    public int m_iConsecutivePerfects;          //consecutive perfect critters

    public int m_iBottomOffset;                  //offset for the bottom spawn

    public int m_iLevel;

    /// <summary>
    /// Grid of landed critters with one int per cell: 0 means empty, otherwise the cell holds a
    /// Critter.ECritterType cast to int. A cell's column is index % MAX_H_UNITS, and lower indexes
    /// are lower rows, since MakeAllCrittersFall moves critters toward smaller indexes.
    /// </summary>
    public int[] m_pCrittersArray = new int[DataManager.TOTAL_UNITS];       
    
    public ParticleManager m_tParticleManager;

    protected GameBackgroundManager m_tGameBkgManager;

    public List<TFallingCritterData> m_tFallingCritters = new List<TFallingCritterData>();

    public List<TBackgrondCritterData> m_tBkgCritterData = new List<TBackgrondCritterData>();

    public bool m_bCountingDown = true;                   //if the game is currently counting down

    /// <summary>
    /// True while the countdown runs. Update calls CountDown instead of the play logic until this
    /// clears.
    /// </summary>
    protected bool m_bStarting = true;

    public GameObject m_tTimeText;

    public GameObject m_tTapZone;

    public GameObject m_tCountDownText;

    public SoundManager m_tSoundManager;
	/// <summary>
	/// Looks up the countdown text and sound manager by name and sets the background colour for the
	/// current level before the mode initializes. GameManager.s_bHardMode must already be set when
	/// this runs.
	/// </summary>
	void Start ()
    {
        if (GameManager.s_bHardMode)
            m_fDifficultyMultiplyer = 2.0f;
            
        m_tCountDownText = GameObject.Find("CountDownText");
        m_tSoundManager = GameObject.Find("AudioSources").GetComponent<SoundManager>();

        BackgroundColorUpdate();

        Initialize();
	}
	
	void Update ()
    {
        // During the countdown this script judges and moves nothing; only the score text below
        // still refreshes.
        if (m_bStarting)
        {
            CountDown();
        }

        else if (m_bPlaying && !m_bPaused)
        {
            // Runs before the m_bGameOver test, so any change it makes to that flag takes effect
            // this same frame.
            CheckSpecialConditions();

            if(!m_bGameOver)
            {

                // The level is updated before the speed, and both derive from
                // m_iSpawnedCrittersQty.
                UpdateCurrentLevel();

                UpdateFallingSpeed();

                // FindNearestCritterIndex returns 0 for an empty list, so the touch handling here
                // only runs when at least one critter exists.
                if(m_tFallingCritters.Count != 0)
                {
                    //checks clicking on falling critter
                    if(Input.touchCount >= 1)
                    {
                        if(Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            // Touches at or above 88% of the screen height are ignored; they
                            // neither hit nor fail a critter.
                            if(Input.GetTouch(0).position.y / Screen.height < 0.88f)
                            {
                                // A tap that hits no critter counts as a miss and fails the
                                // critter closest to the edge it is heading for.
                                if (!FoundClickedCritter())
                                    FailNearestCritter();
                            }

                        }
                    }

                    // Failures are only marked here. CleanFallingCrittersList then destroys every
                    // marked critter, plays its sound and spawns a replacement, so tapped and
                    // missed critters are removed in the same pass.
                    CheckFailedCritters();

                    CleanFallingCrittersList();

                }
            }

            else            //empty the falling critters so they can't keep trying to spawn something after game over
            {
                foreach(TFallingCritterData tFalling in m_tFallingCritters)
                {
                    Destroy(tFalling.m_tCritterGameObject);
                }

                m_tFallingCritters.Clear();
            }
        }


        // Found by name on every frame, including during the countdown and after game over.
        GameObject.Find("ScoreText").GetComponent<GUIText>().text = ("Score : " + GameManager.GetScore());
	}

    /// <summary>
    /// Sets the starting state for a round and empties the grid. The subclass overrides shown here
    /// redo these steps themselves instead of calling this one.
    /// </summary>
    protected virtual void Initialize()
    {
        m_fTimeLeft = 20;

        m_tParticleManager = gameObject.GetComponent<ParticleManager>();

        m_tGameBkgManager = GameObject.Find("GameManager").GetComponent<GameBackgroundManager>();

        m_tParticleManager.m_bSpawnTimeBonus = false;

        m_iCurrentCollumn = 0;

        // Writes the static speed shared by all modes, which UpdateFallingSpeed replaces on the
        // first playing frame.
        s_fFallingSpeed = 0.2f;

        m_iSpawnedCrittersQty = 0;

        // Clears the grid row by row, with the flat index computed as row * MAX_H_UNITS + column.
        for (int iRow = 0; iRow < DataManager.MAX_V_UNITS; ++iRow)
        {
            for (int iCollumn = 0; iCollumn < DataManager.MAX_H_UNITS; ++iCollumn)
            {
                int iIndex = iRow * DataManager.MAX_H_UNITS + iCollumn;

                m_pCrittersArray[iIndex] = 0;

            }
        }
    }

    /// <summary>
    /// Removes every landed critter that touches the 3x3 block around iIndex and then lets the rest
    /// fall. A whole critter is removed even if only one of its cells lies in the block.
    /// </summary>
    public void ExplosionAtIndex(int iIndex)
    {
        /*
         * this deletes the tiles around it
         */
        List<int> auxExplosionVector = new List<int>();

        for(int i = -1; i < 2; ++i)
        {
            // % binds before +, so this tests the neighbour's column and skips offsets that would
            // wrap into another row. For a cell in column 0, i = -1 gives -1, so that offset is
            // skipped.
            if((i + iIndex % DataManager.MAX_H_UNITS) < DataManager.MAX_H_UNITS && (i + iIndex % DataManager.MAX_H_UNITS) >= 0)
            {
                for(int j = -1; j < 2; ++j)
                {
                    // Keeps the neighbour row inside the grid. Since j is a row offset, it moves
                    // the index by a whole row.
                    if((j * DataManager.MAX_H_UNITS + iIndex) < DataManager.TOTAL_UNITS && (j * DataManager.MAX_H_UNITS + iIndex) >= 0)
                    {
                        auxExplosionVector.Add(iIndex + i + j * DataManager.MAX_H_UNITS);
                    }
                }
            }
        }

        for(int i = 0; i < m_tBkgCritterData.Count; ++i)
        {
            if(m_tBkgCritterData[i].ContainsIndex(auxExplosionVector))
            {
                m_tBkgCritterData[i].DeleteMe();
            }
        }

        // Must run before the fall, so the freed grid cells already read 0.
        CleanBkgCritters();

        MakeAllCrittersFall();
    }

    /// <summary>
    /// Removes every critter touching the bottom two rows and moves everything else down by two
    /// rows.
    /// </summary>
    public void DeleteTwoLines()
    {
        List<int> auxVector = new List<int>();

        // Collects every index of rows 0 and 1.
        for(int i = 0; i < DataManager.MAX_H_UNITS; ++i)
        {
            auxVector.Add(i);
            auxVector.Add( i + DataManager.MAX_H_UNITS);
        }

        for(int i = 0; i < m_tBkgCritterData.Count; ++i)
        {
            if(m_tBkgCritterData[i].ContainsIndex(auxVector))
            {
                m_tBkgCritterData[i].DeleteMe();
            }
        }

        CleanBkgCritters();

        for(int i = 0; i < m_tBkgCritterData.Count; ++i)
        {
            // Moves each remaining critter object down two rows, using the same row-count argument
            // that MakeAllCrittersFall passes to Translate.
            m_tBkgCritterData[i].Translate(2);
        }

        // Shifts the grid codes down: entries 0 to 63 take the values 16 places higher, and then
        // every entry from 64 up is emptied.
        for(int i = 0; i < 64; ++i)
        {
            m_pCrittersArray[i] = m_pCrittersArray[i + 16];
        }

        for(int i = 64; i < DataManager.TOTAL_UNITS; ++i)
            {
                m_pCrittersArray[i] = 0;
            }

        // Settles critters that now have gaps beneath them.
        MakeAllCrittersFall();
    }

    /// <summary>
    /// Removes every background critter flagged DeleteMe, destroying its object and zeroing its
    /// grid cells. The scan restarts after each RemoveAt because removal shifts later entries, and
    /// it ends on a pass that finds no flagged critter.
    /// </summary>
    protected void CleanBkgCritters()
    {
        bool bDeleteCritter = true;

        while(bDeleteCritter)
        {
            bDeleteCritter = false;

            for(int i = 0; i < m_tBkgCritterData.Count; ++i)
            {
                if(m_tBkgCritterData[i].m_bDeleteMe)
                {
                    bDeleteCritter = true;
                    Destroy(m_tBkgCritterData[i].m_tCritterGameObject);

                    foreach(int iIndexAssigned in m_tBkgCritterData[i].m_tAssignedIndexes)
                    {
                        m_pCrittersArray[iIndexAssigned] = 0;
                    }

                    m_tBkgCritterData.RemoveAt(i);
                    break;
                }
            }
        } 
    }

    /// <summary>
    /// Compacts the grid toward index 0. For each empty cell in the first 72 entries, it searches
    /// up the same column for the nearest occupied cell and tries to move that critter into the
    /// gap, updating both the grid codes and the object. Because i rises, cells vacated higher up
    /// are handled when i reaches them.
    /// </summary>
    protected void MakeAllCrittersFall()
    {
        for(int i = 0; i < 72; ++i)
        {
                if(m_pCrittersArray[i] == 0)
                {
                    bool bFoundCritter = false;

                    // Steps up one row at a time in i's column and stops once bFoundCritter is
                    // set, whether the critter moved or was blocked.
                    for(int j = i + DataManager.MAX_H_UNITS; j < DataManager.TOTAL_UNITS; j += DataManager.MAX_H_UNITS)
                    {
                        if(bFoundCritter)
                            break;

                        if(m_pCrittersArray[j] != 0)
                        {
                            for(int k = 0; k < m_tBkgCritterData.Count; ++k)
                            {
                                if(bFoundCritter)
                                    break;

                                // The grid code at j selects how the critter moves. Codes other
                                // than Perfect and Bad leave bFoundCritter unset, so the scan goes
                                // on upward.
                                Critter.ECritterType eCritterType = (Critter.ECritterType)m_pCrittersArray[j];
                              
                                if(m_tBkgCritterData[k].ContainsIndex(j))
                                {
                                    switch(eCritterType)
                                    {
                                        case Critter.ECritterType.ECritterType_Perfect:
                                            
                                            // A Perfect fills one cell, so the source is cleared,
                                            // the gap is filled and the object is translated by
                                            // the rows crossed. For example, j = i + 3 *
                                            // MAX_H_UNITS gives iDeltaIndex 3.
                                            m_pCrittersArray[j] = 0;
                                            m_pCrittersArray[i] = (int)Critter.ECritterType.ECritterType_Perfect;

                                            int iDeltaIndex  = (j - i) / DataManager.MAX_H_UNITS; 
                                            m_tBkgCritterData[k].Translate(iDeltaIndex);

                                            bFoundCritter = true;

                                          break;

                                        // A Bad fills a 2x2 block: cells j and j + 1 on one row
                                        // and the two cells one row above them.
                                        case Critter.ECritterType.ECritterType_Bad:
                                       
                                            // A gap in column 7 or higher ends the scan without
                                            // moving anything.
                                            if(i % DataManager.MAX_H_UNITS < 7)
                                            {
                                                // Only moves the block when j is its left cell, so
                                                // the block's right column is the column just right
                                                // of i.
                                                if(m_tBkgCritterData[k].ContainsIndex(j + 1))
                                                {
                                                // Stops the move if the right column has something
                                                // from the target row up to the block.
                                                for(int i2 = j + 1 - DataManager.MAX_H_UNITS; i2 >= i + 1; i2 -= DataManager.MAX_H_UNITS)
                                                    {
                                                        if(m_pCrittersArray[i2] != 0)
                                                        {
                                                            bFoundCritter = true;
                                                            break;
                                                        }
                                                    }

                                                if(bFoundCritter)
                                                        break;

                                                    // The four source cells are cleared before the four
                                                    // target cells are written, so cells shared by
                                                    // source and target end up filled. For example, with
                                                    // the block one row above the gap, the target's
                                                    // upper row is the source's lower row, and writing
                                                    // it second leaves it Bad.
                                                    m_pCrittersArray[j] = 0;
                                                    m_pCrittersArray[j + 1] = 0;
                                                    m_pCrittersArray[DataManager.MAX_H_UNITS + j] = 0;
                                                    m_pCrittersArray[DataManager.MAX_H_UNITS + j + 1] = 0;

                                                    m_pCrittersArray[i] = (int)Critter.ECritterType.ECritterType_Bad;
                                                    m_pCrittersArray[i + 1] = (int)Critter.ECritterType.ECritterType_Bad;
                                                    m_pCrittersArray[DataManager.MAX_H_UNITS + i] = (int)Critter.ECritterType.ECritterType_Bad;
                                                    m_pCrittersArray[DataManager.MAX_H_UNITS + i + 1] = (int)Critter.ECritterType.ECritterType_Bad;

                                                    iDeltaIndex  = (j - i) / DataManager.MAX_H_UNITS;
                                                    m_tBkgCritterData[k].Translate(iDeltaIndex);

                                                    bFoundCritter = true;

                                                    break;

                                                }
                                            }

                                            else
                                            {
                                                // Blocked: the gap stays empty and the scan of this
                                                // column ends.
                                                bFoundCritter = true;
                                                break;
                                            }

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
        }
    }

    /// <summary>
    /// Called on every frame while m_bStarting is set, and called once directly by TogglePause to
    /// begin a resume countdown. Setting m_bStarting here keeps Update calling it.
    /// </summary>
    public void CountDown()
    {
        m_bStarting = true;

        // The floor is taken before the subtraction, so a tick plays on the frame the time drops
        // below a whole second. For example, 2.01 floors to 2 and drops to 1.99, so it ticks; the
        // first frame starting from 3.0 also ticks.
        int iFlooredCountdownTime = (int)Mathf.Floor(m_fCountdowTime);

        m_fCountdowTime -= Time.deltaTime;

        if(m_fCountdowTime < iFlooredCountdownTime)
        {
            m_tSoundManager.PlayTimeTickSound();
        }

        m_tCountDownText.SetActive(true);
        // Adding 0.7 before truncating shows 3 from 3.0 down to 2.3, then 2 and 1 for one second
        // each, and 0 only for the last 0.3 seconds.
        m_tCountDownText.GetComponent<GUIText>().text = ((int)(m_fCountdowTime + 0.7f)).ToString();

        if (m_fCountdowTime <= 0.0f)
        {
            m_tCountDownText.SetActive(false);

            // When resuming, GameManager.Pause has set s_bIsPaused, so no extra critter spawns and
            // the ones already falling carry on. The Unpause message below clears the flag.
            if (!GameManager.s_bIsPaused)
                SpawnFallingCritter();

            m_iSpawnedCrittersQty++;

            m_bPlaying = true;
            // Reset so the next resume countdown starts again from 3.
            m_fCountdowTime = 3.0f;
            m_bStarting = false;

            // Reaches GameManager.Unpause on this same object, which re-allows pausing and hides
            // the popup.
            gameObject.SendMessage("Unpause", SendMessageOptions.DontRequireReceiver);
        }

    }

    /// <summary>
    /// Hook run on every playing frame before the game-over test; it is empty in the base class.
    /// </summary>
    protected virtual void CheckSpecialConditions()
    {

    }

    protected void UpdateCurrentLevel()
    {
        
        // Uses integer division, so the level rises by at most one per frame once the spawn count
        // reaches the next multiple of 30. For example, 60 spawned with level 1 gives 2 > 1, so
        // the level becomes 2 and the background colour changes.
        if ( m_iLevel < (m_iSpawnedCrittersQty / 30))
        {
            m_iLevel += 1;

            BackgroundColorUpdate();
        }
    }

    protected virtual void UpdateFallingSpeed()
    {
        // A base of 1.5 plus a slow linear rise and a sine wobble of up to 0.6, all scaled by the
        // difficulty. At multiplier 1, 0 spawned gives 1.5 and 40 spawned gives 1.5 + 1 + 0.6 *
        // sin(6.67), about 2.72; hard mode doubles both.
        s_fFallingSpeed =
            1.5f * m_fDifficultyMultiplyer +
                (m_iSpawnedCrittersQty / 40.0f + Mathf.Sin(m_iSpawnedCrittersQty / 6.0f) * 0.6f) * m_fDifficultyMultiplyer;
        
        GameManager.SetFallingSpeed(s_fFallingSpeed);
    }

    /// <summary>
    /// Returns true if the first touch lies in any falling critter's touch zone, marking the first
    /// such critter deleted. When it returns false, the caller fails the nearest critter instead.
    /// </summary>
    protected virtual bool FoundClickedCritter()
    {
        Vector2 tClickPos = Input.GetTouch(0).position;

        for(int i = 0; i < m_tFallingCritters.Count; ++i)
        {
            if(m_tFallingCritters[i].GetTouchZone().Contains(tClickPos))
            {
                m_tFallingCritters[i].DeleteMe();

                // Touching a fail bomb ends the round. The Perfect background critter below is
                // spawned for both kinds of critter.
                if(m_tFallingCritters[i].m_bIsFailBomb)
                {
                    gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
                    SpawnParticle(i, ParticleManager.EParticleType.EParticleType_Bad);
                }

                else
                {
                    // Bonus particles are used when the streak counter is exactly 14 or 9; any
                    // other value gives the plain perfect particle.
                    if (m_iConsecutivePerfects == 14)
                    {
                        SpawnParticle(i, ParticleManager.EParticleType.EParticleType_BonusB);
                    }
                    else if (m_iConsecutivePerfects == 9)
                    {
                        SpawnParticle(i, ParticleManager.EParticleType.EParticleType_BonusA);
                    }
                    else
                    {
                        SpawnParticle(i, ParticleManager.EParticleType.EParticleType_Perfect);
                    }
                }

                m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Perfect);

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Marks the critter nearest its edge as both deleted and failed, so CleanFallingCrittersList
    /// plays the fail sound for it.
    /// </summary>
    protected virtual void FailNearestCritter()
    {
        int iNearestCritterIndex = FindNearestCritterIndex();

        SpawnParticle(iNearestCritterIndex, ParticleManager.EParticleType.EParticleType_Bad);
                
        m_tFallingCritters[iNearestCritterIndex].DeleteMe();
                
        m_tFallingCritters[iNearestCritterIndex].m_bIsFailed = true;

        m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Bad);
    }

    /// <summary>
    /// A critter fails once it passes half a tap unit beyond its edge: below -s_fVerticalTapUnit/2
    /// when falling, or above 1 plus that amount when rising. At speed 0, nothing fails.
    /// </summary>
    protected virtual void CheckFailedCritters()
    {
        //check if the critter passed by the line
        foreach (TFallingCritterData tFalling in m_tFallingCritters)
        {

            if (tFalling.m_tCritterGameObject != null)
            {
                float yPos = tFalling.m_tCritterGameObject.transform.position.y;
                bool bFailed = false;

                if (s_fFallingSpeed > 0.0f)
                { 
                    if (yPos < -DataManager.s_fVerticalTapUnit / 2.0f)
                        bFailed = true;
                }

                else if (s_fFallingSpeed < 0.0f)
                {
                    if (yPos > 1.0f + DataManager.s_fVerticalTapUnit / 2.0f)
                        bFailed = true;
                }

                    if (bFailed)
                    {
                        // IndexOf recovers the list position that SpawnParticle needs.
                        int iIndex = m_tFallingCritters.IndexOf(tFalling);

                        m_tFallingCritters[iIndex].DeleteMe();

                        // A bomb that gets past without being tapped counts as a perfect; any
                        // other critter counts as a fail.
                        if(m_tFallingCritters[iIndex].m_bIsFailBomb)
                        {
                            SpawnParticle(iIndex, ParticleManager.EParticleType.EParticleType_Perfect);

                            m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Perfect);
                        }

                        else
                        {
                            m_tFallingCritters[iIndex].m_bIsFailed = true;

                            SpawnParticle(iIndex, ParticleManager.EParticleType.EParticleType_Bad);

                            m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Bad);
                        }

                    }
                        
            }
        }
    }

    /// <summary>
    /// Rebuilds the list without the critters flagged DeleteMe. Each removed critter has its object
    /// destroyed, gets a sound chosen from its result, and has one replacement spawn requested.
    /// </summary>
    protected void CleanFallingCrittersList()
    {
        IList auxFallingList = new ArrayList();

        for (int i = 0; i < m_tFallingCritters.Count; ++i)
        {
            if (!m_tFallingCritters[i].m_bDeleteMe)
            {
                auxFallingList.Add(m_tFallingCritters[i]);
            }

            else
            {
                Destroy(m_tFallingCritters[i].m_tCritterGameObject);

                if (m_tFallingCritters[i].m_bIsFailed)
                {
                    m_tSoundManager.PlayFailSound();
                }

                else if ((m_iConsecutivePerfects == 0 && GameManager.GetScore() != 0) || (m_iConsecutivePerfects == 10))
                {
                    m_tSoundManager.PlayBonusSound();
                }
                else
                {
                    m_tSoundManager.PlayRandom();
                }
                SpawnFallingCritter();
            }
        }

        // The list is cleared and refilled from the kept entries instead of removing items in
        // place, so the indexes used by the loop above stay valid.
        m_tFallingCritters.Clear();

        foreach (TFallingCritterData tFalling in auxFallingList)
        {
            m_tFallingCritters.Add(tFalling);
        }
    }

    /// <summary>
    /// Picks the critter closest to its exit edge: the lowest y when falling and the highest y when
    /// rising. The search starts from 10 or -10, so the result stays 0 if no y beats that. Callers
    /// index the list with the result, so the list must be non-empty.
    /// </summary>
    protected int FindNearestCritterIndex()
    {
        int iNearestCritterIndex = 0;

        float fNearestYPos = 10.0f;
        if (s_fFallingSpeed > 0)
        {
            fNearestYPos = 10.0f;
        }

        else
        {
            fNearestYPos = -10.0f;
        }

        for (int i = 0; i < m_tFallingCritters.Count; ++i)
        {
            
            float yPos = m_tFallingCritters[i].m_tCritterGameObject.transform.position.y;
           {
               // If the falling speed is positive
                if (s_fFallingSpeed > 0)
                {
                    if (yPos < fNearestYPos)
                    {
                        fNearestYPos = yPos;
                        iNearestCritterIndex = i;
                    }
                }

                else
                {
                    if (yPos > fNearestYPos)
                    {
                        fNearestYPos = yPos;
                        iNearestCritterIndex = i;
                    }
                }

                
            }
        }

        return iNearestCritterIndex;
    }

    /// <summary>
    /// The level picks one of 11 colour strings, cycling every 11 levels, and the chosen string is
    /// sent to CameraBackgroundManager.
    /// </summary>
    protected void BackgroundColorUpdate( )
    {
        string sColorString = "272727";
        switch (m_iLevel % 11)
        {
            case 0:
                sColorString = "272727";
                break;
            case 1:
                sColorString = "9c56b8";
                break;
            case 2:
                sColorString = "2c97df";
                break;
            case 3:
                sColorString = "17a086";
                break;
            case 4:
                sColorString = "f1c50e";
                break;
            case 5:
                sColorString = "e67d21";
                break;
            case 6:
                sColorString = "e74b3c";
                break;
            case 7:
                sColorString = "8f44ad";
                break;
            case 8:
                sColorString = "2d3e50";
                break;
            case 9:
                sColorString = "297fb8";
                break;
            case 10:
                sColorString = "17a086";
                break;
            default:
                break;
        }

        GameObject.Find("CameraBackgroundManager").SendMessage("ChangeBackgroundColor", sColorString, SendMessageOptions.DontRequireReceiver);
    }

    protected void SpawnParticle(int iFallingCritterIndex, ParticleManager.EParticleType eType)
    {
        // The critter's x and y are scaled by the screen size, so they are treated as fractions of
        // the screen. z = 8 is the camera distance given to ScreenToWorldPoint.
        Vector3 tCritterPos = m_tFallingCritters[iFallingCritterIndex].m_tCritterGameObject.transform.position;

        Vector3 tTapPos = new Vector3(tCritterPos.x * Screen.width, tCritterPos.y * Screen.height, 8.0f);
        Vector3 tWorldPos = Camera.main.ScreenToWorldPoint(tTapPos);

        m_tParticleManager.CreateParticle(eType, tWorldPos);
    }

    /// <summary>
    /// Pausing goes through GameManager.Pause. Resuming only hides the popup and starts a
    /// countdown, and the end of that countdown sends Unpause and resumes play.
    /// </summary>
    protected void TogglePause()
    {
        m_bPaused = !m_bPaused;


        if (m_bPaused)
        {
            gameObject.SendMessage("Pause", SendMessageOptions.DontRequireReceiver);
        }

        else
        {
            gameObject.SendMessage("DeactivatePausePopUp", SendMessageOptions.DontRequireReceiver);
            CountDown();
        }
    }

    public void SpawnFallingCritter()
    {
        // After game over no critter spawns, and the count stops rising.
        if (!GameManager.s_bGameOver)
        {
            m_tGameBkgManager.SpawnCritter(Critter.ECritterType.ECritterType_Falling);

            m_iSpawnedCrittersQty += 1;
        }
    }

    /// <summary>
    /// Destroys every falling critter and plays one random sound for each, without spawning any
    /// replacements.
    /// </summary>
    public void EmptyFallingCrittersList()
    {
        foreach (TFallingCritterData tFalling in m_tFallingCritters)
        {
            Destroy(tFalling.m_tCritterGameObject);
            m_tSoundManager.PlayRandom();
        }

        m_tFallingCritters.Clear();
    }

    /// <summary>
    /// Rounds the given transform's x up to an integer and uses it as an index into the falling
    /// list, replacing the reference with that critter's transform. The index must lie within the
    /// list.
    /// </summary>
    public void GetCritterTransform(ref Transform tTransformRef)
    {
        int iTapCritterCollumn;

        iTapCritterCollumn = Mathf.CeilToInt(tTransformRef.position.x);

        tTransformRef = m_tFallingCritters[iTapCritterCollumn].m_tCritterGameObject.transform;
    }

    /// <summary>
    /// Shared by every mode and kept across scene loads. Its sign sets the direction: positive is
    /// judged as moving down toward the lower fail line and negative as rising toward the upper
    /// one, and both CheckFailedCritters and FindNearestCritterIndex test it.
    /// </summary>
    public static float s_fFallingSpeed = 1.0f;

}
