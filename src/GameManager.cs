/*
 * Sets up a play scene for the chosen game mode and holds the state that the modes share. Awake
 * reads the static s_eSetGameMode, adds the matching GameMode subclass to this same object, and
 * moves or destroys the scene objects that mode does not use. Because both components sit on one
 * object, the mode's SendMessage calls for GameOver, Pause and Unpause reach the methods here.
 * Score, falling speed and the game-over and pause flags are static, so any script can read them
 * and they outlive a scene load. Start resets score and speed for each new round.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Each hard variant's value is its base mode's value plus 5, and Awake adds the same component
    /// for both. The harder play comes from s_bHardMode, which GameMode.Start reads, not from these
    /// values.
    /// </summary>
    public enum EGameMode
    {
        EGameMode_Arcade        = 0,
        EGameMode_InExtremis    = 1,
        EGameMode_Relax         = 2,
        EGameMode_TimeAttack    = 3,
        EGameMode_GravityInvert = 4,

        EGameMode_ArcadeHard        = 5,
        EGameMode_InExtremisHard    = 6,
        EGameMode_RelaxHard         = 7,
        EGameMode_TimeAttackHard    = 8,
        EGameMode_GravityInvertHard = 9,
    };

    //game modes quantity
    public static int s_iGameModeQty = 5;

    //score private var
    private static int s_iScore;

    //game mode public var
    public static EGameMode s_eSetGameMode;

    //falling speed
    private static float s_fFallingSpeed;

    //limit height in floats
    public static float s_fLimitHeight;

    //public var for when game is over
    public static bool s_bGameOver;

    //when player can pause game
    public static bool s_bCanPause;

    //in pause menu
    public static bool s_bIsPaused;

    //hard mode
    public static bool s_bHardMode;

    //current combo
    private int m_iCurrentCombo;

    /// <summary>
    /// Shown by Pause and hidden by Unpause and DeactivatePausePopUp, so it must be assigned before
    /// any of them is called.
    /// </summary>
    public GameObject m_tPopUpPause;
    /// <summary>
    /// Receives SetUnactive when play resumes, and no error is raised if it has no such method.
    /// </summary>
    public GameObject m_tPauseButton;

    void Awake()
    {
        s_bGameOver = false;
        s_bCanPause = false;
        s_bIsPaused = false;
        Camera.main.backgroundColor = Color.black;
        // The default is ten vertical units, and the In Extremis cases raise it to twelve before
        // placing the LimitZone. Every case places the zone 0.2 above this height at z -10.
        s_fLimitHeight = 10.0f * DataManager.s_fVerticalUnit; 

        // s_eSetGameMode must hold the chosen mode before this Awake runs. Each case adds its mode
        // component to this object and then destroys the UI objects that mode does not show.
        switch (s_eSetGameMode)
        {
            case EGameMode.EGameMode_Arcade:
                gameObject.AddComponent<GameModeArcade>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TapZone_Inner"));
                Destroy(GameObject.Find("TapZone"));
                Destroy(GameObject.Find("TimeText"));

                break;
            case EGameMode.EGameMode_ArcadeHard:
                gameObject.AddComponent<GameModeArcade>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TapZone_Inner"));
                Destroy(GameObject.Find("TapZone"));
                Destroy(GameObject.Find("TimeText"));
                break;
            case EGameMode.EGameMode_InExtremis:
                // Set before the LimitZone is placed, so the zone lands at the raised height.
                s_fLimitHeight = 12.0f * DataManager.s_fVerticalUnit;
                gameObject.AddComponent<GameModeInExtremis>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                // In Extremis keeps both tap zones, because its Initialize finds TapZone and
                // resizes it into the scoring band.
                Destroy(GameObject.Find("TimeText"));
                break;
            case EGameMode.EGameMode_InExtremisHard:
                s_fLimitHeight = 12.0f * DataManager.s_fVerticalUnit;
                gameObject.AddComponent<GameModeInExtremis>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TimeText"));
                break;


            case EGameMode.EGameMode_Relax:
                gameObject.AddComponent<GameModeRelax>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TimeText"));
                Destroy(GameObject.Find("TapZone_Inner"));
                Destroy(GameObject.Find("TapZone"));
                // Relax has no limit line, so the zone is destroyed here after being placed like
                // the others.
                Destroy(GameObject.Find("LimitZone"));
                break;
            case EGameMode.EGameMode_RelaxHard:
                gameObject.AddComponent<GameModeRelax>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TimeText"));
                Destroy(GameObject.Find("TapZone_Inner"));
                Destroy(GameObject.Find("TapZone"));
                Destroy(GameObject.Find("LimitZone"));
                break;

            case EGameMode.EGameMode_TimeAttack:
                // Time Attack is the only mode in this switch that keeps TimeText.
                gameObject.AddComponent<GameModeTimeAttack>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TapZone_Inner"));
                Destroy(GameObject.Find("TapZone"));
                break;
            case EGameMode.EGameMode_TimeAttackHard:
                gameObject.AddComponent<GameModeTimeAttack>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TapZone_Inner"));
                Destroy(GameObject.Find("TapZone"));
                break;

            case EGameMode.EGameMode_GravityInvert:
                gameObject.AddComponent<GameModeGravityInvert>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TapZone_Inner"));
                Destroy(GameObject.Find("TapZone"));
                Destroy(GameObject.Find("TimeText"));
                break;
            case EGameMode.EGameMode_GravityInvertHard:
                gameObject.AddComponent<GameModeGravityInvert>();
                GameObject.Find("LimitZone").transform.position = new Vector3(0.5f, 0.2f + s_fLimitHeight, -10.0f);
                Destroy(GameObject.Find("TapZone_Inner"));
                Destroy(GameObject.Find("TapZone"));
                Destroy(GameObject.Find("TimeText"));
                break;

            // Reached for any value outside the ten listed, and no mode component is added in that
            // case.
            default:
                Debug.Log("Game mode component not found.");
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Score and speed are static and survive scene loads, so each new play scene starts them
        // again from 0 and 1.
        s_bGameOver = false;
        s_iScore = 0;
        s_fFallingSpeed = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so ButtonAction is sent on each of those
        // frames. DontRequireReceiver avoids an error when the button has no such method.
        if (Input.GetKey(KeyCode.Escape))
        {
            GameObject.Find("Button_Pause").SendMessage("ButtonAction", SendMessageOptions.DontRequireReceiver);
        }
    }

    public static float GetFallingSpeed()
    {
        return s_fFallingSpeed;
    }

    /// <summary>
    /// Called on each playing frame by the mode's UpdateFallingSpeed, which keeps this copy in step
    /// with GameMode.s_fFallingSpeed.
    /// </summary>
    public static void SetFallingSpeed( float fNewSpeed)
    {
        s_fFallingSpeed = fNewSpeed;
    }

    /// <summary>
    /// Adds without any bound, so a negative argument lowers the score.
    /// </summary>
    public static void AddPoints( int iPointsToAdd)
    {
        s_iScore += iPointsToAdd;
    }

    public static int GetScore()
    {
        return s_iScore;
    }

    public void GameOver()
    {
        // Set before the scene change; this flag and the static score stay readable by scripts in
        // the GameOver scene.
        s_bGameOver = true;

        Application.LoadLevel("GameOver");
    }

    public void Pause()
    {
        // Clearing s_bCanPause blocks a second pause while the popup is up. s_bIsPaused also stops
        // GameMode.CountDown from spawning a critter when play resumes.
        s_bIsPaused = true;
        s_bCanPause = false;
        m_tPopUpPause.SetActive(true);
    }

    public void DeactivatePausePopUp()
    {
        // Hides the popup but leaves both flags in the paused state. TogglePause calls this before
        // the resume countdown, and Unpause clears the flags once that countdown ends.
        m_tPopUpPause.SetActive(false);
    }

    public void Unpause()
    {
        s_bIsPaused = false;
        s_bCanPause = true;
        m_tPopUpPause.SetActive(false);
        m_tPauseButton.SendMessage("SetUnactive", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// A per-instance counter, unlike the static score, so it starts at 0 again whenever this
    /// component is created.
    /// </summary>
    public int GetCurrentCombo()
    {
        return m_iCurrentCombo;
    }

    public void ResetCurrentCombo()
    {
        m_iCurrentCombo = 0;
    }

    public void IncrementCurrentCombo()
    {
        m_iCurrentCombo++;
    }
}
