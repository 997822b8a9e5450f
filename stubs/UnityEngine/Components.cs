// Stand-in for the Unity engine: cameras, audio, sprites, materials, animations, texts and GUI.
// They hold their values; nothing is drawn or heard. Cameras are orthographic.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		float? fixedAspect;
		public float nearClipPlane = 0.3f;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		/// <summary>The tagged MainCamera of the loaded scene.</summary>
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		/// <summary>Width over height: the screen's, until it is set.</summary>
		public float aspect
		{
			get { return fixedAspect ?? (float)Screen.width / Screen.height; }
			set { fixedAspect = value; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect;
			float y = (position.y / Screen.height - 0.5f) * 2 * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, (local.y / (2 * orthographicSize) + 0.5f) * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays its clip from Play until Stop, or until the clip's length has passed unless it loops.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		double playedAt;

		public bool isPlaying { get { return playing && clip != null && (loop || EngineHost.now - playedAt < clip.length); } }

		public void Play()
		{
			playing = true;
			playedAt = EngineHost.now;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Material(Shader shader) { }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float normalizedTime;
		public float speed = 1;
	}

	/// <summary>Holds its clips' states; Play starts a clip, which then stays playing.</summary>
	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public bool isPlaying { get; private set; }

		public AnimationState this[string name]
		{
			get { AnimationState state; return states.TryGetValue(name, out state) ? state : null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState();
		}

		public bool Play(string animation)
		{
			isPlaying |= states.ContainsKey(animation);
			return states.ContainsKey(animation);
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture2D image) { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			float c = (float)System.Math.Cos(angle * Mathf.Deg2Rad), s = (float)System.Math.Sin(angle * Mathf.Deg2Rad);
			Matrix4x4 rotation = new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c, m03 = pivotPoint.x - c * pivotPoint.x + s * pivotPoint.y, m13 = pivotPoint.y - s * pivotPoint.x - c * pivotPoint.y };
			GUI.matrix = rotation * GUI.matrix;
		}
	}
}
