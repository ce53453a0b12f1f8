// Stand-in for the Unity engine (not Unity's code): plain data components and assets. Nothing is
// drawn or heard; each keeps the values the scripts set so that the host can show them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader in this stub, whereas Unity returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here; in Unity the texture has that size.
		/// </summary>
		public Texture2D(int width, int height)
		{
		}
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader == null ? "Material" : shader.name;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetColor(string name, Color value)
		{
			colors[name] = value;
		}

		public Color GetColor(string name)
		{
			Color value;
			return colors.TryGetValue(name, out value) ? value : Color.white;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			offsets[name] = value;
		}

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 value;
			return offsets.TryGetValue(name, out value) ? value : new Vector2(0, 0);
		}

		public override string ToString()
		{
			return name + " color " + color + " offset " + mainTextureOffset + (mainTexture == null ? "" : " texture " + mainTexture.name);
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
	}

	public class Renderer : Component
	{
		Material own;

		public bool enabled = true;

		/// <summary>This renderer's own material, not shared with any other.</summary>
		public Material material
		{
			get { return own ?? (own = new Material(Shader.Find("Standard"))); }
			set { own = value == null ? null : new Material(value); }
		}

		internal override Component CloneTo(GameObject owner)
		{
			Renderer copy = (Renderer)base.CloneTo(owner);
			copy.own = own == null ? null : new Material(own);
			return copy;
		}
	}

	public class MeshRenderer : Renderer
	{
		public bool receiveShadows = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
	}

	public class TrailRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		internal override Component CloneTo(GameObject owner)
		{
			LineRenderer copy = (LineRenderer)base.CloneTo(owner);
			copy.positions = (Vector3[])positions.Clone();
			return copy;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
	}

	public class Canvas : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>A force over one fixed step of 0.02 s on a mass of 1.</summary>
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * 0.02f;
		}

		public void AddRelativeForce(Vector3 force)
		{
			AddForce(transform.rotation * force);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; private set; }
		public Vector3 normal { get; private set; }

		public ContactPoint(Vector3 point, Vector3 normal)
		{
			this.point = point;
			this.normal = normal;
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public ContactPoint[] contacts { get; private set; }

		public Collision(GameObject other, ContactPoint[] contacts)
		{
			gameObject = other;
			this.contacts = contacts;
		}
	}

	public class AnimationClip : Object
	{
		public float length;

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1;
		public float length;
	}

	/// <summary>Named clips and their states; Play records what plays, for the host to show.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationClip clip;
		public string playing;
		public int plays;

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length };
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return states.TryGetValue(name, out state) ? state : null;
			}
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation))
			{
				Engine.Output("Error: The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			plays++;
			return true;
		}

		internal override Component CloneTo(GameObject owner)
		{
			Animation copy = (Animation)base.CloneTo(owner);
			copy.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
				copy.states[pair.Key] = new AnimationState { name = pair.Value.name, time = pair.Value.time, speed = pair.Value.speed, length = pair.Value.length };
			return copy;
		}

		public override string ToString()
		{
			return "playing " + (playing ?? "nothing") + ", clips " + string.Join(" ", states.Keys);
		}
	}

	public class Animator : Behaviour
	{
		public string playing;

		/// <summary>
		/// This only records the state name and nothing is animated, unlike Unity's Animator.
		/// </summary>
		public void Play(string stateName)
		{
			playing = stateName;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// This only sets isPlaying, which stays true until Stop. In Unity, a clip that does not
		/// loop stops when it ends and isPlaying turns false.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off,
		On
	}
}
