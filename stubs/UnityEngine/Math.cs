// Plain stand-in for the Unity engine: vectors, quaternions, colours and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum Space { World, Self }

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static float Distance (Vector2 a, Vector2 b) { return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3 (a.x / f, a.y / f, a.z / f); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		const float Rad = (float)(180 / Math.PI);
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		static Quaternion Axis (float degrees, float ax, float ay, float az)
		{
			double h = degrees / Rad / 2, s = Math.Sin (h);
			return new Quaternion ((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos (h));
		}

		public static Quaternion Euler (float x, float y, float z) { return Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1); }
		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
				double ex = Math.Asin (Math.Max (-1, Math.Min (1, -m12))), ey, ez;
				if (Math.Abs (m12) < 0.99999f) {
					ey = Math.Atan2 (m02, m22);
					ez = Math.Atan2 (m10, m11);
				} else {
					ey = Math.Atan2 (-m20, m00);
					ez = 0;
				}
				return new Vector3 (Wrap (ex), Wrap (ey), Wrap (ez));
			}
		}

		static float Wrap (double radians)
		{
			float d = (float)(radians * Rad) % 360;
			if (d < 0) d += 360;
			return d >= 359.9999f ? 0 : d + 0f;
		}

		public static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static float Angle (Quaternion a, Quaternion b) { return (float)(Math.Acos (Math.Min (Math.Abs (Dot (a, b)), 1)) * 2 * Rad); }

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle (from, to);
			if (angle < 1e-4f) return to;
			float t = Math.Min (1, maxDegreesDelta / angle);
			if (Dot (from, to) < 0) to = new Quaternion (-to.x, -to.y, -to.z, -to.w);
			double theta = Math.Acos (Math.Min (Dot (from, to), 1)), s = Math.Sin (theta);
			float a = s < 1e-6 ? 1 - t : (float)(Math.Sin ((1 - t) * theta) / s), b = s < 1e-6 ? t : (float)(Math.Sin (t * theta) / s);
			return new Quaternion (a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude < 0.5f) return identity;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.magnitude < 0.5f) r = new Vector3 (1, 0, 0);
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color operator * (Color c, float f) { return new Color (c.r * f, c.g * f, c.b * f, c.a * f); }
		public static Color Lerp (Color x, Color y, float t)
		{
			t = Math.Max (0, Math.Min (1, t));
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Max (0, Math.Min (1, t)); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static float Range (float min, float max) { return min + (max - min) * random.Next (int.MaxValue) / (int.MaxValue - 1f); }
		public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		Vector3 localPos, localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint (localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale (parentTransform.lossyScale, localScl); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 q = localRot * Vector3.Scale (localScl, p) + localPos;
			return parentTransform == null ? q : parentTransform.TransformPoint (q);
		}

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 q = Quaternion.Inverse (localRot) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint (p)) - localPos);
			return new Vector3 (q.x / localScl.x, q.y / localScl.y, q.z / localScl.z);
		}

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Detach ();
			parentTransform = p;
			if (p != null) p.children.Add (this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScl = new Vector3 (scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
		}

		internal void Detach ()
		{
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = null;
		}

		public void Translate (Vector3 v, Space space = Space.Self) { position += space == Space.Self ? rotation * v : v; }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }

		public void Rotate (Vector3 euler, Space space = Space.Self)
		{
			Quaternion q = Quaternion.Euler (euler);
			if (space == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain field with no link to the transform, so setting it moves neither localPosition
		/// nor position, unlike Unity, where anchoredPosition is a property that repositions the
		/// RectTransform.
		/// </summary>
		public Vector2 anchoredPosition;
	}
}
