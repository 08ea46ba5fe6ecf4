// Stand-in for the Unity engine (not Unity's code): animation, GUI, rendering, physics and audio parts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		// A clip is blank art with a length; a name the scene never gave is 1 s long.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, owner = this };
				return s;
			}
		}

		public bool Play(string name)
		{
			foreach (AnimationState s in states.Values) s.enabled = false;
			AnimationState st = this[name];
			st.time = 0;
			st.enabled = true;
			st.weight = 1;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.enabled) continue;
				float from = s.time;
				s.time += dt * s.speed;
				foreach (KeyValuePair<float, string> e in s.events)
					if (e.Key > from && e.Key <= s.time || (from == 0 && e.Key == 0 && dt > 0)) gameObject.SendMessage(e.Value);
				if (s.time >= s.length) s.enabled = false;
			}
		}
	}

	public class AnimationState
	{
		public string name;
		internal Animation owner;
		public float time, weight, speed = 1, length = 1;
		public bool enabled;
		internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
		// An animation event: the clip calls the object's method when its time passes.
		public void AddEvent(float at, string function) { events.Add(new KeyValuePair<float, string>(at, function)); }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		// Straight lines between keys, held flat past the ends.
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class Material
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float h = l.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), w = h * Screen.width / Screen.height;
			return new Vector3((l.x / w + 1) / 2, (l.y / h + 1) / 2, l.z);
		}
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	// A box: centre and size in the object's space, kept upright for the overlap test.
	public class Collider : Component
	{
		public bool isTrigger, enabled = true;
		public Vector3 center, size = Vector3.one;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>(); return null; }
		}
		internal bool Overlaps(Collider o)
		{
			Vector3 a = transform.TransformPoint(center), b = o.transform.TransformPoint(o.center);
			Vector3 sa = Vector3.Scale(size, transform.lossyScale), sb = Vector3.Scale(o.size, o.transform.lossyScale);
			return Math.Abs(a.x - b.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(a.y - b.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y)
				&& Math.Abs(a.z - b.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, length = 1, time;
		public bool loop;
		bool playing, paused;
		public bool isPlaying { get { return playing && !paused; } }
		public void Play() { if (paused) paused = false; else { playing = true; time = 0; } }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = playing; }
		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			time += dt;
			if (time >= length) { if (loop) time -= length; else playing = false; }
		}
	}
}
