// Plain stand-in of the Unity engine: MonoBehaviour (script lifecycle, coroutines, Invoke) and the by-name message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Every live script, in the order they were added.</summary>
		internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();

		internal bool awoken, live, started;

		/// <summary>Awake on the first activation; OnEnable/OnDisable as enabled-and-active changes.</summary>
		internal override void Refresh()
		{
			if (destroyed || (object)gameObjectField == null) {
				return;
			}
			bool active = gameObjectField.activeInHierarchy;
			if (active && !awoken) {
				awoken = true;
				Messages.Send(this, "Awake");
				if (destroyed) {
					return;
				}
				active = gameObjectField.activeInHierarchy;
			}
			bool nowLive = active && enabledField;
			if (nowLive != live) {
				live = nowLive;
				Messages.Send(this, nowLive ? "OnEnable" : "OnDisable");
			}
		}

		internal override void Teardown()
		{
			if (live) {
				live = false;
				Messages.Send(this, "OnDisable");
			}
			if (awoken) {
				awoken = false;
				Messages.Send(this, "OnDestroy");
			}
		}

		internal override void Release()
		{
			base.Release();
			all.Remove(this);
			Scheduler.StopAll(this);
			Scheduler.CancelInvokes(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Scheduler.Start(this, (IEnumerator)Messages.Invoke(m, this, null), methodName);
		}

		public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, c => c.routine == routine); }
		public void StopCoroutine(string methodName) { Scheduler.Stop(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { Scheduler.StopAll(this); }

		public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Scheduler.CancelInvokes(this); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Finds and calls script methods by name: any access level, most-derived declaration first.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount) {
						found = m;
						break;
					}
				}
			}
			cache[key] = found;
			return found;
		}

		/// <summary>
		/// Calls the message on the script; with one argument, a method taking it is preferred and a
		/// parameterless one accepted. Returns whether the script had a receiver.
		/// </summary>
		internal static bool Send(MonoBehaviour target, string name, object[] args = null)
		{
			MethodInfo m = Find(target.GetType(), name, args == null ? 0 : args.Length);
			if (m == null && args != null) {
				m = Find(target.GetType(), name, 0);
				args = null;
			}
			if (m == null) {
				return false;
			}
			Invoke(m, target, args);
			return true;
		}

		/// <summary>Like Send, returning what the method returned (Start may be a coroutine).</summary>
		internal static object Call(MonoBehaviour target, string name)
		{
			MethodInfo m = Find(target.GetType(), name, 0);
			return m == null ? null : Invoke(m, target, null);
		}

		/// <summary>Exceptions in scripts are logged and the frame goes on, as in Unity.</summary>
		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return null;
		}
	}
}
