// Stand-in for the Unity engine's built-in components (Transform, renderers, animation, colliders and
// raycasts, textures, UI, analytics) and its small global settings; no drawing happens, the values are kept.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPos + localRot * Vector3.Scale(scale, p);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z);
		}

		/// <summary>Turns by the Euler angles in local space.</summary>
		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			SetParentQuietly(newParent);
			if (worldPositionStays) { position = p; rotation = r; }
			World.Refresh(gameObject);
		}

		internal void SetParentQuietly(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		internal void CopyLocal(Transform from)
		{
			localPos = from.localPos; localRot = from.localRot; scale = from.scale;
		}

		/// <summary>Takes the old transform's place: values, parent and children.</summary>
		internal void TakeOver(Transform old)
		{
			CopyLocal(old);
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform child in children) child.parentTransform = this;
		}
	}

	/// <summary>A UI transform; with its anchors at the parent's centre the anchored position is the local one.</summary>
	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source) { name = source.name; foreach (var pair in source.colors) colors[pair.Key] = pair.Value; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.clear; }
	}

	public class Renderer : Component
	{
		Material own;
		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material
		{
			get { if (own == null) own = new Material(); return own; }
			set { own = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Color startColor = Color.white;
		public Color endColor = Color.white;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Sprite : Object { }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	/// <summary>The legacy animation player: its states advance by their speed while they play.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		/// <summary>
		/// No state's time ever advances here and there is no Play; a state moves only when a
		/// caller sets time or normalizedTime, unlike Unity, which steps playing states each frame.
		/// </summary>
		readonly List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		/// <summary>Every trigger set, in order.</summary>
		public readonly List<string> TriggersSet = new List<string>();
		/// <summary>
		/// The trigger is only recorded; no state machine runs, so unlike Unity's Animator it never
		/// starts a transition.
		/// </summary>
		public void SetTrigger(string name) { TriggersSet.Add(name); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider { }

	public class MeshCollider : Collider { }

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest hit among the enabled box and sphere colliders of active objects on the
		/// mask's layers; a ray that starts inside a collider does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = maxDistance;
			foreach (GameObject go in World.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col == null || !col.enabled) continue;
					// Capsule and mesh colliders give -1 here and are never hit, though Unity
					// tests them too.
					float d = col is BoxCollider ? HitBox((BoxCollider)col, origin, direction) : col is SphereCollider ? HitSphere((SphereCollider)col, origin, direction) : -1;
					if (d < 0 || d > best) continue;
					best = d;
					hitInfo = new RaycastHit { collider = col };
				}
			}
			return hitInfo.collider != null;
		}

		static float HitBox(BoxCollider box, Vector3 origin, Vector3 direction)
		{
			Transform t = box.transform;
			Vector3 o = t.InverseTransformPoint(origin);
			Vector3 d = t.InverseTransformPoint(origin + direction) - o;
			Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
					continue;
				}
				float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far && near >= 0 ? near : -1;
		}

		static float HitSphere(SphereCollider sphere, Vector3 origin, Vector3 direction)
		{
			Transform t = sphere.transform;
			Vector3 s = t.lossyScale;
			float r = sphere.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 toCenter = t.TransformPoint(sphere.center) - origin;
			if (toCenter.sqrMagnitude <= r * r) return -1;
			float along = Vector3.Dot(toCenter, direction);
			float gap = toCenter.sqrMagnitude - along * along;
			if (along < 0 || gap > r * r) return -1;
			return along - (float)Math.Sqrt(r * r - gap);
		}
	}

	public enum TextureFormat { RGB24 = 3 }

	/// <summary>A texture; the screen here is blank, so reading pixels keeps nothing.</summary>
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width; this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is a fixed 720 by 1280 that callers may assign, whereas Unity reports the real
		/// display and makes these values read-only.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	public static class QualitySettings
	{
		static int level = 5;
		public static readonly string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic { }

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		Image target;
		/// <summary>The button's graphic; by default the Image on its object.</summary>
		public Image image { get { return target != null ? target : GetComponent<Image>(); } set { target = value; } }
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>Every event sent, in order; there is no analytics service here.</summary>
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> SentEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			SentEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
		}
	}
}
