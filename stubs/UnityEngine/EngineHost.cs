// Stand-in for the game engine (UnityEngine), not the engine: the one host-facing class. A console
// player or a test registers the screens by name in build order and the prefabs by path, loads the
// first screen, and runs frames with the touches and keys it gives. The engine's own part, frames,
// level loads, messages and copies, lives here too.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		private static readonly List<string> s_pLevelNames = new List<string>();
		private static readonly List<Action> s_pLevelBuilders = new List<Action>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> s_pMethods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly Dictionary<string, GameObject> s_pPrefabs = new Dictionary<string, GameObject>();
		internal static readonly List<GameObject> s_pScene = new List<GameObject>();
		internal static readonly List<GameObject> s_pDestroyQueue = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_pPendingAwake = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_pCoroutines = new List<Coroutine>();
		internal static bool s_bBuildingScene;
		internal static bool s_bBuildingPrefab;
		internal static string s_sLevelToLoad;
		private static int s_iFrame;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>The on-screen keyboard opened last, whose text the host types.</summary>
		public static TouchScreenKeyboard Keyboard { get; internal set; }

		/// <summary>Names of the clips started; the host empties it when it has shown them.</summary>
		public static readonly List<string> PlayedClips = new List<string>();

		public static string LoadedLevelName { get { return s_pLevelNames[Application.loadedLevel]; } }

		public static IList<GameObject> SceneObjects { get { return s_pScene.AsReadOnly(); } }

		public static void Configure(int iWidth, int iHeight, SystemLanguage eLanguage, string sDataPath)
		{
			Screen.width = iWidth;
			Screen.height = iHeight;
			Application.systemLanguage = eLanguage;
			Application.persistentDataPath = sDataPath;
			System.IO.Directory.CreateDirectory(sDataPath);
		}

		/// <summary>Screens are numbered in the order they are registered, as in a build.</summary>
		public static void RegisterLevel(string sName, Action pBuilder)
		{
			int iIndex = s_pLevelNames.IndexOf(sName);
			if (iIndex < 0)
			{
				s_pLevelNames.Add(sName);
				s_pLevelBuilders.Add(pBuilder);
			}
			else
				s_pLevelBuilders[iIndex] = pBuilder;
		}

		/// <summary>The objects the builder makes stay out of the scene; Instantiate copies them in.</summary>
		public static void RegisterPrefab(string sPath, Func<GameObject> pBuilder)
		{
			s_bBuildingPrefab = true;
			try
			{
				s_pPrefabs[sPath] = pBuilder();
			}
			finally
			{
				s_bBuildingPrefab = false;
			}
		}

		/// <summary>Starts the program afresh: every object, even a kept one, goes, and time restarts.</summary>
		public static void LoadFirstLevel(string sName)
		{
			foreach (GameObject tObject in s_pScene.ToArray())
				DestroyNow(tObject);
			s_pDestroyQueue.Clear();
			s_pCoroutines.Clear();
			PlayedClips.Clear();
			Keyboard = null;
			QuitRequested = false;
			Time.s_dTime = 0.0;
			s_iFrame = 0;
			Camera.main.backgroundColor = Color.black;
			Input.Set(null, null);
			Load(sName);
		}

		/// <summary>
		/// One frame: Start for new components, Update, coroutines, OnGUI, the destroys, then the level
		/// that was asked for.
		/// </summary>
		public static void RunFrame(float fDeltaTime, Touch[] pTouches = null, KeyCode[] pKeys = null)
		{
			Input.Set(pTouches, pKeys);
			Time.deltaTime = fDeltaTime;
			Time.s_dTime += fDeltaTime;
			++s_iFrame;

			foreach (MonoBehaviour tBehaviour in Behaviours())
			{
				if (IsLive(tBehaviour) && !tBehaviour.m_bStarted)
				{
					tBehaviour.m_bStarted = true;
					Call(tBehaviour, "Start");
				}
			}
			foreach (MonoBehaviour tBehaviour in Behaviours())
			{
				if (IsLive(tBehaviour) && tBehaviour.m_bStarted)
					Call(tBehaviour, "Update");
			}
			foreach (Coroutine tCoroutine in s_pCoroutines.ToArray())
			{
				if (tCoroutine.m_bStopped || !IsLive(tCoroutine.m_tOwner))
					s_pCoroutines.Remove(tCoroutine);
				else if (tCoroutine.m_iYieldFrame < s_iFrame && Time.s_dTime >= tCoroutine.m_dResumeTime - 1e-6 && !Step(tCoroutine))
					s_pCoroutines.Remove(tCoroutine);
			}
			foreach (MonoBehaviour tBehaviour in Behaviours())
			{
				if (IsLive(tBehaviour) && tBehaviour.m_bStarted)
					Call(tBehaviour, "OnGUI");
			}
			FlushDestroys();
			if (s_sLevelToLoad != null)
				Load(s_sLevelToLoad);
		}

		/// <summary>Every object not kept goes; the new screen is built, then Awake, then OnLevelWasLoaded everywhere.</summary>
		private static void Load(string sName)
		{
			s_sLevelToLoad = null;
			int iIndex = s_pLevelNames.IndexOf(sName);
			if (iIndex < 0)
				throw new ArgumentException("Level not registered: " + sName);
			foreach (GameObject tObject in s_pScene.ToArray())
			{
				if (!Root(tObject).m_bKept)
					DestroyNow(tObject);
			}
			Application.loadedLevel = iIndex;
			s_bBuildingScene = true;
			try
			{
				s_pLevelBuilders[iIndex]();
			}
			finally
			{
				s_bBuildingScene = false;
			}
			MonoBehaviour[] pPending = s_pPendingAwake.ToArray();
			s_pPendingAwake.Clear();
			foreach (MonoBehaviour tBehaviour in pPending)
			{
				if (!tBehaviour.m_bDestroyed && tBehaviour.gameObject.activeInHierarchy)
					Awake(tBehaviour);
			}
			foreach (MonoBehaviour tBehaviour in Behaviours())
			{
				if (IsLive(tBehaviour))
					Call(tBehaviour, "OnLevelWasLoaded", iIndex);
			}
			FlushDestroys();
		}

		private static GameObject Root(GameObject tObject)
		{
			return tObject.transform.parent == null ? tObject : Root(tObject.transform.parent.gameObject);
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> pBehaviours = new List<MonoBehaviour>();
			foreach (GameObject tObject in s_pScene)
			{
				foreach (Component tComponent in tObject.m_pComponents)
				{
					if (tComponent is MonoBehaviour tBehaviour)
						pBehaviours.Add(tBehaviour);
				}
			}
			return pBehaviours;
		}

		private static bool IsLive(MonoBehaviour tBehaviour)
		{
			return !tBehaviour.m_bDestroyed && tBehaviour.m_bAwoken && tBehaviour.gameObject.activeInHierarchy;
		}

		internal static void Awake(MonoBehaviour tBehaviour)
		{
			if (!tBehaviour.m_bAwoken)
			{
				tBehaviour.m_bAwoken = true;
				Call(tBehaviour, "Awake");
			}
		}

		internal static void AwakeTree(GameObject tObject)
		{
			if (!tObject.activeInHierarchy)
				return;
			foreach (Component tComponent in tObject.m_pComponents.ToArray())
			{
				if (tComponent is MonoBehaviour tBehaviour)
					Awake(tBehaviour);
			}
			foreach (Transform tChild in tObject.transform.m_pChildren.ToArray())
				AwakeTree(tChild.gameObject);
		}

		private static void FlushDestroys()
		{
			GameObject[] pQueue = s_pDestroyQueue.ToArray();
			s_pDestroyQueue.Clear();
			foreach (GameObject tObject in pQueue)
				DestroyNow(tObject);
		}

		private static void DestroyNow(GameObject tObject)
		{
			if (tObject.m_bDestroyed)
				return;
			tObject.m_bDestroyed = true;
			foreach (Component tComponent in tObject.m_pComponents)
				tComponent.m_bDestroyed = true;
			s_pScene.Remove(tObject);
			foreach (Transform tChild in tObject.transform.m_pChildren.ToArray())
				DestroyNow(tChild.gameObject);
		}

		/// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
		internal static bool Step(Coroutine tCoroutine)
		{
			if (!tCoroutine.m_pRoutine.MoveNext())
				return false;
			// A wait counts from the start of the frame it was asked in.
			WaitForSeconds tWait = tCoroutine.m_pRoutine.Current as WaitForSeconds;
			tCoroutine.m_dResumeTime = tWait == null ? 0.0 : Time.s_dTime - Time.deltaTime + tWait.m_fSeconds;
			tCoroutine.m_iYieldFrame = s_iFrame;
			return true;
		}

		private static MethodInfo FindMethod(Type tType, string sName, int iArgs)
		{
			if (s_pMethods.TryGetValue((tType, sName, iArgs), out MethodInfo tFound))
				return tFound;
			for (Type tDeclaring = tType; tFound == null && tDeclaring != typeof(MonoBehaviour) && tDeclaring != null; tDeclaring = tDeclaring.BaseType)
			{
				foreach (MethodInfo tMethod in tDeclaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (tMethod.Name == sName && tMethod.GetParameters().Length == iArgs)
						tFound = tMethod;
				}
			}
			s_pMethods[(tType, sName, iArgs)] = tFound;
			return tFound;
		}

		internal static object Invoke(MonoBehaviour tBehaviour, string sName, object[] pArgs)
		{
			MethodInfo tMethod = FindMethod(tBehaviour.GetType(), sName, pArgs.Length);
			if (tMethod == null)
				throw new MissingMethodException(tBehaviour.GetType().Name, sName);
			try
			{
				return tMethod.Invoke(tBehaviour, pArgs);
			}
			catch (TargetInvocationException tException)
			{
				ExceptionDispatchInfo.Capture(tException.InnerException).Throw();
				throw;
			}
		}

		private static void Call(MonoBehaviour tBehaviour, string sName, params object[] pArgs)
		{
			if (FindMethod(tBehaviour.GetType(), sName, pArgs.Length) != null)
				Invoke(tBehaviour, sName, pArgs);
		}

		/// <summary>Calls the method on every script of an active object; a missing one is silent only with DontRequireReceiver.</summary>
		internal static void SendMessage(GameObject tObject, string sName, object[] pArgs, SendMessageOptions eOptions)
		{
			if (!tObject.activeInHierarchy)
				return;
			bool bReceived = false;
			foreach (Component tComponent in tObject.m_pComponents.ToArray())
			{
				if (tComponent is MonoBehaviour tBehaviour && FindMethod(tBehaviour.GetType(), sName, pArgs.Length) != null)
				{
					Invoke(tBehaviour, sName, pArgs);
					bReceived = true;
				}
			}
			if (!bReceived && eOptions == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + sName + " has no receiver on " + tObject.name);
		}

		/// <summary>
		/// Copies the GameObject with its children and components into the scene. Built-in components
		/// keep all their values, scripts their public fields; references into the copied tree point at
		/// the copies. Awake then runs on the copies.
		/// </summary>
		internal static GameObject Clone(GameObject tSource)
		{
			Dictionary<Object, Object> pCopies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject tCopy = CopyTree(tSource, null, pCopies);
			foreach (KeyValuePair<Object, Object> tPair in pCopies)
			{
				if (tPair.Key is Component && !(tPair.Key is Transform))
					CopyFields(tPair.Key, tPair.Value, pCopies);
			}
			AwakeTree(tCopy);
			return tCopy;
		}

		private static GameObject CopyTree(GameObject tSource, Transform tParent, Dictionary<Object, Object> pCopies)
		{
			GameObject tCopy = new GameObject(tSource.name);
			tCopy.tag = tSource.tag;
			tCopy.m_bActiveSelf = tSource.m_bActiveSelf;
			tCopy.transform.parent = tParent;
			tCopy.transform.m_tLocalPosition = tSource.transform.m_tLocalPosition;
			tCopy.transform.localScale = tSource.transform.localScale;
			pCopies[tSource] = tCopy;
			pCopies[tSource.transform] = tCopy.transform;
			foreach (Component tComponent in tSource.m_pComponents)
			{
				if (tComponent is Transform)
					continue;
				Component tComponentCopy = (Component)Activator.CreateInstance(tComponent.GetType());
				tComponentCopy.m_tGameObject = tCopy;
				tCopy.m_pComponents.Add(tComponentCopy);
				pCopies[tComponent] = tComponentCopy;
			}
			foreach (Transform tChild in tSource.transform.m_pChildren)
				CopyTree(tChild.gameObject, tCopy.transform, pCopies);
			return tCopy;
		}

		private static void CopyFields(Object tSource, Object tCopy, Dictionary<Object, Object> pCopies)
		{
			for (Type tType = tSource.GetType(); tType != typeof(MonoBehaviour) && tType != typeof(Behaviour) && tType != typeof(Component); tType = tType.BaseType)
			{
				bool bBuiltIn = tType.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo tField in tType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (bBuiltIn || tField.IsPublic)
					{
						object tValue = tField.GetValue(tSource);
						tField.SetValue(tCopy, tValue is Object tObject && pCopies.TryGetValue(tObject, out Object tInTree) ? tInTree : tValue);
					}
				}
			}
		}
	}
}
