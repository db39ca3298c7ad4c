// Stand-in for the Unity engine's values, assets and physics, from the game's calls: not Unity. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine;

public struct Vector2
{
	/// <summary>
	/// The arguments are dropped, so every Vector2 holds nothing here, unlike Unity, where x and y
	/// are kept.
	/// </summary>
	public Vector2(float x, float y)
	{
	}
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

	public static Vector3 zero => new Vector3();
	public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
	/// <summary>
	/// A zero vector gives NaN parts here (zero times 1/0), where Unity returns a zero vector.
	/// </summary>
	public Vector3 normalized => this * (1f / magnitude);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
}

public struct Quaternion
{
	public float x, y, z, w;

	public Quaternion(double x, double y, double z, double w) => (this.x, this.y, this.z, this.w) = ((float)x, (float)y, (float)z, (float)w);

	public static Quaternion Euler(float x, float y, float z)
	{
		double half = Math.PI / 360, cx = Math.Cos(x * half), sx = Math.Sin(x * half), cy = Math.Cos(y * half), sy = Math.Sin(y * half), cz = Math.Cos(z * half), sz = Math.Sin(z * half);
		return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
	}

	public static float Angle(Quaternion a, Quaternion b) => (float)(Math.Acos(Math.Min(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 1f)) * 360 / Math.PI);
}

public struct Color
{
	public float r, g, b, a;

	public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public struct Rect
{
	/// <summary>
	/// Unity's Rect keeps its position and size; this stub drops them.
	/// </summary>
	public Rect(float x, float y, float width, float height)
	{
	}
}

public static class Mathf
{
	public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
}

public class Material : Object
{
	private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

	public void SetColor(string propertyName, Color color) => _colors[propertyName] = color;

	public Color GetColor(string propertyName) => _colors[propertyName];
}

public enum TextureFormat
{
	ARGB32
}

public class Texture2D : Object
{
	public int width, height;

	public Texture2D(int width, int height, TextureFormat format, bool mipChain) => (this.width, this.height) = (width, height);
}

public class Sprite : Object
{
	/// <summary>
	/// The sprite ignores the texture, rect and pivot, which Unity's Sprite.Create builds from.
	/// </summary>
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
	public AudioClip clip;
	public bool isPlaying { get; private set; }

	public void Play() => isPlaying = true;
}

public class Camera : Behaviour
{
	public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
}

public class Rigidbody : Component
{
	public Vector3 velocity;
}

// A real HTTP GET, through http_proxy where it is set; an image's size is read from its PNG header.
public class WWW : IDisposable
{
	private static readonly HttpClient Client = new HttpClient();
	private byte[] _bytes = [];
	public string error;

	public WWW(string url)
	{
		try
		{
			_bytes = Client.GetByteArrayAsync(url).Result;
		}
		catch (Exception e)
		{
			error = e.Message;
		}
	}

	public string text => Encoding.UTF8.GetString(_bytes);
	public Texture2D texture => new Texture2D(PngSize(16), PngSize(20), TextureFormat.ARGB32, false);

	public void LoadImageIntoTexture(Texture2D target) => (target.width, target.height) = (PngSize(16), PngSize(20));

	public void Dispose()
	{
	}

	private int PngSize(int offset) => _bytes[offset] << 24 | _bytes[offset + 1] << 16 | _bytes[offset + 2] << 8 | _bytes[offset + 3];
}
