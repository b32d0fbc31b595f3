// Stand-in for the Unity engine's built-in components: bodies, colliders, joints, audio,
// animation, particles, renderers, cameras and canvases. Nothing is simulated or drawn: bodies keep
// the velocity they are given and move by it, audio and animation remember what was played.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.VelocityChange) velocity += force;
			else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
			else velocity += force / mass * Time.fixedDeltaTime;
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { }
		public void AddTorque(Vector3 torque, ForceMode mode) { }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { }
		internal void Step(float dt) { if (!isKinematic) transform.position += velocity * dt; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1, gravityScale = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, fixedAngle, freezeRotation, simulated = true;
		public RigidbodyConstraints2D constraints;
		public RigidbodyType2D bodyType { get { return isKinematic ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } set { isKinematic = value != RigidbodyType2D.Dynamic; } }

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic) return;
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}
		public void AddTorque(float torque) { }
		public void AddTorque(float torque, ForceMode2D mode) { }
		public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
		public Vector2 position { get { return transform.position; } set { MovePosition(value); } }
		public float rotation { get { return transform.eulerAngles.z; } set { transform.eulerAngles = new Vector3(0, 0, value); } }
		public void Sleep() { velocity = Vector2.zero; angularVelocity = 0; }
		public void WakeUp() { }
		public bool IsSleeping() { return velocity == Vector2.zero; }
		internal void Step(float dt) { if (!isKinematic && simulated) transform.position += (Vector3)(velocity * dt); }
	}

	public class PhysicMaterial : Object { }
	public class PhysicsMaterial2D : Object { public float bounciness, friction; }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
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
	public class MeshCollider : Collider { }

	public class Collider2D : Component
	{
		public bool enabled = true, isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
	public class PolygonCollider2D : Collider2D { }
	public class EdgeCollider2D : Collider2D { }

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public bool enableCollision;
	}
	public class SpringJoint2D : Joint2D
	{
		public float distance = 1, frequency = 1, dampingRatio;
		public bool autoConfigureDistance = true;
	}
	public class HingeJoint2D : Joint2D { }
	public class DistanceJoint2D : Joint2D { public float distance = 1; }

	public struct ContactPoint { public Vector3 point, normal; }
	public struct ContactPoint2D { public Vector2 point, normal; }

	/// <summary>A collision the host reports: the other object, seen from the receiver.</summary>
	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Vector2 relativeVelocity;
		public ContactPoint2D[] contacts = new ContactPoint2D[0];
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider { get { return gameObject.GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody { get { return gameObject.GetComponent<Rigidbody2D>(); } }
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing; remembers what was played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		public List<AudioClip> played = new List<AudioClip>();
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; played.Add(clip); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public string state;
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public string lastPlayed;
		public int plays;
		public bool isPlaying { get { return plays > 0; } }
		public bool Play() { plays++; lastPlayed = clip == null ? "" : clip.name; return true; }
		public bool Play(string name) { plays++; lastPlayed = name; return true; }
		public void Stop() { plays = 0; }
	}

	/// <summary>Alive for its duration after Play.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1, startLifetime = 1;
		public bool loop, playOnAwake = true, enableEmission = true;
		float playedAt = float.NegativeInfinity;
		public bool isPlaying { get { return loop ? playedAt > float.NegativeInfinity : Time.time < playedAt + duration; } }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { playedAt = Time.time; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { playedAt = float.NegativeInfinity; }
		public void Clear() { }
		public bool IsAlive() { return Time.time < playedAt + duration + startLifetime; }
		public bool IsAlive(bool withChildren) { return IsAlive(); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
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
		public Material material, sharedMaterial;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5, startWidth = 1, endWidth = 1;
		public void Clear() { }
	}

	public class LineRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic = true;
		public Color backgroundColor;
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

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * 2 * w, (p.y / Screen.height - 0.5f) * 2 * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (2 * w) + 0.5f) * Screen.width, (local.y / (2 * h) + 0.5f) * Screen.height, local.z);
		}
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
		public static void LoadScene(string name) { Application.LoadLevel(name); }
	}
}
