// Stand-in for the game engine's scripting API (UnityEngine), not the engine: components,
// MonoBehaviour with its coroutines, and Transform (translation only).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_tGameObject;

		public GameObject gameObject { get { return m_tGameObject; } }

		public Transform transform { get { return m_tGameObject.transform; } }

		public override string name { get { return m_tGameObject.name; } set { m_tGameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return m_tGameObject.GetComponent<T>();
		}

		public void SendMessage(string sMethodName, SendMessageOptions eOptions)
		{
			m_tGameObject.SendMessage(sMethodName, eOptions);
		}
	}

	public class Behaviour : Component
	{
	}

	/// <summary>
	/// Awake, Start, Update, OnGUI and OnLevelWasLoaded are found by name, private ones too, and called
	/// by the host's frames.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken;
		internal bool m_bStarted;

		/// <summary>Runs the method to its first yield at once; the host's frames resume it.</summary>
		public Coroutine StartCoroutine(string sMethodName)
		{
			Coroutine tCoroutine = new Coroutine();
			tCoroutine.m_tOwner = this;
			tCoroutine.m_sName = sMethodName;
			tCoroutine.m_pRoutine = (IEnumerator)EngineHost.Invoke(this, sMethodName, new object[0]);
			if (EngineHost.Step(tCoroutine))
				EngineHost.s_pCoroutines.Add(tCoroutine);
			return tCoroutine;
		}

		/// <summary>Stops every running coroutine of that name on this behaviour.</summary>
		public void StopCoroutine(string sMethodName)
		{
			foreach (Coroutine tCoroutine in EngineHost.s_pCoroutines)
			{
				if (tCoroutine.m_tOwner == this && tCoroutine.m_sName == sMethodName)
					tCoroutine.m_bStopped = true;
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_tOwner;
		internal string m_sName;
		internal IEnumerator m_pRoutine;
		internal double m_dResumeTime;
		internal int m_iYieldFrame;
		internal bool m_bStopped;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_fSeconds;

		public WaitForSeconds(float fSeconds)
		{
			m_fSeconds = fSeconds;
		}
	}

	/// <summary>
	/// A child follows its parent's translation; scale is the object's own. Enumerates its children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_pChildren = new List<Transform>();
		internal Vector3 m_tLocalPosition;
		private Transform m_tParent;

		public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

		public Vector3 position
		{
			get { return m_tParent == null ? m_tLocalPosition : m_tParent.position + m_tLocalPosition; }
			set { m_tLocalPosition = m_tParent == null ? value : value - m_tParent.position; }
		}

		/// <summary>Keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get { return m_tParent; }
			set
			{
				Vector3 tPosition = position;
				if (m_tParent != null)
					m_tParent.m_pChildren.Remove(this);
				m_tParent = value;
				if (value != null)
					value.m_pChildren.Add(this);
				position = tPosition;
			}
		}

		public void Translate(Vector3 tTranslation)
		{
			m_tLocalPosition = m_tLocalPosition + tTranslation;
		}

		public void Translate(float fX, float fY, float fZ)
		{
			Translate(new Vector3(fX, fY, fZ));
		}

		public IEnumerator GetEnumerator()
		{
			return m_pChildren.ToArray().GetEnumerator();
		}
	}
}
