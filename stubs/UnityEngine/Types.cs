// Stand-in for the Unity engine (UnityEngine): vectors, assets and the components the scripts use.
// Nothing is drawn and no sound is heard; AudioSource only records what played.
using System.Linq;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// This stub's Quaternion holds no values, so identity is only its default. Unity's
		/// identity is the rotation (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public record struct Rect(float x, float y, float width, float height);

	public class Sprite : Object { }

	public class Shader : Object { }

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class BoxCollider : Behaviour { }

	public class AudioSource : Behaviour
	{
		bool playing;

		public void Play()
		{
			playing = true;
			Engine.soundsPlayed.Add(name);
		}

		public void Stop() { playing = false; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// These can be set here, whereas in Unity Screen.width and height are read-only.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	/// <summary>Orthographic only.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 1f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float pixelHeight = Screen.height * rect.height;
			float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
			Vector3 d = p - transform.position;
			return new Vector3(Screen.width * (rect.x + rect.width / 2) + d.x * pixelsPerUnit,
				Screen.height * rect.y + pixelHeight / 2 + d.y * pixelsPerUnit, d.z);
		}
	}
}
