// Stand-in for Unity's scene objects: Object, GameObject, Transform, Component, Behaviour and MonoBehaviour.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T) (Object) (original as GameObject).Copy ();
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate (original);
			(copy as GameObject).transform.position = position;
			(copy as GameObject).transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only a GameObject is handled, by taking it out of the scene at once; it never compares
		/// equal to null, and a component passed here stays, unlike Unity.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject gameObject)
			{
				gameObject.transform.SetParent (null, true);
				Engine.Roots.Remove (gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.Roots.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform) components[0]; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// No Awake or OnEnable is sent, unlike Unity, which sends them as a component is added to
		/// an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> ()
		{
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children)
			{
				if (found == null && child.gameObject.activeSelf)
				{
					found = child.gameObject.GetComponentInChildren<T> ();
				}
			}
			return found;
		}

		public void SetActive (bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy)
			{
				foreach (MonoBehaviour behaviour in Engine.Behaviours (new[] { this }))
				{
					Engine.Send (behaviour, "OnEnable");
				}
			}
		}

		public static GameObject Find (string name)
		{
			return Engine.Active (Engine.Roots).FirstOrDefault (o => o.name == name);
		}

		public static GameObject FindWithTag (string tag)
		{
			return Engine.Active (Engine.Roots).FirstOrDefault (o => o.tag == tag);
		}

		internal GameObject Copy ()
		{
			GameObject copy = (GameObject) MemberwiseClone ();
			copy.components = components.ConvertAll (c => c.CopyTo (copy));
			Engine.Roots.Add (copy);
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy ().transform.SetParent (copy.transform, false);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner)
		{
			Component copy = (Component) MemberwiseClone ();
			copy.gameObject = owner;
			if (copy is Transform transform)
			{
				transform.parent = null;
				transform.children = new List<Transform> ();
			}
			if (copy is UI.Button button)
			{
				button.onClick = new Events.UnityEvent ();
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public Transform Find (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}

		/// <summary>
		/// worldPositionStays is ignored and positions are never relative, so moving a parent
		/// leaves its children in place, unlike Unity.
		/// </summary>
		public void SetParent (Transform parent, bool worldPositionStays)
		{
			if (this.parent == null)
			{
				Engine.Roots.Remove (gameObject);
			}
			else
			{
				this.parent.children.Remove (this);
			}
			this.parent = parent;
			if (parent == null)
			{
				Engine.Roots.Add (gameObject);
			}
			else
			{
				parent.children.Add (this);
			}
		}

		public void Rotate (Vector3 eulers)
		{
			rotation.eulerAngles = rotation.eulerAngles + eulers;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, Engine.Messages);
			Engine.Run ((IEnumerator) method.Invoke (this, method.GetParameters ().Length == 0 ? null : new[] { value }));
		}
	}
}
