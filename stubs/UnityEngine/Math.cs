// Stand-in for the Unity engine's math and Transform: vectors, quaternions (degrees, the engine's
// Z-X-Y Euler order, Y up, Z forward), Mathf, Random, and a Transform that composes its parents'
// position, rotation and scale. Only what the game's scripts and the player call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		internal static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		internal static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		internal float magnitude => (float)Math.Sqrt(Dot(this, this));
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		internal static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360;
			var s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}
		public static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
		public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
		// Turns Z toward the direction, keeping Y up.
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward / forward.magnitude;
			return Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static Vector3 insideUnitSphere
		{
			get
			{
				var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				return v.magnitude <= 1 ? v : insideUnitSphere;
			}
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => _parent ? _parent.TransformPoint(localPosition) : localPosition;
			set => localPosition = _parent ? _parent.InverseTransformPoint(value) : value;
		}
		public Quaternion rotation
		{
			get => _parent ? _parent.rotation * localRotation : localRotation;
			set => localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value;
		}
		Vector3 lossyScale => _parent ? Vector3.Scale(_parent.lossyScale, localScale) : localScale;

		// Keeps the world position, rotation and scale.
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
				localScale = _parent ? Vector3.Divide(s, _parent.lossyScale) : s;
				Engine.Sync(gameObject);
			}
		}
		internal void SetParent(Transform value)
		{
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			var q = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return _parent ? _parent.TransformPoint(q) : q;
		}
		Vector3 InverseTransformPoint(Vector3 p)
		{
			var q = _parent ? _parent.InverseTransformPoint(p) : p;
			return Vector3.Divide(Quaternion.Inverse(localRotation) * (q - localPosition), localScale);
		}
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.magnitude > 0)
				rotation = Quaternion.LookRotation(d);
		}
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
	}
}
