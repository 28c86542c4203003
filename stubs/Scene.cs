// Stand-in for the engine's scene: game objects, components, transforms, renderers, the camera
// and ray casts. Not the engine; it keeps a flat list of objects and does the geometry itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject
	{
		static readonly List<GameObject> scene = new List<GameObject>();

		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Renderer renderer => GetComponent<Renderer>();
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => active = value;

		/// <summary>Like the engine, finds only objects that are active in the hierarchy.</summary>
		public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();

		internal static IEnumerable<GameObject> Active => scene.Where(g => g.activeInHierarchy);

		/// <summary>For the host: empties the scene before another is built.</summary>
		public static void ClearScene() => scene.Clear();
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public string tag => gameObject.tag;
	}

	public class MonoBehaviour : Component { }

	/// <summary>
	/// Holds the pose relative to the parent; position and rotation are world values computed
	/// through the parents, so moving or turning a parent carries its children.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform = value;
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
	}

	public class Material
	{
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		/// <summary>For the host: the size of the object's box in its own axes.</summary>
		public Vector3 size = new Vector3(1f, 1f, 1f);

		/// <summary>The world-aligned box around the object's turned box.</summary>
		public Bounds bounds
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 ex = r * new Vector3(size.x / 2f, 0f, 0f), ey = r * new Vector3(0f, size.y / 2f, 0f), ez = r * new Vector3(0f, 0f, size.z / 2f);
				Vector3 extents = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x), Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y), Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
				Vector3 center = transform.position;
				return new Bounds { min = center - extents, max = center + extents };
			}
		}
	}

	/// <summary>A box the size of the object's renderer bounds.</summary>
	public class Collider : Component { }

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60f;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The camera of the object tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>A ray from the camera through a screen point (pixels, y from the bottom).</summary>
		public Ray ScreenPointToRay(Vector3 point)
		{
			float tan = Mathf.Tan(fieldOfView / 2f * Mathf.Deg2Rad);
			Vector3 direction = new Vector3((2f * point.x / Screen.width - 1f) * tan * aspect, (2f * point.y / Screen.height - 1f) * tan, 1f);
			return new Ray(transform.position, transform.rotation * direction);
		}

		/// <summary>For the host: where a world point shows on the screen (pixels, y from the bottom; z is the depth).</summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float tan = Mathf.Tan(fieldOfView / 2f * Mathf.Deg2Rad);
			return new Vector3((local.x / (local.z * tan * aspect) + 1f) / 2f * Screen.width, (local.y / (local.z * tan) + 1f) / 2f * Screen.height, local.z);
		}
	}

	public static class Physics
	{
		/// <summary>The nearest collider of an active object that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float nearest = float.PositiveInfinity;
			foreach (GameObject g in GameObject.Active)
			{
				Collider collider = g.GetComponent<Collider>();
				if (collider == null) continue;
				float distance = Entry(ray, g.renderer.bounds);
				if (distance < nearest)
				{
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Where the ray enters the box along its direction, or infinity if it misses.</summary>
		static float Entry(Ray ray, Bounds box)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { box.min.x, box.min.y, box.min.z }, max = { box.max.x, box.max.y, box.max.z };
			float near = 0f, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}
}
