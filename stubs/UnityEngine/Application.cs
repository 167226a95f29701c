// Stand-in for the game engine's scripting API (UnityEngine), not the engine: level loading, the
// data folder, Resources, PlayerPrefs (kept in a file in the data folder) and Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { English, French }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string persistentDataPath { get; internal set; }
		public static SystemLanguage systemLanguage { get; internal set; }
		public static bool isEditor { get { return false; } }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string sName)
		{
			EngineHost.s_sLevelToLoad = sName;
		}

		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}
	}

	public static class Resources
	{
		/// <summary>A prefab the host registered, else a TextAsset from a file under Resources/ beside the program, else null.</summary>
		public static Object Load(string sPath)
		{
			if (EngineHost.s_pPrefabs.TryGetValue(sPath, out GameObject tPrefab))
				return tPrefab;
			string sFolder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(sPath));
			string[] pFiles = Directory.Exists(sFolder) ? Directory.GetFiles(sFolder, Path.GetFileName(sPath) + ".*") : new string[0];
			if (pFiles.Length == 0)
				return null;
			return new TextAsset { name = Path.GetFileName(sPath), text = File.ReadAllText(pFiles[0]) };
		}
	}

	/// <summary>One line a key: its kind, the key and the value, tab separated.</summary>
	public static class PlayerPrefs
	{
		private static string s_sLoadedFrom;
		private static readonly Dictionary<string, string> s_pValues = new Dictionary<string, string>();

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Values()
		{
			if (s_sLoadedFrom != FilePath)
			{
				s_sLoadedFrom = FilePath;
				s_pValues.Clear();
				if (File.Exists(FilePath))
				{
					foreach (string sLine in File.ReadAllLines(FilePath))
					{
						string[] pFields = sLine.Split('\t', 2);
						s_pValues[pFields[0]] = pFields[1];
					}
				}
			}
			return s_pValues;
		}

		private static void Set(string sKey, string sValue)
		{
			Values()[sKey] = sValue;
			List<string> pLines = new List<string>();
			foreach (KeyValuePair<string, string> tPair in s_pValues)
				pLines.Add(tPair.Key + "\t" + tPair.Value);
			File.WriteAllLines(FilePath, pLines);
		}

		public static int GetInt(string sKey, int iDefault = 0)
		{
			return Values().TryGetValue("i:" + sKey, out string sValue) ? int.Parse(sValue) : iDefault;
		}

		public static void SetInt(string sKey, int iValue)
		{
			Set("i:" + sKey, iValue.ToString());
		}

		public static string GetString(string sKey)
		{
			return Values().TryGetValue("s:" + sKey, out string sValue) ? sValue : "";
		}

		public static void SetString(string sKey, string sValue)
		{
			Set("s:" + sKey, sValue);
		}
	}

	public static class Debug
	{
		public static void Log(object tMessage)
		{
			Console.Error.WriteLine(tMessage);
		}
	}
}
