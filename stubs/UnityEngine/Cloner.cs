// Stands in for Unity's engine: Instantiate's copy (new components, serialized fields copied, references remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies objects as Instantiate does. A GameObject's whole hierarchy is rebuilt with blank
    /// components, then each component's serializable fields are copied by reflection, with
    /// references into the copied tree pointed at their clones and all other references kept. Any
    /// other Object is copied field by field on its own.
    /// </summary>
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, (Vector3, Quaternion)? pose = null)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                Object copy = (Object)Blank(original.GetType());
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Runtime.BeginDefer();
            try
            {
                SceneRecord scene = parent != null ? parent.m_GameObject.m_Scene : Runtime.SceneForNew();
                GameObject root = CloneTree(src, map, scene);
                foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                {
                    if (p.Key is Component)
                    {
                        CopyFields(p.Key, p.Value, map, 0);
                    }
                }
                root.m_Name = src.m_Name + "(Clone)";
                Transform rt = root.transform, st = src.transform;
                if (pose.HasValue)
                {
                    rt.m_LocalPosition = pose.Value.Item1;
                    rt.m_LocalRotation = pose.Value.Item2;
                    rt.m_LocalScale = st.m_LocalScale;
                }
                else if (parent == null || worldStays)
                {
                    rt.m_LocalPosition = st.position;
                    rt.m_LocalRotation = st.rotation;
                    rt.m_LocalScale = parent == null ? st.m_LocalScale : st.lossyScale;
                    rt.SetParent(parent, true);
                }
                else
                {
                    rt.SetParent(parent, false);
                }
                if (Runtime.IsLive(root) && root.activeInHierarchy)
                {
                    Runtime.ActivateTree(root);
                }
                return original is GameObject ? root : (Object)map[original];
            }
            finally
            {
                Runtime.EndDefer();
            }
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, SceneRecord scene)
        {
            Transform st = src.transform;
            GameObject go = new GameObject(src.m_Name, scene, st.GetType());
            go.m_Active = src.m_Active;
            go.m_Tag = src.m_Tag;
            Transform t = go.transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component nc = (Component)Blank(c.GetType());
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.m_Children)
            {
                Transform ct = CloneTree(child.m_GameObject, map, scene).transform;
                ct.m_Parent = t;
                t.m_Children.Add(ct);
            }
            return go;
        }

        static object Blank(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }

        // Unity's rules: public or [SerializeField] fields of serializable types; engine stand-in types
        // (this assembly) keep their state in plain fields, so all of theirs count.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !IsSerializableType(f.FieldType))
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || t.Assembly == engine)
                    {
                        list.Add(f);
                    }
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                return t.GetArrayRank() == 1 && !e.IsArray && !IsList(e) && IsSerializableType(e);
            }
            if (IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !IsList(e) && IsSerializableType(e);
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsGenericType
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null field stays null and an object of a subclass keeps its own type, whereas
            // Unity's serializer rebuilds plain serializable fields as new instances of the
            // field's declared type.
            Type t = v?.GetType();
            if (v == null || v is string || t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Assembly == engine))
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object clone) ? clone : v;
            }
            if (v is UnityEventBase)
            {
                // Listeners added from code are not serialized, so a copy starts without them.
                return Activator.CreateInstance(v.GetType());
            }
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            // Nesting past depth 7 is cut to null here, whereas Unity's serializer stops at a
            // depth of 10.
            if (depth > 7)
            {
                return null;
            }
            object result = Blank(v.GetType());
            CopyFields(v, result, map, depth + 1);
            return result;
        }
    }
}
