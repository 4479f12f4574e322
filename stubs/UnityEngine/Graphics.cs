// Engine stand-in: textures, sprites and renderers, materials, camera, text mesh, particles, fonts
// and GUI styles. No renderer: each keeps the values a script sets and reads back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Reads the size from the PNG header; the pixels are not needed here.</summary>
		internal static Texture2D FromPng(byte[] png, string name)
		{
			if (png == null || png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G')
			{
				return new Texture2D(8, 8) { name = "?" };
			}
			int w = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
			int h = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
			return new Texture2D(w, h) { name = name };
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> floats;

		public Material(string name = "Material")
		{
			this.name = name;
			floats = new Dictionary<string, float>();
		}

		public Material(Material source)
		{
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
		}

		public float GetFloat(string property)
		{
			float value;
			return floats.TryGetValue(property, out value) ? value : 0;
		}

		public void SetFloat(string property, float value)
		{
			floats[property] = value;
		}
	}

	public class Renderer : Component
	{
		private Material own;

		/// <summary>Each renderer has its own copy of the material it is given.</summary>
		public Material material
		{
			get
			{
				if (own == null)
				{
					own = new Material();
				}
				return own;
			}
			set { own = value == null ? null : new Material(value); }
		}

		internal override void AfterClone(Dictionary<object, object> map)
		{
			if (own != null)
			{
				own = new Material(own);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		/// <summary>The sprite's rectangle in world units: pixels per unit and the lossy scale.</summary>
		public Bounds bounds
		{
			get
			{
				if (sprite == null)
				{
					return new Bounds(transform.position, Vector3.zero);
				}
				// Rotation is ignored and a negative scale gives a negative size, unlike Unity,
				// whose bounds are the non-negative world box around the rotated sprite.
				Vector3 scale = transform.lossyScale;
				Vector3 size = new Vector3(sprite.rect.width / sprite.pixelsPerUnit * scale.x, sprite.rect.height / sprite.pixelsPerUnit * scale.y, 0);
				Vector3 pivot = new Vector3(sprite.pivot.x * size.x, sprite.pivot.y * size.y, 0);
				return new Bounds(transform.position - pivot + size / 2, size);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main
		{
			// Any Camera found is returned, whatever its tag, unlike Unity, which returns the
			// first enabled camera tagged MainCamera.
			get { return Object.FindObjectOfType<Camera>(); }
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Starts false until Play is called, unlike Unity, where a system with playOnAwake, as is
		/// the default, is already playing.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Font : Object
	{
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public bool wordWrap;
		public float fixedWidth;
		public float fixedHeight;
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
	}
}
