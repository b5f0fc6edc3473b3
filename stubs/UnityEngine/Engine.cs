// Stand-in for Unity's player loop: the scene's root objects, the messages sent to scripts, frames and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> Roots = new List<GameObject> ();
		static List<IEnumerator> coroutines = new List<IEnumerator> ();

		internal static IEnumerable<GameObject> Active (IEnumerable<GameObject> objects)
		{
			foreach (GameObject gameObject in objects.Where (o => o.activeSelf).ToList ())
			{
				yield return gameObject;
				foreach (GameObject child in Active (gameObject.transform.children.Select (c => c.gameObject)))
				{
					yield return child;
				}
			}
		}

		internal static List<MonoBehaviour> Behaviours (IEnumerable<GameObject> objects)
		{
			return Active (objects).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}

		internal static void Send (MonoBehaviour behaviour, string message)
		{
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
			{
				behaviour.GetType ().GetMethod (message, Messages)?.Invoke (behaviour, null);
			}
		}

		/// <summary>
		/// Coroutines here belong to no object, so deactivating or destroying it does not stop
		/// them, unlike Unity, which stops them then.
		/// </summary>
		internal static void Run (IEnumerator routine)
		{
			if (routine.MoveNext ())
			{
				coroutines.Add (routine);
			}
		}

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour behaviour in Behaviours (Roots).Where (b => !b.started))
			{
				behaviour.started = behaviour.enabled && behaviour.gameObject.activeInHierarchy;
				Send (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours (Roots).Where (b => b.started))
			{
				Send (behaviour, "Update");
			}
			foreach (IEnumerator routine in coroutines.ToList ())
			{
				if (routine.Current is WaitForSeconds wait && (wait.seconds -= Time.deltaTime) > 0)
				{
					continue;
				}
				if (!routine.MoveNext ())
				{
					coroutines.Remove (routine);
				}
			}
		}

		public static void Clear ()
		{
			Roots.Clear ();
			coroutines.Clear ();
			Time.timeScale = 1;
		}
	}
}
