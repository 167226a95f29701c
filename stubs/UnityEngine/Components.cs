// Stand-in for the game engine's scripting API (UnityEngine), not the engine and no renderer: the
// built-in components and assets hold their values; the host's player prints them.
namespace UnityEngine
{
	public class Texture : Object { }

	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>The stand-in camera is not in any scene; its world space is the viewport.</summary>
	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();

		public Color backgroundColor = Color.black;

		public Vector3 ScreenToWorldPoint(Vector3 tPosition)
		{
			return new Vector3(tPosition.x / Screen.width, tPosition.y / Screen.height, tPosition.z);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public Font font;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>The pixel rect centred on the position times the screen, sized localScale times the screen.</summary>
		public Rect GetScreenRect()
		{
			Vector3 tPosition = transform.position;
			Vector3 tScale = transform.localScale;
			return new Rect((tPosition.x - tScale.x / 2.0f) * Screen.width, (tPosition.y - tScale.y / 2.0f) * Screen.height,
				tScale.x * Screen.width, tScale.y * Screen.height);
		}
	}

	/// <summary>Plays nothing: a clip counts as playing for its length of game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		private double m_dEndTime = -1.0;

		public bool isPlaying { get { return Time.s_dTime < m_dEndTime; } }

		public void Play()
		{
			m_dEndTime = Time.s_dTime + clip.length;
			EngineHost.PlayedClips.Add(clip.name + (mute ? " (muted)" : ""));
		}

		public void Stop()
		{
			m_dEndTime = -1.0;
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
	}

	public enum TouchScreenKeyboardType { Default }

	/// <summary>The host types the text of the keyboard opened last.</summary>
	public class TouchScreenKeyboard
	{
		public string text;

		public static TouchScreenKeyboard Open(string sText, TouchScreenKeyboardType eType, bool bAutocorrection, bool bMultiline, bool bSecure, bool bAlert, string sPlaceholder)
		{
			EngineHost.Keyboard = new TouchScreenKeyboard { text = sText };
			return EngineHost.Keyboard;
		}
	}
}
