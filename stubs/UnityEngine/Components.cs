// Stands in for the Unity engine: rendering, physics and sound components, and their assets.
// Nothing is drawn or heard: materials keep their texture, and played sounds are recorded.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public class AudioClip : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);

		public Material()
		{
		}

		public Material(Material source)
		{
			mainTexture = source.mainTexture;
			color = source.color;
		}

		/// <summary>
		/// Empty here, unlike Unity, where this sets the texture's tiling; the scale is dropped.
		/// </summary>
		public void SetTextureScale(string propertyName, Vector2 scale)
		{
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field here; in Unity, reading material gives the renderer its own copy.
		/// </summary>
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>A box of this size around the object's position.</summary>
	public class Collider : Component
	{
		public Vector3 size;

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position;
			Vector3 b = other.transform.position;
			return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Mathf.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Engine.m_Events.Add("play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			Engine.m_Events.Add("stop " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.m_Events.Add("play " + clip.name);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}
	}
}
