// Stand-in for Unity's built-in components: camera and raycasts, sound, animation, 2D physics
// (nothing is simulated), and UnityEngine.UI's Text, Image, Button, Canvas, layout groups and fitter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's components with little behaviour: Physics.Raycast ignores the ray's
	/// direction and hits the last enabled BoxCollider whose x-y box holds its origin, and
	/// AddForce, AddTorque, SetTrigger and Stop do nothing, unlike Unity, where these drive
	/// physics, animation and sound.
	/// </summary>
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class Sprite : Object { }

	public class Canvas : Behaviour { }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Gives the first Camera found, whatever its tag, unlike Unity, which gives the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Object.FindObjectOfType<Camera>();
		// Screen points are world points: the player's camera looks straight at the canvas.
		public Ray ScreenPointToRay(Vector3 position) => new Ray(position, Vector3.forward);
	}

	public class BoxCollider : Behaviour
	{
		public Vector3 size = Vector3.one;

		bool Holds(Vector3 point)
		{
			var centre = transform.position;
			var scale = transform.lossyScale;
			return Math.Abs(point.x - centre.x) <= size.x * scale.x / 2 && Math.Abs(point.y - centre.y) <= size.y * scale.y / 2;
		}

		internal static BoxCollider At(Vector3 point) =>
			Object.FindObjectsOfType<BoxCollider>().LastOrDefault(collider => collider.enabled && collider.Holds(point));
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			var collider = BoxCollider.At(ray.origin);
			hitInfo = new RaycastHit { transform = collider ? collider.transform : null };
			return collider;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public void AddForce(Vector2 force) { }
		public void AddTorque(float torque) { }
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			if (enabled) Debug.Log("(sound " + name + ")");
		}

		public void Stop() { }
	}

	public class Animator : Behaviour
	{
		// Animation events: a method name called on this object's scripts some seconds after it is enabled.
		public readonly List<(float time, string method)> events = new List<(float, string)>();

		public void SetTrigger(string name) { }

		internal override void Activated()
		{
			foreach (var animationEvent in events)
			{
				Engine.At(animationEvent.time, this, () =>
				{
					foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, animationEvent.method);
				});
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public readonly List<Action> onClick = new List<Action>();

		public void Click()
		{
			if (!interactable) return;
			foreach (var listener in onClick) Engine.Guard(listener);
		}
	}

	public class AspectRatioFitter : Behaviour
	{
		internal void Fit()
		{
			var own = ((RectTransform)transform).sizeDelta;
			var parent = transform.parent as RectTransform;
			if (parent == null || own.x == 0 || own.y == 0) return;
			float scale = Math.Min(parent.sizeDelta.x / own.x, parent.sizeDelta.y / own.y);
			transform.localScale = new Vector3(scale, scale, 1);
		}
	}

	public abstract class LayoutGroup : Behaviour
	{
		public RectOffset padding = new RectOffset();
		public RectTransform rectTransform => (RectTransform)transform;
		public virtual void CalculateLayoutInputHorizontal() { }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;

		// Lays the active children out in rows from the top left, each cellSize large.
		internal void Arrange()
		{
			var rect = rectTransform.rect;
			int columns = Math.Max(1, (int)((rect.width - padding.left - padding.right + spacing.x + 0.01f) / (cellSize.x + spacing.x)));
			var cells = transform.children.Where(child => child.gameObject.activeSelf).Cast<RectTransform>().ToList();
			for (int i = 0; i < cells.Count; i++)
			{
				int row = i / columns, column = i % columns;
				cells[i].sizeDelta = cellSize;
				cells[i].localPosition = new Vector3(
					rect.x + padding.left + column * (cellSize.x + spacing.x) + cellSize.x / 2,
					rect.y + rect.height - padding.top - row * (cellSize.y + spacing.y) - cellSize.y / 2, 0);
			}
		}
	}
}
