// Stand-in for the Unity engine: not Unity, only the plain behaviour of what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// In this stub only a null reference is false. In Unity a destroyed object also tests
		/// false.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name = null)
		{
			this.name = name;
			AddComponent<Transform> ();
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T ();
			component.owner = this;
			components.Add (component);
			Host.components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (var component in components)
				if (component is T found)
					return found;
			return default (T);
		}

		/// <summary>Calls the method on every script of an active object, with or without its parameter.</summary>
		public void SendMessage (string methodName, object value)
		{
			if (!active)
				return;
			foreach (var component in components.ToArray ())
				if (component is MonoBehaviour script)
					Host.Call (script, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public T GetComponent<T> ()
		{
			return owner.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && owner.activeSelf; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Host.StartCoroutine (this, routine);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Host.StopCoroutine (routine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
