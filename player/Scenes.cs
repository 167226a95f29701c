// The player's screens and prefabs, built in code in place of the engine's scene files: only the
// objects the scripts find by name or tag, those their public fields reference, and the buttons
// between screens. Textures and sounds are blank placeholders named after what they stand for.
using UnityEngine;

/// <summary>
/// Each screen is a builder method registered under a level name; it makes GameObjects with
/// components and public field values, placed in world coordinates that are fractions of the
/// screen.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Default button size as a screen fraction: 240 by 64 pixels on the 480 by 800 screen.
	/// </summary>
	private const float BUTTON_WIDTH = 0.5f;
	private const float BUTTON_HEIGHT = 0.08f;

	public static void Register()
	{
		// These names are the ones scripts pass to Application.LoadLevel, such as the m_sLevelName
		// of the GoTo buttons.
		EngineHost.RegisterLevel("SplashScreen", SplashScreen);
		EngineHost.RegisterLevel("MainMenu", MainMenu);
		EngineHost.RegisterLevel("GameModeChoice", GameModeChoice);
		EngineHost.RegisterLevel("InGame", InGame);
		EngineHost.RegisterLevel("GameOver", GameOver);
		EngineHost.RegisterLevel("Scores", Scores);
		EngineHost.RegisterLevel("Options", Options);
		EngineHost.RegisterLevel("Credits", Credits);

		// Each prefab gets a ParticleSystem and a ParticlesScript; the foreach variable is fresh
		// on each pass, so every lambda names its object after its own entry.
		foreach (string sName in new[] { "ResultPerfectParticles", "ResultGoodParticles", "ResultBadParticles", "BonusParticles1",
			"BonusParticles2", "BonusTimeParticles1", "BonusTimeParticles2", "DestructionParticles" })
		{
			// Resources.Load looks up these paths before it looks for files.
			EngineHost.RegisterPrefab("Prefabs/Particles/" + sName, () =>
			{
				GameObject tParticles = new GameObject(sName);
				tParticles.AddComponent<ParticleSystem>();
				tParticles.AddComponent<ParticlesScript>();
				return tParticles;
			});
		}
		EngineHost.RegisterPrefab("Prefabs/PopUps/PopUpNoChoice", () =>
		{
			GameObject tPopUp = new GameObject("PopUpNoChoice");
			// The text and the button are children of the popup, so they move with it while
			// keeping the positions given here.
			Text("PopUpNoChoiceText", 0.5f, 0.4f, "", tPopUp.transform);
			Image("PopUpNoChoiceValidate", 0.5f, 0.3f, 0.3f, 0.06f, tPopUp.transform);
			return tPopUp;
		});
	}

	private static Texture Blank(string sName)
	{
		return new Texture { name = sName };
	}

	/// <summary>
	/// The length matters: AudioSource.isPlaying stays true for that long in game time after Play.
	/// </summary>
	private static AudioClip Clip(string sName, float fLength)
	{
		return new AudioClip { name = sName, length = fLength };
	}

	/// <summary>
	/// The position is set before the parent, and setting the parent keeps the world position, so
	/// the numbers given are world positions.
	/// </summary>
	private static GameObject Place(GameObject tObject, float fX, float fY, Transform tParent)
	{
		tObject.transform.position = new Vector3(fX, fY);
		tObject.transform.parent = tParent;
		return tObject;
	}

	private static GameObject Text(string sName, float fX, float fY, string sText, Transform tParent = null)
	{
		GameObject tText = new GameObject(sName);
		tText.AddComponent<GUIText>().text = sText;
		return Place(tText, fX, fY, tParent);
	}

	/// <summary>
	/// localScale is the size GetScreenRect uses: 0.6 by 0.4 covers 288 by 320 pixels.
	/// </summary>
	private static GameObject Image(string sName, float fX, float fY, float fWidth, float fHeight, Transform tParent = null)
	{
		GameObject tImage = new GameObject(sName);
		tImage.AddComponent<GUITexture>().texture = Blank(sName);
		tImage.transform.localScale = new Vector3(fWidth, fHeight);
		return Place(tImage, fX, fY, tParent);
	}

	private static T Button<T>(string sName, float fX, float fY, float fWidth = BUTTON_WIDTH, float fHeight = BUTTON_HEIGHT) where T : ButtonScript, new()
	{
		// Built on Image because ButtonScript hit-tests the object's GUITexture rect.
		GameObject tButton = Image(sName, fX, fY, fWidth, fHeight);
		tButton.tag = "Button";
		return tButton.AddComponent<T>();
	}

	private static ButtonAction_GoToLevel GoTo(string sName, string sLevelName, float fX, float fY, float fWidth = BUTTON_WIDTH, float fHeight = BUTTON_HEIGHT)
	{
		ButtonAction_GoToLevel tButton = Button<ButtonAction_GoToLevel>(sName, fX, fY, fWidth, fHeight);
		tButton.m_sLevelName = sLevelName;
		return tButton;
	}

	private static void Back(string sLevelName)
	{
		// A small button near the bottom left, covering x 9.6..105.6 and y 16..64 pixels.
		GoTo("Button_Back", sLevelName, 0.12f, 0.05f, 0.2f, 0.06f);
	}

	/// <summary>On every screen: the background colour and the popup without choice.</summary>
	private static void CameraBackgroundManager()
	{
		// Every builder calls this first, so each screen has one object with this name and tag.
		GameObject tManager = new GameObject("CameraBackgroundManager");
		tManager.tag = "CameraBackgroundManager";
		tManager.AddComponent<CameraBehaviour>();
		tManager.AddComponent<PopUpNoChoice>();
	}

	/// <summary>The sounds are made here and kept through every later screen.</summary>
	private static void SplashScreen()
	{
		CameraBackgroundManager();
		new GameObject("SplashScreen").AddComponent<SplashScreenScript>();

		// ButtonScript and ButtonAction_ToggleSound find this object by the name AudioSources to
		// reach the SoundManager.
		GameObject tAudio = new GameObject("AudioSources");
		SoundManager tSoundManager = tAudio.AddComponent<SoundManager>();
		// Four sources, each pointing back to the AudioSources object through
		// m_tSoundSourceParent.
		tSoundManager.m_pSoundSources = new GameObject[4];
		for (int i = 0; i < tSoundManager.m_pSoundSources.Length; ++i)
		{
			GameObject tSource = new GameObject("SoundSource" + i);
			tSource.AddComponent<AudioSource>();
			tSource.AddComponent<SoundSource>().m_tSoundSourceParent = tAudio;
			tSoundManager.m_pSoundSources[i] = tSource;
		}
		// Lengths are in seconds of game time; they set how long each source counts as playing.
		tSoundManager.m_pPianoSamples = new[] { Clip("PianoC", 0.5f), Clip("PianoD", 0.5f), Clip("PianoE", 0.5f), Clip("PianoG", 0.5f), Clip("PianoA", 0.5f) };
		tSoundManager.m_pBonusSamples = new[] { Clip("Bonus", 0.6f) };
		tSoundManager.m_pFailSamples = new[] { Clip("Fail1", 0.4f), Clip("Fail2", 0.4f) };
		tSoundManager.m_pClickSound = Clip("Click", 0.1f);
		tSoundManager.m_pGameOverSound = Clip("GameOver", 1.5f);
		tSoundManager.m_pTimeTickSound = Clip("TimeTick", 0.2f);
	}

	private static void MainMenu()
	{
		CameraBackgroundManager();
		new GameObject("MainMenu").AddComponent<MainMenuScript>();
		GoTo("Button_Play", "GameModeChoice", 0.5f, 0.5f);
		GoTo("Button_Options", "Options", 0.5f, 0.38f);
		GoTo("Button_Credits", "Credits", 0.5f, 0.26f);
	}

	/// <summary>The ten tutorial panels sit one panel width (0.67 of the screen) apart.</summary>
	private static void GameModeChoice()
	{
		CameraBackgroundManager();
		Text("GameModeChoice", 0.5f, 0.9f, "");

		// The panels are children of GameModeButtonParent, with panel i at x = 0.5 + 0.67 i;
		// moving the parent by -0.67 brings the next panel to the centre, and panel 9 starts at
		// 6.53.
		GameObject tPanelParent = new GameObject("GameModeButtonParent");
		GameObject[] pTutoPanels = new GameObject[10];
		for (int i = 0; i < pTutoPanels.Length; ++i)
		{
			pTutoPanels[i] = Image("TutoPanel" + i, 0.5f + i * 0.67f, 0.55f, 0.6f, 0.4f, tPanelParent.transform);
			TutoSlideshowScript tSlideshow = pTutoPanels[i].AddComponent<TutoSlideshowScript>();
			tSlideshow.m_tTutoTextureA = Blank("Tuto" + i + "A");
			tSlideshow.m_tTutoTextureB = Blank("Tuto" + i + "B");
			tSlideshow.m_tTutoTextureC = Blank("Tuto" + i + "C");
			tSlideshow.m_tTutoTextureD = Blank("Tuto" + i + "D");
			tSlideshow.m_tTutoTextureE = Blank("Tuto" + i + "E");
		}

		// A ButtonAction_StartGame, so while the chosen mode is locked it shows the lock popup
		// instead of loading InGame.
		ButtonAction_StartGame tPlay = Button<ButtonAction_StartGame>("Button_Play", 0.5f, 0.15f);
		tPlay.m_sLevelName = "InGame";
		Back("MainMenu");

		// The script receives the Play button and all ten panels.
		GameModeChoiceScript tChoice = new GameObject("GameModeChoiceScript").AddComponent<GameModeChoiceScript>();
		tChoice.m_tButtonPlay = tPlay.gameObject;
		tChoice.m_pTutolist = pTutoPanels;
		tChoice.m_fTouchMargin = 0.1f;
	}

	private static void InGame()
	{
		CameraBackgroundManager();

		// GameManager, ParticleManager and GameBackgroundManager share one object, which
		// GameBackgroundManager relies on when it calls GetComponent in Start.
		GameObject tManager = new GameObject("GameManager");
		GameManager tGameManager = tManager.AddComponent<GameManager>();
		tManager.AddComponent<ParticleManager>();
		GameBackgroundManager tBkgManager = tManager.AddComponent<GameBackgroundManager>();
		tBkgManager.m_tFallingCritterTexture = Blank("FallingCritter");
		tBkgManager.m_tFailBombTexture = Blank("FailBomb");
		tBkgManager.m_tPerfectCritterTexture = Blank("PerfectCritter");
		tBkgManager.m_tGoodCritterTexture = Blank("GoodCritter");
		tBkgManager.m_tBadCritterTexture = Blank("BadCritter");

		// In the top 12 percent of the screen, where GameMode ignores taps.
		ButtonAction_Pause tPauseButton = Button<ButtonAction_Pause>("Button_Pause", 0.92f, 0.95f, 0.12f, 0.07f);

		// The resume, restart and quit entries are plain images, not ButtonScripts, and are
		// children of the popup.
		GameObject tPopUp = new GameObject("PopUpPause");
		PopUpPause tPopUpPause = tPopUp.AddComponent<PopUpPause>();
		tPopUpPause.m_tResumeButton = Image("Button_Resume", 0.5f, 0.6f, BUTTON_WIDTH, BUTTON_HEIGHT, tPopUp.transform);
		tPopUpPause.m_tRestartButton = Image("Button_Restart", 0.5f, 0.48f, BUTTON_WIDTH, BUTTON_HEIGHT, tPopUp.transform);
		tPopUpPause.m_tQuitButton = Image("Button_Quit", 0.5f, 0.36f, BUTTON_WIDTH, BUTTON_HEIGHT, tPopUp.transform);
		tPopUpPause.m_tGameManager = tManager;
		tPopUpPause.m_tButtonPause = tPauseButton.gameObject;
		// Hidden from the start, so Describe does not list the popup or its children until it is
		// shown.
		tPopUp.SetActive(false);
		tGameManager.m_tPopUpPause = tPopUp;
		tGameManager.m_tPauseButton = tPauseButton.gameObject;

		Image("LimitZone", 0.5f, 0.75f, 1.0f, 0.005f).AddComponent<LimitZoneScript>();
		// Covers the bottom 120 pixels of the screen, y 0..120.
		Image("TapZone", 0.5f, 0.075f, 1.0f, 0.15f);
		Image("TapZone_Inner", 0.5f, 0.075f, 1.0f, 0.02f).AddComponent<TextureFadeCycleScript>();
		// Starting texts, shown before the game scripts update them.
		Text("TimeText", 0.05f, 0.92f, "Time : 20");
		Text("ScoreText", 0.05f, 0.96f, "Score : 0");
		Text("CountDownText", 0.5f, 0.5f, "3");
		// ComboScript is given the GameManager object through m_tGameManagerGO.
		Text("ComboText", 0.5f, 0.85f, "").AddComponent<ComboScript>().m_tGameManagerGO = tManager;
	}

	/// <summary>Nothing to tap overlaps, even with the unlock popup and the high-score popup up together.</summary>
	private static void GameOver()
	{
		CameraBackgroundManager();
		new GameObject("GameOverScript").AddComponent<GameOverScript>();
		Text("GameModeNameText", 0.5f, 0.92f, "");
		Text("Score", 0.5f, 0.84f, "");

		// The name zone, the name text and the validate button are children of PopUpScore and move
		// with it.
		GameObject tPopUp = new GameObject("PopUpScore");
		tPopUp.AddComponent<PopUpScore>();
		Text("HighScoreText_number", 0.5f, 0.72f, "", tPopUp.transform);
		Image("NameZone", 0.5f, 0.62f, 0.6f, 0.07f, tPopUp.transform);
		Text("NameText", 0.5f, 0.62f, "", tPopUp.transform);
		Image("PopUpValide", 0.5f, 0.5f, 0.4f, 0.07f, tPopUp.transform);

		// Retry at y 88..152 sits below the popup's validate button at y 372..428.
		GoTo("Button_Retry", "InGame", 0.5f, 0.15f).gameObject.AddComponent<RetryShowHide>();
		// Back returns to the mode choice, not to the main menu.
		Back("GameModeChoice");
	}

	private static void Scores()
	{
		CameraBackgroundManager();
		new GameObject("ScoresScript").AddComponent<ScoresScript>();
		Text("GameModeText", 0.5f, 0.9f, "");
		// Name and points are children of the rank row template, each at its own x, so the three
		// move together.
		GameObject tRankTemplate = Text("RankTemplate", 0.1f, 0.75f, "");
		Text("NameTemplate", 0.35f, 0.75f, "", tRankTemplate.transform);
		Text("PointsTemplate", 0.75f, 0.75f, "", tRankTemplate.transform);
		Back("GameModeChoice");
	}

	private static void Options()
	{
		CameraBackgroundManager();
		new GameObject("Options").AddComponent<OptionsScript>();
		// Toggles the sound and saves the choice.
		Button<ButtonAction_ToggleSound>("Button_Sound", 0.5f, 0.5f);
		Back("MainMenu");
	}

	private static void Credits()
	{
		CameraBackgroundManager();
		// Holds only the credits script and the Back button.
		new GameObject("Credits").AddComponent<CreditsScript>();
		Back("MainMenu");
	}
}
