// The player: a small console program that does the engine's part for the game's scripts. It
// builds the screens (Scenes.cs), runs frames of 1/30 s and turns typed commands into touches and
// keys, then prints the screen after each command.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Every input becomes whole frames of FRAME_TIME passed to EngineHost.RunFrame, so game time moves
/// only while a command runs; the screen is printed after each command.
/// </summary>
public static class Program
{
	/// <summary>
	/// With this step, "wait 1" runs 30 frames and "wait 0.5" runs 15.
	/// </summary>
	public const float FRAME_TIME = 1.0f / 30.0f;
	/// <summary>
	/// A drag runs DRAG_FRAMES + 1 frames: Began at the start point, five Moved frames, then Ended
	/// at the end point.
	/// </summary>
	private const int DRAG_FRAMES = 6;

	/// <summary>What the engine does at launch: the phone's screen and language, the screens, the splash.</summary>
	public static void Boot(string sDataPath)
	{
		// Tap coordinates are pixels of this 480 by 800 screen, the size GUITexture.GetScreenRect
		// scales by.
		EngineHost.Configure(480, 800, SystemLanguage.English, sDataPath);
		Scenes.Register();
		EngineHost.LoadFirstLevel("SplashScreen");
	}

	public static int Main(string[] pArgs)
	{
		// The first argument is the data folder; without one, a GamePlayer folder under the local
		// application data is used.
		Boot(pArgs.Length > 0 ? pArgs[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GamePlayer"));
		Console.Write(Describe());
		string sLine;
		// Stops at the end of input or once a script has called Application.Quit.
		while (!EngineHost.QuitRequested && (sLine = Console.ReadLine()) != null)
		{
			if (sLine.Trim().Length == 0)
				continue;
			// A command that is not understood prints the usage, and the screen is still printed
			// again.
			if (!Run(sLine))
				Console.WriteLine("? commands: tap X Y | drag X1 Y1 X2 Y2 | key Escape | type TEXT | wait SECONDS");
			Console.Write(Describe());
		}
		return 0;
	}

	/// <summary>Runs one command; false when it is not understood.</summary>
	public static bool Run(string sCommand)
	{
		// Empty entries are dropped, so repeated spaces between words do no harm.
		string[] pWords = sCommand.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// pNumbers[i] holds the number in pWords[i]; index 0, the command word, stays 0, and a
		// word that does not parse reads as 0.
		float[] pNumbers = new float[pWords.Length];
		for (int i = 1; i < pWords.Length; ++i)
			float.TryParse(pWords[i], NumberStyles.Float, CultureInfo.InvariantCulture, out pNumbers[i]);

		switch (pWords.Length == 0 ? "" : pWords[0])
		{
		// ButtonScript acts on the Ended frame when that touch lies inside a button's rect.
		case "tap" when pWords.Length == 3:
			Frame(TouchPhase.Began, pNumbers[1], pNumbers[2]);
			Frame(TouchPhase.Ended, pNumbers[1], pNumbers[2]);
			return true;
		case "drag" when pWords.Length == 5:
			// Moves in a straight line from start to end: "drag 0 0 60 120" puts the fourth frame
			// (fT 0.5) at 30, 60.
			for (int i = 0; i <= DRAG_FRAMES; ++i)
			{
				float fT = (float)i / DRAG_FRAMES;
				Frame(i == 0 ? TouchPhase.Began : i == DRAG_FRAMES ? TouchPhase.Ended : TouchPhase.Moved,
					pNumbers[1] + (pNumbers[3] - pNumbers[1]) * fT, pNumbers[2] + (pNumbers[4] - pNumbers[2]) * fT);
			}
			return true;
		// The word must be a KeyCode name as written, such as Escape; otherwise the command is not
		// understood.
		case "key" when pWords.Length == 2 && Enum.TryParse(pWords[1], out KeyCode eKey):
			if (!EngineHost.QuitRequested)
				EngineHost.RunFrame(FRAME_TIME, null, new[] { eKey });
			return true;
		// Works only once a script has opened a keyboard; the text after the word "type" is
		// trimmed, then one frame lets the scripts read it.
		case "type" when EngineHost.Keyboard != null:
			EngineHost.Keyboard.text = sCommand.Trim().Substring(4).Trim();
			Wait(FRAME_TIME);
			return true;
		case "wait" when pWords.Length == 2:
			Wait(pNumbers[1]);
			return true;
		}
		return false;
	}

	private static void Frame(TouchPhase ePhase, float fX, float fY)
	{
		if (!EngineHost.QuitRequested)
			EngineHost.RunFrame(FRAME_TIME, new[] { new Touch { position = new Vector2(fX, fY), phase = ePhase } });
	}

	private static void Wait(float fSeconds)
	{
		// Seconds are rounded to whole frames: 0.5 s gives 15 frames, 0.01 s gives none, and a
		// quit stops the loop early.
		for (int i = 0; i < Math.Round(fSeconds / FRAME_TIME) && !EngineHost.QuitRequested; ++i)
			EngineHost.RunFrame(FRAME_TIME);
	}

	/// <summary>
	/// Each channel is clamped to 0..1, scaled to 0..255 and rounded to even at the half, so the
	/// default GUITexture colour with alpha prints as #80808080.
	/// </summary>
	public static string Hex(Color tColor, bool bAlpha = false)
	{
		string sHex = "#";
		foreach (float fChannel in bAlpha ? new[] { tColor.r, tColor.g, tColor.b, tColor.a } : new[] { tColor.r, tColor.g, tColor.b })
			sHex += ((int)Math.Round(Math.Clamp(fChannel, 0.0f, 1.0f) * 255.0f)).ToString("X2");
		return sHex;
	}

	/// <summary>The screen: level, background, active texts and textures (pixel rects to aim at), clips started since last time.</summary>
	public static string Describe()
	{
		StringBuilder tScreen = new StringBuilder();
		tScreen.AppendLine("== " + EngineHost.LoadedLevelName + "  background " + Hex(Camera.main.backgroundColor, false) + (EngineHost.QuitRequested ? "  (quit)" : ""));
		foreach (GameObject tObject in EngineHost.SceneObjects)
		{
			// Also skips objects under an inactive parent, so the buttons of the hidden pause
			// popup are not listed.
			if (!tObject.activeInHierarchy)
				continue;
			GUIText tText = tObject.GetComponent<GUIText>();
			if (tText != null)
				tScreen.AppendLine("text  " + tObject.name + ": \"" + tText.text.Replace("\n", "\\n") + "\"");
			GUITexture tTexture = tObject.GetComponent<GUITexture>();
			if (tTexture != null)
			{
				// With 480 by 800, Button_Play at 0.5, 0.5 sized 0.5 by 0.08 prints x 120..360 y
				// 368..432; a tap inside those bounds hits it.
				Rect tRect = tTexture.GetScreenRect();
				tScreen.AppendLine(string.Format(CultureInfo.InvariantCulture, "image {0}: {1} x {2:0}..{3:0} y {4:0}..{5:0} {6}", tObject.name,
					tTexture.texture == null ? "-" : tTexture.texture.name, tRect.xMin, tRect.xMax, tRect.yMin, tRect.yMax, Hex(tTexture.color, true)));
			}
		}
		foreach (string sClip in EngineHost.PlayedClips)
			tScreen.AppendLine("sound " + sClip);
		// Cleared after printing, so each screen lists only the clips started since the last one.
		EngineHost.PlayedClips.Clear();
		return tScreen.ToString();
	}
}
