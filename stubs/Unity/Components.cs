// Stand-in for Unity's built-in components: Renderer, Material, Texture, Animation, AudioSource, Camera, colliders, Physics.Raycast and Rigidbody. Nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		/// <summary>Each copy gets its own material, as renderer.material does in Unity.</summary>
		internal override Component CloneFor(GameObject go)
		{
			var copy = (Renderer)base.CloneFor(go);
			copy.material = new Material { mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class AnimationState
	{
		public float time;
		public float speed = 1;
	}

	/// <summary>Any clip name plays, each for one second, then the next queued one.</summary>
	public class Animation : Behaviour
	{
		const float ClipLength = 1;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		List<string> queue = new List<string>();
		public string clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool isPlaying { get { return clip != null; } }

		public void Play(string name)
		{
			if (name == null)
				return;
			queue.Clear();
			clip = name;
			this[name].time = 0;
		}

		public void CrossFade(string name) { Play(name); }

		public void CrossFadeQueued(string name)
		{
			if (clip == null)
				Play(name);
			else if (name != null)
				queue.Add(name);
		}

		public void PlayQueued(string name) { CrossFadeQueued(name); }

		internal void Tick(float deltaTime)
		{
			if (clip == null)
				return;
			AnimationState state = this[clip];
			state.time += deltaTime * state.speed;
			if (state.time < ClipLength)
				return;
			clip = null;
			if (queue.Count > 0)
			{
				string next = queue[0];
				queue.RemoveAt(0);
				clip = next;
				this[next].time = 0;
			}
		}

		internal override Component CloneFor(GameObject go)
		{
			var copy = (Animation)base.CloneFor(go);
			copy.states = new Dictionary<string, AnimationState>();
			copy.queue = new List<string>();
			return copy;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Orthographic only, looking along +z; its rotation is ignored.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// A camera added here starts orthographic, whereas a Camera component added in Unity
		/// starts in perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / pixelHeight;
			Vector3 offset = new Vector3((position.x - pixelWidth / 2) * unitsPerPixel, (position.y - pixelHeight / 2) * unitsPerPixel, 0);
			return new Ray(transform.position + offset, new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>Against the box colliders (axis-aligned, unscaled) of shown objects on the layers of the mask; the nearest hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default(RaycastHit);
			float nearest = distance;
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				Vector3 min = box.transform.position + box.center - box.size * 0.5f;
				Vector3 max = min + box.size;
				// near starts at 0, so a ray that starts inside a box hits it at distance 0 here,
				// whereas Unity's Physics.Raycast does not report colliders that contain the ray's
				// origin.
				float near = 0, far = nearest;
				if (!Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)
					|| !Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
					|| !Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far))
					continue;
				nearest = near;
				hit.collider = box;
				hit.point = ray.origin + ray.direction * near;
			}
			return hit.collider != null;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (System.Math.Abs(direction) < 1e-9f)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = System.Math.Max(near, System.Math.Min(t1, t2));
			far = System.Math.Min(far, System.Math.Max(t1, t2));
			return near <= far;
		}
	}

	public enum CollisionDetectionMode { Discrete, Continuous }

	/// <summary>No physics runs here: the force is only kept.</summary>
	public class Rigidbody : Component
	{
		public float mass = 1;
		public CollisionDetectionMode collisionDetectionMode;
		public bool detectCollisions = true;
		public Vector3 force;
		public void AddForce(Vector3 force) { this.force = this.force + force; }
	}
}
