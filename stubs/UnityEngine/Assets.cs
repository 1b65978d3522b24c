// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, cameras, animations
// and audio as plain state, with nothing rendered or heard; a played sound prints a line.
namespace UnityEngine {
	public enum TextureFormat { ARGB32 }

	public enum RenderTextureFormat { ARGB32 }

	public enum FilterMode { Point, Bilinear }

	public class Renderer : Component {
		public bool enabled { get; set; } = true;

		public Material[] materials { get; set; } = { new Material() };

		public Material material {
			get { return materials[0]; }
			set { materials[0] = value; }
		}
	}

	public class Material : Object {
		public Texture mainTexture { get; set; }

		public int renderQueue { get; set; } = 2000;
	}

	public class Texture : Object {
		public int width { get; protected set; }

		public int height { get; protected set; }

		public FilterMode filterMode { get; set; }

		// The graphics driver's handle: distinct for each texture.
		public int GetNativeTextureID() {
			return GetInstanceID();
		}
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) {
		}

		/// <summary>
		/// Empty here, whereas Unity's Apply uploads the pixel changes to the graphics card.
		/// </summary>
		public void Apply() {
		}
	}

	public class RenderTexture : Texture {
		public bool isPowerOfTwo { get; set; }

		/// <summary>
		/// The depth buffer and format are ignored and each call makes a new texture, whereas Unity
		/// honours both and may reuse a released one.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) {
			RenderTexture texture = new RenderTexture();
			texture.width = width;
			texture.height = height;
			return texture;
		}

		// Nothing to free in the stand-in.
		public static void ReleaseTemporary(RenderTexture temp) {
		}
	}

	public class Camera : Behaviour {
		public RenderTexture targetTexture { get; set; }
	}

	public class Animation : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Debug.Log("sound: play " + clip?.name);
		}

		public void Stop() {
			isPlaying = false;
			Debug.Log("sound: stop " + clip?.name);
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}
}
