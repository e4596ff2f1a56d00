// A stand-in for the Unity engine: objects, components, coroutines and a frame loop (Engine.Step),
// only what easyEasing, the example and the tests call. It is not Unity and renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		// The component leaves its GameObject at the end of the first frame t seconds on.
		public static void Destroy(Object obj, float t) {
			Engine.destroyAt.Add((obj, Time.time + t));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(string methodName) {
			Engine.Run(this, (IEnumerator) Engine.Call(this, methodName));
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Parents add their position only; their rotation and scale are not modelled.
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		// Awake runs inside AddComponent, as in Unity.
		public T AddComponent<T>() where T : Component {
			T component = (T) Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour behaviour) {
				Engine.behaviours.Add(behaviour);
				Engine.Call(behaviour, "Awake");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls methodName on every MonoBehaviour of this object, with value when it takes one parameter.
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo method = behaviour.GetType().GetMethod(methodName, Engine.Instance);
				if(method != null) {
					method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
					received = true;
				}
			}
			if(!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug {
		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	// The frame loop that Unity runs; the game calls Step once a frame.
	public static class Engine {
		internal const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, float time)> destroyAt = new List<(Object, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt, int frame)> coroutines =
			new List<(MonoBehaviour, IEnumerator, float, int)>();
		static int frame;

		public static void Step(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach(MonoBehaviour behaviour in behaviours.ToArray()) {
				if(!behaviour.started) {
					behaviour.started = true;
					if(Call(behaviour, "Start") is IEnumerator routine) {
						Run(behaviour, routine);
					}
				}
			}
			foreach(MonoBehaviour behaviour in behaviours.ToArray()) {
				if(behaviour.started) {
					Call(behaviour, "Update");
				}
			}
			foreach(var coroutine in coroutines.ToArray()) {
				if(coroutine.frame < frame && Time.time >= coroutine.resumeAt) {
					coroutines.Remove(coroutine);
					Run(coroutine.owner, coroutine.routine);
				}
			}
			foreach(var entry in destroyAt.ToArray()) {
				if(entry.time <= Time.time) {
					destroyAt.Remove(entry);
					Component component = (Component) entry.obj;
					component.gameObject.components.Remove(component);
					behaviours.Remove(component as MonoBehaviour);
					coroutines.RemoveAll(coroutine => coroutine.owner == component);
					if(component is MonoBehaviour behaviour) {
						Call(behaviour, "OnDestroy");
					}
				}
			}
		}

		// Runs the routine to its next yield; it resumes in a later frame, once its WaitForSeconds has passed.
		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			if(routine.MoveNext()) {
				float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0;
				coroutines.Add((owner, routine, Time.time + wait, frame));
			}
		}

		// Calls a parameterless method by name, private too, as Unity finds Awake, Start and Update.
		internal static object Call(MonoBehaviour behaviour, string methodName) {
			MethodInfo method = behaviour.GetType().GetMethod(methodName, Instance, Type.EmptyTypes);
			return method?.Invoke(behaviour, null);
		}
	}
}
