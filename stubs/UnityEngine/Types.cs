// Stand-in for the Unity engine's values, assets and physics, written from the game's calls: not Unity. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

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

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3();
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this * (1f / magnitude);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion Euler(float x, float y, float z)
		{
			double half = Math.PI / 360, cx = Math.Cos(x * half), sx = Math.Sin(x * half), cy = Math.Cos(y * half), sy = Math.Sin(y * half), cz = Math.Cos(z * half), sz = Math.Sin(z * half);
			return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz), (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}

		public static float Angle(Quaternion a, Quaternion b)
		{
			var dot = Math.Min(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 1f);
			return (float)(Math.Acos(dot) * 360 / Math.PI);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max)
		{
			return Math.Max(min, Math.Min(max, value));
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color)
		{
			_colors[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			return _colors[propertyName];
		}
	}

	public enum TextureFormat
	{
		ARGB32
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture };
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class WWW : IDisposable
	{
		private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		private byte[] _bytes = new byte[0];

		public WWW(string url)
		{
			try
			{
				_bytes = Client.GetByteArrayAsync(url).Result;
			}
			catch (Exception)
			{
			}
		}

		public string text => Encoding.UTF8.GetString(_bytes);
		public Texture2D texture => new Texture2D(PngSize(16), PngSize(20), TextureFormat.ARGB32, false);

		public void LoadImageIntoTexture(Texture2D texture)
		{
			texture.width = PngSize(16);
			texture.height = PngSize(20);
		}

		public void Dispose()
		{
		}

		private int PngSize(int offset)
		{
			return _bytes[offset] << 24 | _bytes[offset + 1] << 16 | _bytes[offset + 2] << 8 | _bytes[offset + 3];
		}
	}
}
