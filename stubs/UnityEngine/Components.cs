// Stand-in for the Unity engine's built-in components: bodies, colliders, joints, audio,
// animation, particles, renderers, cameras and canvases. Nothing is simulated or drawn: bodies keep
// the velocity they are given and move by it, audio and animation remember what was played.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Minimal versions of Unity's built-in components. No physics is simulated and nothing is
	/// drawn. Bodies move only by their velocity in Engine's fixed step, and audio and animation
	/// components just record what was asked of them.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool isKinematic;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.VelocityChange) velocity += force;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
			else velocity += force / mass * Time.fixedDeltaTime;
		}
		/// <summary>
		/// Sets the position at once. Unity applies MovePosition at the next physics step instead.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		internal void Step(float dt) { if (!isKinematic) transform.position += velocity * dt; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1, gravityScale = 1;
		public bool isKinematic, simulated = true;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic) return;
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}
		public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
		public Vector2 position { get { return transform.position; } set { MovePosition(value); } }
		public void Sleep() { velocity = Vector2.zero; angularVelocity = 0; }
		/// <summary>
		/// Neither gravity nor gravityScale is applied, so a body falls only if its velocity
		/// already points down. Unity adds gravity times gravityScale each step to a simulated
		/// dynamic body.
		/// </summary>
		internal void Step(float dt) { if (!isKinematic && simulated) transform.position += (Vector3)(velocity * dt); }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), transform.lossyScale * radius * 2); } }
	}

	public class Collider2D : Component
	{
		public bool enabled = true, isTrigger;
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
	public class PolygonCollider2D : Collider2D { }

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}
	public class SpringJoint2D : Joint2D { }

	/// <summary>A collision the host reports: the other object, seen from the receiver.</summary>
	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Vector2 relativeVelocity;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing; remembers what was played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public List<AudioClip> played = new List<AudioClip>();
		public void Play() { played.Add(clip); }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
		public string state;
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void Play(string stateName) { state = stateName; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public string lastPlayed;
		public int plays;
		/// <summary>
		/// Always returns true, even when there is no clip. Unity returns false when there is no
		/// default clip to play.
		/// </summary>
		public bool Play() { plays++; lastPlayed = clip == null ? "" : clip.name; return true; }
	}

	/// <summary>Alive for its duration after Play.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1, startLifetime = 1;
		public bool enableEmission = true;
		float playedAt = float.NegativeInfinity;
		public void Play() { playedAt = Time.time; }
		public void Play(bool withChildren) { Play(); }
		/// <summary>
		/// There are no real particles. With the defaults 1 and 1, a system played at time 3 is
		/// alive until time 5.
		/// </summary>
		public bool IsAlive() { return Time.time < playedAt + duration + startLifetime; }
		public bool IsAlive(bool withChildren) { return IsAlive(); }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	/// <summary>A named placeholder: there is no art.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.SceneObjects(true))
					if (g.tag == "MainCamera")
					{
						Camera c = g.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		/// <summary>
		/// The camera is always treated as orthographic. Unity uses perspective projection when the
		/// camera is not orthographic.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * 2 * w, (p.y / Screen.height - 0.5f) * 2 * h, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}
}
