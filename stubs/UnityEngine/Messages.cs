// Stand-in for Unity's message dispatch (SendMessage and the engine's own calls such as Update):
// methods are found by name on every script of the object, private ones included.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name)
		{
			MethodInfo[] m;
			if (cache.TryGetValue((t, name), out m)) return m;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo mi in b.GetMethods(Flags | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !l.Exists(x => x.GetBaseDefinition() == mi.GetBaseDefinition())) l.Add(mi);
			return cache[(t, name)] = l.ToArray();
		}

		/// <summary>The receiver for a message: with a value, a one-parameter method that takes it (by type,
		/// numbers converted), else the parameterless one; without a value, the parameterless one.</summary>
		static MethodInfo Pick(MethodInfo[] ms, bool hasValue, object value, out object[] args)
		{
			args = null;
			MethodInfo none = null;
			if (hasValue)
			{
				foreach (MethodInfo m in ms)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) { none = m; continue; }
					Type pt = ps[0].ParameterType;
					if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) { args = new[] { value }; return m; }
				}
				foreach (MethodInfo m in ms)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && value is IConvertible && ps[0].ParameterType.IsPrimitive && !(value is string))
					{
						try { args = new[] { Convert.ChangeType(value, ps[0].ParameterType) }; return m; } catch (Exception) { }
					}
				}
				args = new object[0];
				return none;
			}
			foreach (MethodInfo m in ms)
				if (m.GetParameters().Length == 0) { args = new object[0]; return m; }
			return null;
		}

		internal static object CallByName(MonoBehaviour target, string method, bool hasValue, object value)
		{
			object[] args;
			MethodInfo m = Pick(Methods(target.GetType(), method), hasValue, value, out args);
			if (m == null) { Debug.LogError("Method " + method + " not found on " + target.GetType().Name); return null; }
			return Call(target, m, args);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		/// <summary>Engine message (Awake, Update, OnDestroy...): called when the script has it.</summary>
		internal static object Engine(MonoBehaviour target, string method, params object[] args)
		{
			foreach (MethodInfo m in Methods(target.GetType(), method))
				if (m.GetParameters().Length == args.Length) return Call(target, m, args);
			return null;
		}
		internal static bool Has(MonoBehaviour target, string method) { return Methods(target.GetType(), method).Length > 0; }

		internal static void Send(GameObject go, string method, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					object[] args;
					MethodInfo m = Pick(Methods(mb.GetType(), method), hasValue, value, out args);
					if (m == null) continue;
					received = true;
					Call(mb, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver! (" + go.name + ")");
		}
	}
}
