// Stand-in for UnityEngine (Object.Instantiate: deep copy of a hierarchy, references inside it remapped): written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_StubAssembly = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneHierarchy(go, parent, worldSpace, position, rotation);
            if (original is Component c)
            {
                var clone = CloneHierarchy(c.gameObject, parent, worldSpace, position, rotation);
                int index = c.gameObject.m_Components.IndexOf(c);
                return index >= 0 && index < clone.m_Components.Count ? clone.m_Components[index] : clone.GetComponent(c.GetType());
            }
            return CloneAsset(original);
        }

        static Object CloneAsset(Object original)
        {
            var type = original.GetType();
            Object copy;
            if (original is ScriptableObject) copy = ScriptableObject.CreateInstance(type);
            else copy = (Object)New(type);
            if (copy.m_InstanceID == 0) copy.GetInstanceID();
            // Copies every field by reference, private and non-serialized fields included, so a
            // list or array ends up shared between the original and the copy. Unity's Instantiate
            // of a ScriptableObject copies only serialized fields and gives the copy its own lists
            // and arrays.
            foreach (var f in AllFields(type)) f.SetValue(copy, f.GetValue(original));
            copy.m_Destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal static object New(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }

        static GameObject CloneHierarchy(GameObject original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var created = new List<GameObject>();
            var root = CloneObjects(original, map, created);
            root.name = original.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component src && !(src is Transform))
                    CopyComponent(src, (Component)pair.Value, map);

            var rt = root.transform;
            if (parent != null)
            {
                Engine.SetParentRaw(rt, parent);
                if (position.HasValue)
                {
                    rt.position = position.Value;
                    rt.rotation = rotation ?? Quaternion.identity;
                }
                else if (worldSpace)
                {
                    rt.position = original.transform.position;
                    rt.rotation = original.transform.rotation;
                }
            }
            else if (position.HasValue)
            {
                rt.localPosition = position.Value;
                rt.localRotation = rotation ?? Quaternion.identity;
            }
            else if (original.transform.m_Parent != null)
            {
                rt.localPosition = original.transform.position;
                rt.localRotation = original.transform.rotation;
            }
            foreach (var g in created)
            {
                g.m_IsAsset = false;
                Engine.Register(g);
                if (g.transform.m_Parent != null) g.m_SceneHandle = g.transform.m_Parent.gameObject.m_SceneHandle;
            }
            Engine.RefreshState(root);
            return root;
        }

        static GameObject CloneObjects(GameObject src, Dictionary<object, object> map, List<GameObject> created)
        {
            var go = new GameObject(src.name, true);
            created.Add(go);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Blank = src.m_Blank;
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            var st = src.transform;
            Transform t = st is RectTransform srt ? CopyRect(srt, Engine.ReplaceWithRectTransform(go)) : go.transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            map[st] = t;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)New(c.GetType());
                if (copy.m_InstanceID == 0) copy.GetInstanceID();
                Engine.AttachComponent(go, copy);
                map[c] = copy;
            }
            foreach (var child in st.m_Children)
            {
                var cg = CloneObjects(child.gameObject, map, created);
                cg.transform.m_Parent = t;
                t.m_Children.Add(cg.transform);
            }
            return go;
        }

        static RectTransform CopyRect(RectTransform src, RectTransform dst)
        {
            dst.CopyRectFrom(src);
            return dst;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            dst.hideFlags = src.hideFlags;
            foreach (var f in AllFields(src.GetType()))
            {
                bool engineType = f.DeclaringType.Assembly == s_StubAssembly;
                if (!engineType && !IsSerialized(f)) continue;
                var value = f.GetValue(src);
                if (value is Events.UnityEventBase ev && f.GetValue(dst) is Events.UnityEventBase dstEv)
                    foreach (var call in ev.m_Persistent)
                        dstEv.m_Persistent.Add((map.TryGetValue(call.target, out var t) ? (Object)t : call.target, call.method, call.arg));
                if (TryCopyValue(value, f.FieldType, map, engineType, 0, out var copy))
                    f.SetValue(dst, copy);
            }
        }

        /// <summary>Instance fields below the engine's own base classes (Object, Component, Behaviour, MonoBehaviour, Transform).</summary>
        static FieldInfo[] AllFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var fields)) return fields;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                     && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsLiteral) list.Add(f);
                fields = list.ToArray();
                s_Fields[type] = fields;
                return fields;
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType, 0);
        }

        static bool IsSerializableType(Type t, int depth)
        {
            if (depth > 1) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            if (t.IsGenericType && !typeof(Events.UnityEventBase).IsAssignableFrom(t)) return false;
            if (t.IsInterface || t.IsAbstract) return false;
            if (t.Assembly == s_StubAssembly && t.IsValueType) return true;
            return t.IsSerializable || typeof(Events.UnityEventBase).IsAssignableFrom(t);
        }

        /// <summary>Copies one field value the way Unity's serializer does; false keeps the destination's own value.</summary>
        static bool TryCopyValue(object value, Type fieldType, Dictionary<object, object> map, bool engineType, int depth, out object copy)
        {
            copy = value;
            if (value == null) return true;
            if (value is string || fieldType.IsValueType && !fieldType.IsGenericType) return true;
            if (value is Object o)
            {
                copy = map.TryGetValue(o, out var mapped) ? mapped : o;
                return true;
            }
            if (value is Delegate || value is Events.UnityEventBase) return false;
            var type = value.GetType();
            if (type.IsArray)
            {
                var src = (Array)value;
                var et = type.GetElementType();
                var arr = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    TryCopyValue(src.GetValue(i), et, map, engineType, depth + 1, out var e);
                    arr.SetValue(e, i);
                }
                copy = arr;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)value;
                var et = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in src)
                {
                    TryCopyValue(item, et, map, engineType, depth + 1, out var e);
                    list.Add(e);
                }
                copy = list;
                return true;
            }
            if (type.IsValueType) return true;
            if (engineType) return false;
            if (!type.IsSerializable || depth > 7) return false;
            var obj = New(type);
            foreach (var f in AllFields(type))
            {
                if (!IsSerialized(f)) continue;
                if (TryCopyValue(f.GetValue(value), f.FieldType, map, false, depth + 1, out var fv)) f.SetValue(obj, fv);
            }
            copy = obj;
            return true;
        }
    }
}
