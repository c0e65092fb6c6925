// A stand-in for the Unity engine: vectors, rotations, colours and maths; System.Numerics does the work.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z)
		{
		}

		internal N.Vector3 numerics { get { return new N.Vector3 (x, y, z); } }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return numerics.Length (); } }

		public float this [int index] {
			get { return numerics [index]; }
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return N.Vector3.Distance (a.numerics, b.numerics);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.numerics + b.numerics);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.numerics - b.numerics);
		}

		public static Vector3 operator - (Vector3 a)
		{
			return new Vector3 (-a.numerics);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.numerics * d);
		}

		public static Vector3 operator * (float d, Vector3 a)
		{
			return a * d;
		}

		public static Vector3 operator / (Vector3 a, float d)
		{
			return new Vector3 (a.numerics / d);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		const float Deg2Rad = (float)Math.PI / 180;
		internal N.Quaternion numerics;

		internal Quaternion (N.Quaternion q)
		{
			numerics = q;
		}

		public static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			return new Quaternion (N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis.numerics), angle * Deg2Rad));
		}

		/// <summary>
		/// The rotation that turns the z axis to forward, keeping y up; a zero forward gives identity.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			if (forward.magnitude < 1e-6f)
				return identity;
			N.Vector3 z = N.Vector3.Normalize (forward.numerics);
			N.Vector3 x = N.Vector3.Cross (N.Vector3.UnitY, z);
			x = x.Length () < 1e-6f ? N.Vector3.UnitX : N.Vector3.Normalize (x);
			N.Vector3 y = N.Vector3.Cross (z, x);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion (N.Quaternion.Slerp (a.numerics, b.numerics, Mathf.Clamp (t, 0, 1)));
		}

		public static Quaternion Inverse (Quaternion rotation)
		{
			return new Quaternion (N.Quaternion.Inverse (rotation.numerics));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.numerics * b.numerics);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			return new Vector3 (N.Vector3.Transform (point.numerics, rotation.numerics));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color yellow { get { return new Color (1, 1, 0, 1); } }

		/// <summary>
		/// 0 red, 1 green, 2 blue, 3 alpha.
		/// </summary>
		public float this [int index] {
			get { return index == 0 ? r : index == 1 ? g : index == 2 ? b : index == 3 ? a : throw new IndexOutOfRangeException (); }
			set {
				switch (index) {
				case 0: r = value; break;
				case 1: g = value; break;
				case 2: b = value; break;
				case 3: a = value; break;
				default: throw new IndexOutOfRangeException ();
				}
			}
		}
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp (t, 0, 1);
		}

		public static int RoundToInt (float f)
		{
			return (int)Math.Round (f);
		}

		public static float Clamp (float value, float min, float max)
		{
			// Math.Clamp throws when min is greater than max, while Unity's Mathf.Clamp returns a
			// value without throwing.
			return Math.Clamp (value, min, max);
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		/// <summary>
		/// NextDouble gives values from 0 up to but never 1, while Unity's Random.value can also
		/// return 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble (); } }
	}
}
