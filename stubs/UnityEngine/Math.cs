// Stand-in for the game engine's scripting API (UnityEngine), not the engine: vectors, colours,
// rectangles, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float fX, float fY)
		{
			x = fX;
			y = fY;
		}

		public static Vector2 zero { get { return new Vector2(0.0f, 0.0f); } }

		public static implicit operator Vector2(Vector3 tVector)
		{
			return new Vector2(tVector.x, tVector.y);
		}

		public static implicit operator Vector3(Vector2 tVector)
		{
			return new Vector3(tVector.x, tVector.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float fX, float fY, float fZ = 0.0f)
		{
			x = fX;
			y = fY;
			z = fZ;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 tA, Vector3 tB)
		{
			return new Vector3(tA.x + tB.x, tA.y + tB.y, tA.z + tB.z);
		}

		public static Vector3 operator -(Vector3 tA, Vector3 tB)
		{
			return new Vector3(tA.x - tB.x, tA.y - tB.y, tA.z - tB.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float fR, float fG, float fB, float fA = 1.0f)
		{
			r = fR;
			g = fG;
			b = fB;
			a = fA;
		}

		public static Color black { get { return new Color(0.0f, 0.0f, 0.0f); } }
		public static Color white { get { return new Color(1.0f, 1.0f, 1.0f); } }
		public static Color red { get { return new Color(1.0f, 0.0f, 0.0f); } }
		public static Color green { get { return new Color(0.0f, 1.0f, 0.0f); } }

		public static Color Lerp(Color tA, Color tB, float fT)
		{
			return new Color(Mathf.Lerp(tA.r, tB.r, fT), Mathf.Lerp(tA.g, tB.g, fT), Mathf.Lerp(tA.b, tB.b, fT), Mathf.Lerp(tA.a, tB.a, fT));
		}
	}

	/// <summary>Setting an edge keeps the opposite edge where it was.</summary>
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float fX, float fY, float fWidth, float fHeight)
		{
			x = fX;
			y = fY;
			width = fWidth;
			height = fHeight;
		}

		public float xMin { get { return x; } set { width += x - value; x = value; } }
		public float xMax { get { return x + width; } set { width = value - x; } }
		public float yMin { get { return y; } set { height += y - value; y = value; } }
		public float yMax { get { return y + height; } set { height = value - y; } }

		public bool Contains(Vector2 tPoint)
		{
			return tPoint.x >= xMin && tPoint.x < xMax && tPoint.y >= yMin && tPoint.y < yMax;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float Lerp(float fA, float fB, float fT)
		{
			return fA + (fB - fA) * Math.Clamp(fT, 0.0f, 1.0f);
		}
	}

	public static class Random
	{
		private static System.Random s_tRandom = new System.Random();

		public static void InitState(int iSeed)
		{
			// A seed gives other numbers here than in Unity, since System.Random draws them.
			s_tRandom = new System.Random(iSeed);
		}

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int iMin, int iMax)
		{
			// A minimum above the maximum makes System.Random throw here, while Unity returns a
			// value without throwing.
			return s_tRandom.Next(iMin, iMax);
		}
	}
}
