// Stand-in for the Unity engine (no engine on this machine): placeholder prefabs. No prefab files
// exist here, so AssetBundle.LoadAsset<GameObject>(name) builds one the way a prefab would be filled:
// an inactive object named after the asset, with a RectTransform and the script class of that name,
// whose public serialized fields get blank parts:
//   engine component or GameObject -> a new child named after the field (an Image child also gets a
//   disabled Outline); Sprite/Texture2D/AudioClip -> a blank placeholder; a game script -> the nearest
//   ancestor carrying it, else (root script only) a new child carrying it, filled the same way;
//   [Serializable] plain class -> a new filled instance; array -> 20 elements ("<field><i>"), empty
//   for abstract element types and for numbers/strings/enums; List<T> -> empty; the rest keeps its
//   declared value.
// Prefabs.AddPart (the stand-in's own API, for the start) adds what a real prefab holds besides:
// a component on one of its objects or a new child, its fields filled by the same rule (not as the root script).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Prefabs
    {
        const int ArrayLength = 20;
        static readonly Assembly s_engine = typeof(Object).Assembly;

        internal static Type ScriptType(string name)
        {
            Type found = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (var t in types)
                    if (t.Name == name && !t.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(t))
                    {
                        if (asm.GetName().Name == "Game") return t;
                        found ??= t;
                    }
            }
            return found;
        }

        internal static GameObject Make(string name)
        {
            var root = new GameObject(name, typeof(RectTransform));
            root.SetActive(false);
            var type = ScriptType(name);
            if (type != null)
            {
                var s = root.AddComponent(type);
                FillObject(s, root, true, new HashSet<Type>());
            }
            return root;
        }

        /// A part of a prefab: the component added to one of its objects (or to a new child of it,
        /// named child), its fields filled as above; an Image shows a blank placeholder sprite, as a
        /// prefab's image shows its art.
        public static Component AddPart(GameObject go, Type type, string child = null)
        {
            if (child != null) go = Child(go, child);
            var c = go.AddComponent(type);
            FillObject(c, go, false, new HashSet<Type>());
            if (c is Image image) image.sprite = Sprite.Blank(go.name);
            return c;
        }

        static void FillObject(object o, GameObject owner, bool isRoot, HashSet<Type> plainStack)
        {
            foreach (var f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.DeclaringType.Assembly == s_engine) continue;
                f.SetValue(o, Value(f.FieldType, f.Name, f.GetValue(o), owner, isRoot, plainStack));
            }
        }

        static bool IsPlain(Type t) => t.IsValueType || t == typeof(string);

        static object Value(Type t, string name, object current, GameObject owner, bool isRoot, HashSet<Type> plainStack)
        {
            if (IsPlain(t)) return current;
            if (t.IsArray)
            {
                var et = t.GetElementType();
                if (IsPlain(et)) return current ?? Array.CreateInstance(et, 0);
                if (et.IsAbstract && !typeof(Graphic).IsAssignableFrom(et)) return Array.CreateInstance(et, 0);
                var arr = Array.CreateInstance(et, ArrayLength);
                for (int i = 0; i < ArrayLength; i++) arr.SetValue(Element(et, name + i, null, owner, isRoot, plainStack), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return current ?? Activator.CreateInstance(t);
            return Element(t, name, current, owner, isRoot, plainStack);
        }

        static object Element(Type t, string name, object current, GameObject owner, bool isRoot, HashSet<Type> plainStack)
        {
            if (t == typeof(GameObject)) return Child(owner, name);
            if (t == typeof(Sprite)) return Sprite.Blank(name);
            if (t == typeof(Texture2D) || t == typeof(Texture)) return Texture2D.Blank(name);
            if (t == typeof(AudioClip)) return AudioClip.Blank(name);
            if (typeof(Component).IsAssignableFrom(t) && t.Assembly == s_engine)
            {
                var ct = typeof(Graphic).IsAssignableFrom(t) && t.IsAbstract ? typeof(Image) : t;
                if (ct.IsAbstract || ct == typeof(Component) || ct == typeof(Behaviour) || ct == typeof(MonoBehaviour)) return current;
                var go = Child(owner, name);
                if (typeof(Transform).IsAssignableFrom(ct)) return go.transform;
                var c = go.AddComponent(ct);
                if (c is Image) go.AddComponent<Outline>().enabled = false;
                return c;
            }
            if (typeof(MonoBehaviour).IsAssignableFrom(t))
            {
                for (var p = owner.transform; p != null; p = p.parent)
                {
                    var a = p.gameObject.GetComponent(t);
                    if (a != null) return a;
                }
                if (!isRoot || t.IsAbstract) return null;
                var go = Child(owner, name);
                var s = go.AddComponent(t);
                FillObject(s, go, false, new HashSet<Type>());
                return s;
            }
            if (typeof(Object).IsAssignableFrom(t)) return current;
            if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && t.Assembly != s_engine)
            {
                if (!plainStack.Add(t)) return null;
                var inst = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                FillObject(inst, owner, isRoot, plainStack);
                plainStack.Remove(t);
                return inst;
            }
            return current;
        }

        static GameObject Child(GameObject owner, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(owner.transform, false);
            return go;
        }
    }
}
