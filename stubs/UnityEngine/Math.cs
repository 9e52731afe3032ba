/*
 * Stand-in for the Unity engine (not Unity): vectors, rotations, colours, bounds and the random
 * source, as far as the game calls them.
 */
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", this.x, this.y, this.z); }
	}

	/// <summary>A real quaternion; Euler turns about z, then x, then y, in degrees.</summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			double h = Math.PI / 360.0;
			double cx = Math.Cos(x * h), sx = Math.Sin(x * h);
			double cy = Math.Cos(y * h), sy = Math.Sin(y * h);
			double cz = Math.Cos(z * h), sz = Math.Sin(z * h);
			return new Quaternion(
				(float)(sx * cy * cz + cx * sy * sz),
				(float)(cx * sy * cz - sx * cy * sz),
				(float)(cx * cy * sz - sx * sy * cz),
				(float)(cx * cy * cz + sx * sy * sz));
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		/// <summary>Hue, saturation and value from 0 to 1.</summary>
		public static Color HSVToRGB(float H, float S, float V)
		{
			float h = (H - (float)Math.Floor(H)) * 6f;
			int sector = (int)h;
			float f = h - sector;
			float p = V * (1f - S), q = V * (1f - S * f), t = V * (1f - S * (1f - f));
			switch (sector)
			{
				case 0: return new Color(V, t, p);
				case 1: return new Color(q, V, p);
				case 2: return new Color(p, V, t);
				case 3: return new Color(p, q, V);
				case 4: return new Color(t, p, V);
				default: return new Color(V, p, q);
			}
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", this.r, this.g, this.b, this.a); }
	}

	public struct Bounds
	{
		public Vector3 size;

		public Bounds(Vector3 size) { this.size = size; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// NextDouble stays below 1, whereas Unity's Random.value can return exactly 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		/// <summary>
		/// A seed replays the same sequence here, but not the numbers Unity gives for that seed.
		/// </summary>
		public static void InitState(int seed) { generator = new System.Random(seed); }
	}
}
