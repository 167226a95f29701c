// Stand-in for the game engine's scripting API (UnityEngine), not the engine: GameObject, its
// components, activation, lookup by name and tag, and SendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> m_pComponents = new List<Component>();
		internal bool m_bActiveSelf = true;
		internal bool m_bKept;
		internal readonly bool m_bInScene;
		private readonly Transform m_tTransform;

		public string tag = "Untagged";

		public GameObject(string sName)
		{
			name = sName;
			m_tTransform = new Transform();
			m_tTransform.m_tGameObject = this;
			m_pComponents.Add(m_tTransform);
			// A prefab built by the host stays out of the scene.
			m_bInScene = !EngineHost.s_bBuildingPrefab;
			if (m_bInScene)
				EngineHost.s_pScene.Add(this);
		}

		public Transform transform { get { return m_tTransform; } }

		public bool activeSelf { get { return m_bActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return m_bActiveSelf && (m_tTransform.parent == null || m_tTransform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Awake of components that waited for the activation runs now.</summary>
		public void SetActive(bool bActive)
		{
			m_bActiveSelf = bActive;
			if (bActive && m_bInScene && !EngineHost.s_bBuildingScene)
				EngineHost.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T tComponent = new T();
			tComponent.m_tGameObject = this;
			m_pComponents.Add(tComponent);
			if (tComponent is MonoBehaviour tBehaviour && m_bInScene)
			{
				if (EngineHost.s_bBuildingScene)
					EngineHost.s_pPendingAwake.Add(tBehaviour);
				else if (activeInHierarchy)
					EngineHost.Awake(tBehaviour);
			}
			return tComponent;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component tComponent in m_pComponents)
			{
				if (tComponent is T tFound)
					return tFound;
			}
			return null;
		}

		/// <summary>Looks at this object first, then its children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			// This stub also searches inactive children, while Unity's GetComponentInChildren
			// skips inactive objects by default.
			T tFound = GetComponent<T>();
			for (int i = 0; tFound == null && i < m_tTransform.m_pChildren.Count; ++i)
				tFound = m_tTransform.m_pChildren[i].gameObject.GetComponentInChildren<T>();
			return tFound;
		}

		public static GameObject Find(string sName)
		{
			foreach (GameObject tObject in EngineHost.s_pScene)
			{
				if (tObject.name == sName && tObject.activeInHierarchy)
					return tObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string sTag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return EngineHost.s_pScene.FindAll(tObject => tObject.tag == sTag && tObject.activeInHierarchy).ToArray();
		}

		public void SendMessage(string sMethodName, SendMessageOptions eOptions)
		{
			EngineHost.SendMessage(this, sMethodName, new object[0], eOptions);
		}

		public void SendMessage(string sMethodName, object tValue, SendMessageOptions eOptions)
		{
			EngineHost.SendMessage(this, sMethodName, new object[] { tValue }, eOptions);
		}
	}
}
