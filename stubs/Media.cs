// Stand-in for Unity's audio, animation, material and UI components (UnityEngine, UnityEngine.UI).
// Nothing is drawn or heard: clips are blank placeholders with a length, and the components keep the state
// the scripts set so that the host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>A blank placeholder clip of lengthSamples / frequency seconds.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		bool playing;
		float startTime;
		List<(AudioClip clip, float end)> oneShots = new List<(AudioClip, float)>();

		public void Play()
		{
			playing = clip != null;
			startTime = Time.time;
			if (playing) Host.Played.Add(clip.name);
		}
		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot == null) return;
			oneShots.Add((oneShot, Time.time + oneShot.length));
			Host.Played.Add(oneShot.name);
		}
		/// <summary>True until the clip's length has passed, unless it loops.</summary>
		public bool isPlaying => playing && clip != null && (loop || Time.time < startTime + clip.length);

		/// <summary>The clips heard from this source now (for the host's screen).</summary>
		public IEnumerable<string> Sounding()
		{
			if (isPlaying) yield return clip.name + (loop ? " (loop)" : "") + (mute ? " (muted)" : "");
			foreach (var s in oneShots) if (Time.time < s.end) yield return s.clip.name + " (one shot)";
		}
		internal override void Cloned() => oneShots = new List<(AudioClip, float)>();
	}

	/// <summary>Keeps its parameters and the state last played; triggers move it to the state the controller
	/// (the transitions the host gives, trigger → state) names, when the animators update after coroutines.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		List<string> triggers = new List<string>();
		public Dictionary<string, string> transitions = new Dictionary<string, string>();
		public string state { get; private set; } = "";

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
		public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
		public void ResetTrigger(string name) => triggers.Remove(name);
		public void Play(string stateName) => state = stateName;

		internal void Step()
		{
			foreach (string trigger in triggers.ToArray())
				if (transitions.TryGetValue(trigger, out string next)) { state = next; triggers.Remove(trigger); }
		}
		internal override void Cloned()
		{
			parameters = new Dictionary<string, object>(parameters);
			triggers = new List<string>(triggers);
		}
	}

	public class Texture : Object { }
	public class TextAsset : Object { }
	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Texture
	{
		readonly int width;
		readonly Color[] pixels;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			pixels = new Color[width * height];
		}
		/// <summary>The screen is blank here, so what is read is black.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					pixels[(destY + y) * width + destX + x] = Color.black;
		}
		public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
		/// <summary>Uploads to the GPU in Unity; there is none here.</summary>
		public void Apply() { }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>There is no renderer: draws nothing.</summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { color = source.color; shader = source.shader; name = source.name; }
	}

	public class Renderer : Behaviour
	{
		Material[] instances = { new Material((Shader)null) };
		/// <summary>This object's own copy, as Unity's renderer.material.</summary>
		public Material material { get => instances[0]; set => instances = new[] { value }; }
		public Material[] materials { get => (Material[])instances.Clone(); set => instances = value; }
		/// <summary>The object's box: its position and world scale.</summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
		internal override void Cloned() => instances = System.Array.ConvertAll(instances, m => new Material(m));
	}

	public class MeshRenderer : Renderer { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}
}
