// Stand-in for Unity's Camera (UnityEngine): perspective projection to viewport and screen, Camera.main and
// Camera.current, and the render callbacks (OnWillRenderObject, OnBecameVisible, OnBecameInvisible). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public float nearClipPlane = 0.3f;
		internal static HashSet<Renderer> visible = new HashSet<Renderer>();

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Host.components)
					if (c is Camera cam && cam && cam.enabled && cam.gameObject.activeInHierarchy && cam.tag == "MainCamera") return cam;
				return null;
			}
		}

		/// <summary>The camera rendering now; set only while render callbacks run.</summary>
		public static Camera current { get; private set; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f), aspect = (float)Screen.width / Screen.height;
			return new Vector3((local.x / (local.z * tan * aspect) + 1f) / 2f, (local.y / (local.z * tan) + 1f) / 2f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		/// <summary>For each enabled camera, each enabled renderer on a layer it draws whose centre lies in front inside the
		/// viewport gets OnWillRenderObject; OnBecameVisible / OnBecameInvisible when that changes.</summary>
		internal static void Render()
		{
			var seen = new HashSet<Renderer>();
			Component[] all = Host.components.ToArray();
			foreach (Component c in all)
			{
				if (!(c is Camera cam) || !cam || !cam.enabled || !cam.gameObject.activeInHierarchy) continue;
				current = cam;
				foreach (Component r in all)
				{
					if (!(r is Renderer renderer) || !renderer || !renderer.enabled || !renderer.gameObject.activeInHierarchy) continue;
					if ((cam.cullingMask & (1 << renderer.gameObject.layer)) == 0) continue;
					Vector3 v = cam.WorldToViewportPoint(renderer.bounds.center);
					if (v.z < cam.nearClipPlane || v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1) continue;
					seen.Add(renderer);
					Host.Notify(renderer.gameObject, "OnWillRenderObject", null);
				}
			}
			current = null;
			foreach (Renderer r in seen)
				if (!visible.Contains(r)) Host.Notify(r.gameObject, "OnBecameVisible", null);
			foreach (Renderer r in visible)
				if (r && !seen.Contains(r)) Host.Notify(r.gameObject, "OnBecameInvisible", null);
			visible = seen;
		}
	}
}
