// Stand-in for the game engine's scripting API (UnityEngine), not the engine: objects, their
// destruction at the end of the frame, DontDestroyOnLoad and Instantiate.
namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;
		private string m_sName;

		public virtual string name { get { return m_sName; } set { m_sName = value; } }

		/// <summary>Takes effect at the end of the frame; null is ignored.</summary>
		public static void Destroy(Object tObject)
		{
			if (tObject != null)
				EngineHost.s_pDestroyQueue.Add((GameObject)tObject);
		}

		public static void DontDestroyOnLoad(Object tObject)
		{
			((GameObject)tObject).m_bKept = true;
		}

		/// <summary>Deep-copies a GameObject with its children and components into the scene.</summary>
		public static T Instantiate<T>(T tOriginal) where T : Object
		{
			return (T)(Object)EngineHost.Clone((GameObject)(Object)tOriginal);
		}

		private static bool IsNull(Object tObject)
		{
			return ReferenceEquals(tObject, null) || tObject.m_bDestroyed;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object tA, Object tB)
		{
			return IsNull(tA) ? IsNull(tB) : !IsNull(tB) && ReferenceEquals(tA, tB);
		}

		public static bool operator !=(Object tA, Object tB)
		{
			return !(tA == tB);
		}

		public override bool Equals(object tOther)
		{
			return tOther is Object tObject && this == tObject;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
