// Stand-in for Unity's value types, attributes and the plain components that the scripts touch (no renderer or audio device here).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// identity here is a default struct with no components, unlike Unity, where it is the
		/// quaternion (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1)
		{
		}

		public static Color black
		{
			get { return new Color(0, 0, 0); }
		}

		public static Color white
		{
			get { return new Color(1, 1, 1); }
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum KeyCode
	{
		Return, Escape, Minus, Period, Alpha0, Semicolon, Equals, Quote, LeftBracket, RightBracket,
		A, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
	}

	public enum RuntimePlatform
	{
		OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android, LinuxPlayer,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type;

		public RequireComponent(Type requiredComponent)
		{
			m_Type = requiredComponent;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Camera : Component
	{
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f);
	}

	public class AudioListener : Component
	{
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Stop has an empty body in this stub, whereas in Unity it stops the clip the source is
		/// playing.
		/// </summary>
		public void Stop()
		{
		}
	}

	public class CanvasRenderer : Component
	{
	}
}
