// Stand-in for Unity's prefabs and Instantiate.
// A prefab is a small JSON file (Resources/.../NAME.prefab) describing an object tree:
//   { "name": "...", "active": true, "tag": "...", "layer": 0,
//     "position": [x,y,z], "rotation": [ex,ey,ez], "scale": [x,y,z],       (local)
//     "components": [ { "type": "UILabel", "enabled": true, "fields": { "text": "...", ... } } ],
//     "children": [ ... ] }
// Field values: numbers, strings, booleans, enum names, [x,y(,z(,w))] for vectors, colours and rects,
// arrays for arrays and lists, objects for [Serializable] classes and inline assets (e.g. animation
// clips {"name":..,"length":..}); "@path/to/child" refers to an object of the same prefab ("@" is its
// root; a GameObject, Transform or component field gets the matching part of that object, and
// "@path:Type" picks a component by type name); "res:Path" loads a resource.
// A child { "include": "Prefabs/Parts/NAME" } is the tree in Resources/Prefabs/Parts/NAME.part (same
// format), built in its place as part of this prefab (its "@" paths are from this prefab's root).
// Instantiate copies the tree with the fields Unity serializes (public or [SerializeField]), pointing
// references inside the tree at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Prefabs
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static Dictionary<string, Type> types;

		internal static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
					foreach (Type t in ts)
						if (t != null && typeof(Component).IsAssignableFrom(t) && !types.ContainsKey(t.Name)) types[t.Name] = t;
				}
			}
			Type r;
			if (!types.TryGetValue(name, out r)) { types = null; throw new Exception("prefab: unknown component type " + name); }
			return r;
		}

		// ---- loading ----
		internal static JsonElement Parse(string file)
		{
			return JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).RootElement;
		}

		internal static GameObject Load(string file)
		{
			List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
			GameObject root = Build(Parse(file), null, pending);
			if (string.IsNullOrEmpty(root.name)) root.name = Path.GetFileNameWithoutExtension(file);
			foreach (KeyValuePair<Component, JsonElement> p in pending)
				foreach (JsonProperty f in p.Value.EnumerateObject())
					SetMember(p.Key, f.Name, f.Value, root);
			return root;
		}

		static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> pending)
		{
			string include = Str(e, "include");
			if (include != null) return Build(Resources.Part(include), parent, pending);
			GameObject go = new GameObject(Str(e, "name") ?? "", true);
			go.transform.SetParentLocal(parent);
			JsonElement v;
			if (e.TryGetProperty("active", out v)) go.SetActive(v.GetBoolean());
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("rotation", out v)) go.transform.localRotation = Quaternion.Euler((Vector3)Convert(v, typeof(Vector3), null));
			if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					Type t = FindType(Str(c, "type"));
					Component comp = t == typeof(Transform) ? go.transform : go.GetComponent(t) != null && t.GetCustomAttributes(typeof(DisallowMultipleComponent), true).Length > 0 ? go.GetComponent(t) : go.AddComponent(t);
					JsonElement en;
					if (c.TryGetProperty("enabled", out en))
					{
						if (comp is Behaviour) ((Behaviour)comp).enabled = en.GetBoolean();
						else SetMember(comp, "enabled", en, null);
					}
					JsonElement fields;
					if (c.TryGetProperty("fields", out fields)) pending.Add(new KeyValuePair<Component, JsonElement>(comp, fields));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Build(c, go.transform, pending);
			return go;
		}

		static string Str(JsonElement e, string name)
		{
			JsonElement v;
			return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(name, out v) ? v.GetString() : null;
		}

		static void SetMember(object target, string name, JsonElement value, GameObject root)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
				PropertyInfo p = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
			}
			throw new Exception("prefab: " + target.GetType().Name + " has no member " + name);
		}

		static float F(JsonElement a, int i) { return a.GetArrayLength() > i ? a[i].GetSingle() : 0; }

		static object Convert(JsonElement v, Type type, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (type == typeof(object)) return v.ValueKind == JsonValueKind.String ? v.GetString() : (object)v.GetDouble();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
			if (type == typeof(bool)) return v.GetBoolean();
			if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type);
			if (type == typeof(Vector3)) return new Vector3(F(v, 0), F(v, 1), F(v, 2));
			if (type == typeof(Vector2)) return new Vector2(F(v, 0), F(v, 1));
			if (type == typeof(Quaternion)) return Quaternion.Euler(F(v, 0), F(v, 1), F(v, 2));
			if (type == typeof(Color)) return new Color(F(v, 0), F(v, 1), F(v, 2), v.GetArrayLength() > 3 ? F(v, 3) : 1);
			if (type == typeof(Rect)) return new Rect(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (v.ValueKind == JsonValueKind.String)
				{
					string s = v.GetString();
					if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), type);
					if (s.StartsWith("@")) return Reference(s.Substring(1), type, root);
					throw new Exception("prefab: bad reference " + s);
				}
				Object asset = (Object)Activator.CreateInstance(type, true);
				Fill(asset, v, root);
				return asset;
			}
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				Array a = Array.CreateInstance(et, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray()) a.SetValue(Convert(x, et, root), i++);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(type);
				Type et = type.GetGenericArguments()[0];
				foreach (JsonElement x in v.EnumerateArray()) l.Add(Convert(x, et, root));
				return l;
			}
			object o = Activator.CreateInstance(type, true);
			Fill(o, v, root);
			return o;
		}

		static void Fill(object o, JsonElement v, GameObject root)
		{
			foreach (JsonProperty f in v.EnumerateObject()) SetMember(o, f.Name, f.Value, root);
		}

		static Object Reference(string path, Type type, GameObject root)
		{
			string compType = null;
			int colon = path.IndexOf(':');
			if (colon >= 0) { compType = path.Substring(colon + 1); path = path.Substring(0, colon); }
			Transform t = path == "" || path == "." ? root.transform : root.transform.Find(path);
			if (t == null) throw new Exception("prefab: no object " + path + " in " + root.name);
			if (compType != null) return t.gameObject.GetComponent(FindType(compType));
			if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
			if (type == typeof(Transform)) return t;
			Component c = t.gameObject.GetComponent(type);
			if (c == null) throw new Exception("prefab: " + path + " has no " + type.Name);
			return c;
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool placed)
		{
			Component comp = original as Component;
			if (comp != null)
			{
				GameObject copy = (GameObject)Instantiate(comp.gameObject, position, rotation, placed);
				int index = comp.gameObject.components.IndexOf(comp);
				return copy.components[index];
			}
			GameObject go = original as GameObject;
			// Any other Object is a shallow MemberwiseClone that keeps the original's name; Unity
			// copies such objects through its serializer and names the copy with (Clone).
			if (go == null) return (Object)typeof(object).GetMethod("MemberwiseClone", Flags).Invoke(original, null);

			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> made = new List<GameObject>();
			GameObject clone = CopyTree(go, null, map, made);
			clone.name = go.name + "(Clone)";
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			if (placed) { clone.transform.localPosition = position; clone.transform.localRotation = rotation; }
			else { clone.transform.localPosition = go.transform.position; clone.transform.localRotation = go.transform.rotation; }
			foreach (GameObject m in made) { m.isAsset = false; PlayerLoop.Register(m); }
			if (clone.activeSelf) PlayerLoop.Activate(clone);
			return clone;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject dst = new GameObject(src.name, true);
			made.Add(dst);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.tag = src.tag; dst.layer = src.layer;
			if (!src.activeSelf) dst.SetActive(false);
			dst.transform.SetParentLocal(parent);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = PlayerLoop.Create(c.GetType());
				n.Attach(dst);
				dst.components.Add(n);
				map[c] = n;
				if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, dst.transform, map, made);
			return dst;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.GetCustomAttributes(typeof(SerializeField), true).Length > 0;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					object v;
					if (CopyValue(f.GetValue(src), f.FieldType, map, out v)) f.SetValue(dst, v);
				}
		}

		static bool CopyValue(object v, Type type, Dictionary<object, object> map, out object result)
		{
			result = v;
			// A null field stays null in the copy; Unity's serializer cannot store null for
			// arrays, lists or [Serializable] class fields, so a Unity clone gets an empty array
			// or list or a new instance there.
			if (v == null) return true;
			if (v is Object)
			{
				object m;
				if (map.TryGetValue(v, out m)) result = m;
				return true;
			}
			Type vt = v.GetType();
			if (vt.IsValueType || v is string) return true;
			if (vt.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; CopyValue(a.GetValue(i), vt.GetElementType(), map, out e); n.SetValue(e, i); }
				result = n;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(vt);
				foreach (object x in (IList)v) { object e; CopyValue(x, null, map, out e); n.Add(e); }
				result = n;
				return true;
			}
			if (vt.IsSerializable && !(v is Delegate) && !(v is IDictionary))
			{
				object n = Activator.CreateInstance(vt, true);
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
					{
						if (!Serialized(f)) continue;
						object e;
						if (CopyValue(f.GetValue(v), f.FieldType, map, out e)) f.SetValue(n, e);
					}
				result = n;
				return true;
			}
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
}
