/*
 * Builds scene content by hand. It creates named objects and components, attaches placeholder
 * sprites, silent clips and a simple scale animation, and writes fields of any access level by
 * reflection so builders can wire private references. Set first converts each value to the field's
 * declared type, rebuilding element sequences as arrays or lists and moving between a GameObject
 * and a component on it. Prefabs are made through EngineHost.CreatePrefab with a fill callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BingoHost
{
    // Helpers the scene builders share: objects, components, private field wiring, blank art.
    public static class SceneKit
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// A parented object keeps its local placement and starts at the parent's origin, while one
        /// without a parent is created at the scene root.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
                go.transform.localPosition = Vector3.zero;
            }
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

        // Adds T on a new child object named name.
        public static T Add<T>(string name, Transform parent) where T : Component => Obj(name, parent).AddComponent<T>();

        /// <summary>
        /// Checks the type and then each base type for a field declared there, at any access level,
        /// instance or static. This reaches private fields of base classes that a single GetField
        /// misses, and it returns null when none is found.
        /// </summary>
        public static FieldInfo Field(Type t, string field)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(field, All | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f;
                }
            }
            return null;
        }

        // Sets a field (any access level, searching base types); arrays and lists are converted element-wise.
        public static T Set<T>(T target, string field, object value)
        {
            // The field is looked up on the runtime type, and a missing name throws
            // MissingFieldException naming the type and the field.
            var f = Field(target.GetType(), field) ?? throw new MissingFieldException(target.GetType().Name, field);
            f.SetValue(target, Convert(value, f.FieldType));
            return target;
        }

        // Reads a field (any access level, searching base types).
        public static object Get(object target, string field)
        {
            var f = Field(target.GetType(), field) ?? throw new MissingFieldException(target.GetType().Name, field);
            return f.GetValue(target);
        }

        static object Convert(object value, Type type)
        {
            // Null passes through unchanged, as does a value already of the target type, such as a
            // Sprite going into a Sprite field.
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            // Any non-string sequence is rebuilt element by element, so a Button[] can fill a
            // List<Button>. The target must be an array or a generic type whose first argument is
            // the element type.
            if (value is IEnumerable items && !(value is string))
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                foreach (var item in items)
                {
                    list.Add(Convert(item, elem));
                }
                if (!type.IsArray)
                {
                    return list;
                }
                var arr = Array.CreateInstance(elem, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            // A GameObject given for a component field stores that object's component of the
            // field's type, which is null if it has none.
            if (value is GameObject go && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            if (value is Component c && type == typeof(GameObject))
            {
                return c.gameObject;
            }
            if (type.IsEnum)
            {
                // Enum.ToObject turns a number or an enum value into the field's enum type by its
                // underlying value.
                return Enum.ToObject(type, value);
            }
            return System.Convert.ChangeType(value, type);
        }

        public static Sprite Sprite(string name)
        {
            var s = new Sprite();
            s.name = name;
            return s;
        }

        // A one-second blank clip.
        public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

        // A legacy Animation on go whose default clip scales it over length seconds.
        public static Animation Anim(GameObject go, string clip, float length)
        {
            var c = new AnimationClip { name = clip, legacy = true };
            // Scale x runs from 1 to 1.2 at half the length and back to 1, so with a length of 0.6
            // the peak is at 0.3 seconds.
            c.SetCurve("", typeof(Transform), "localScale.x", new AnimationCurve(new Keyframe(0, 1), new Keyframe(length / 2, 1.2f), new Keyframe(length, 1)));
            var a = go.AddComponent<Animation>();
            a.clip = c;
            return a;
        }

        public static SpriteRenderer Spr(string name, Transform parent, string sprite = null)
        {
            var r = Add<SpriteRenderer>(name, parent);
            r.sprite = Sprite(sprite ?? name);
            return r;
        }

        public static Image Img(string name, Transform parent, string sprite = null)
        {
            var i = Add<Image>(name, parent);
            i.sprite = Sprite(sprite ?? name);
            return i;
        }

        public static TextMeshPro Tmp(string name, Transform parent, string text = "")
        {
            var t = Add<TextMeshPro>(name, parent);
            t.text = text;
            return t;
        }

        public static TextMeshProUGUI Ugui(string name, Transform parent, string text = "")
        {
            var t = Add<TextMeshProUGUI>(name, parent);
            t.text = text;
            return t;
        }

        // A Button with an Image whose sprite is named after it.
        public static Button Btn(string name, Transform parent)
        {
            var b = Add<Button>(name, parent);
            Add<Image>(b.gameObject).sprite = Sprite(name);
            return b;
        }

        public static GameObject Prefab(string name, Action<GameObject> fill) => EngineHost.CreatePrefab(name, fill);

        public static T Prefab<T>(string name, Action<T> fill) where T : Component
        {
            T comp = null;
            // comp is assigned only inside the callback, so the method returns the component added
            // to the prefab object, or null if the callback did not run.
            EngineHost.CreatePrefab(name, go =>
            {
                comp = go.AddComponent<T>();
                fill?.Invoke(comp);
            });
            return comp;
        }
    }
}
