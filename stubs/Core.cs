// A stand-in for the Unity engine: objects, components and the frame loop, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public readonly Transform transform;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && scene.Contains (this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)GetComponent (typeof(T));
		}

		public Component GetComponent (Type type)
		{
			return components.Find (type.IsInstanceOfType);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, of any access, on every behaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A method that no behaviour defines is skipped silently here; Unity by default logs
			// an error when a message finds no receiver.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				behaviour.Call (methodName, value);
		}

		public static GameObject Find (string name)
		{
			return scene.Find (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// A tag that was never defined gives an empty array in this stub, unlike Unity, which
			// throws for a tag missing from its tag list.
			return scene.FindAll (o => o.activeInHierarchy && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
		internal bool started;
		internal bool live { get { return enabled && gameObject.activeInHierarchy; } }

		public void Invoke (string methodName, float time)
		{
			invokes.Add (Tuple.Create (this, methodName, Time.time + time));
		}

		internal void Call (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}

		internal static void RunDueInvokes ()
		{
			List<Tuple<MonoBehaviour, string, float>> due = invokes.FindAll (i => i.Item3 <= Time.time);
			invokes.RemoveAll (due.Contains);
			foreach (Tuple<MonoBehaviour, string, float> i in due)
				i.Item1.Call (i.Item2);
		}

		internal static void ClearInvokes ()
		{
			invokes.Clear ();
		}
	}

	/// <summary>
	/// The engine's frame loop, which the host (the example or a test) drives.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// One frame: every Start due, then every Update, then every LateUpdate, then the due Invoke calls.
		/// </summary>
		public static void Step (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			// No Awake, OnEnable or FixedUpdate is ever sent, and no physics step runs, unlike
			// Unity, which sends all three.
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.live && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
			foreach (string message in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour behaviour in Behaviours ())
					if (behaviour.live && behaviour.started)
						behaviour.Call (message);
			MonoBehaviour.RunDueInvokes ();
			Input.pressed.Clear ();
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return GameObject.scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Transform parentTransform;

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform = value;
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position {
			// The parent's scale is ignored here, unlike Unity, where a child's world position is
			// scaled by its parents' localScale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3 (1, 0, 0); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			return Quaternion.Inverse (rotation) * (point - position);
		}

		public void LookAt (Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation (worldPosition - position);
		}
	}
}
