// Stand-in for the Unity engine: the copying behind Object.Instantiate. A GameObject is copied with its children
// and components; script components get their serialized fields (public or [SerializeField]) copied, with
// references into the copied hierarchy pointed at the copies, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                BindingFlags.DeclaredOnly;

        public static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null) {
                var copy = original.ShallowCopy();
                copy.ResetIdentityAfterCopy();
                copy.AfterCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CreateHierarchy(sourceRoot, map);
            foreach (var pair in map)
                if (pair.Key is Component source && !(source is Transform))
                    CopyComponent(source, (Component) pair.Value, map);
            root.name = sourceRoot.name + "(Clone)";
            if (parent != null)
                root.transform.SetParent(parent, worldPositionStays);
            var newlyInScene = new List<GameObject>();
            foreach (var value in map.Values)
                if (value is GameObject go)
                    newlyInScene.Add(go);
            if (parent == null || !parent.gameObject.m_IsAsset) {
                foreach (var go in newlyInScene)
                    go.RegisterInScene();
                foreach (var go in newlyInScene)
                    foreach (var c in go.m_Components.ToArray())
                        c.OnAdded();
            }
            return map[original];
        }

        private static GameObject CreateHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true) {
                layer = source.layer,
                tag = source.tag,
                m_IsPlaceholder = source.m_IsPlaceholder
            };
            if (!source.activeSelf)
                go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.m_Components) {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component copy;
                if (c.GetType().Assembly == typeof(Object).Assembly) {
                    copy = (Component) c.ShallowCopy();
                    copy.ResetIdentityAfterCopy();
                    copy.AfterCopy();
                }
                else {
                    copy = (Component) Activator.CreateInstance(c.GetType(), true);
                }
                go.AttachComponent(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.m_Children) {
                var childCopy = CreateHierarchy(child.gameObject, map);
                childCopy.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        private static void CopyComponent(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour sb && target is Behaviour tb)
                tb.enabled = sb.enabled;
            if (source.GetType().Assembly == typeof(Object).Assembly) {
                // Engine components were copied whole; point their references into the new hierarchy.
                for (var t = source.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                    foreach (var field in t.GetFields(FieldFlags))
                        if (typeof(Object).IsAssignableFrom(field.FieldType) && field.Name != nameof(Component.m_GameObject)) {
                            var value = (Object) field.GetValue(source);
                            if (!ReferenceEquals(value, null) && map.TryGetValue(value, out var mapped))
                                field.SetValue(target, mapped);
                        }
                return;
            }
            CopySerializedFields(source, target, source.GetType(), typeof(MonoBehaviour), map);
        }

        private static void CopySerializedFields(object source, object target, Type type, Type stopAt,
            Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType) {
                if (t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t))
                    break;
                foreach (var field in t.GetFields(FieldFlags)) {
                    if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                        continue;
                    if (TryCopyValue(field.FieldType, field.GetValue(source), map, out var value))
                        field.SetValue(target, value);
                }
            }
        }

        // Copies a serialized value; false for types the engine does not serialize (the new object keeps its own).
        private static bool TryCopyValue(Type type, object value, Dictionary<Object, Object> map, out object result)
        {
            result = null;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) {
                result = value;
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type)) {
                var obj = value as Object;
                result = !ReferenceEquals(obj, null) && map.TryGetValue(obj, out var mapped) ? mapped : obj;
                return true;
            }
            if (type.IsValueType) {
                result = value;
                return type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly;
            }
            if (type.IsArray && type.GetArrayRank() == 1) {
                // A null array or list stays null here; Unity's serializer turns it into an empty
                // one.
                if (value == null)
                    return true;
                var elementType = type.GetElementType();
                var source = (Array) value;
                var copy = Array.CreateInstance(elementType, source.Length);
                for (var i = 0; i < source.Length; i++) {
                    if (!TryCopyValue(elementType, source.GetValue(i), map, out var element))
                        return false;
                    copy.SetValue(element, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                if (value == null)
                    return true;
                var elementType = type.GetGenericArguments()[0];
                var copy = (IList) Activator.CreateInstance(type);
                foreach (var item in (IList) value) {
                    if (!TryCopyValue(elementType, item, map, out var element))
                        return false;
                    copy.Add(element);
                }
                result = copy;
                return true;
            }
            if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) &&
                type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    Type.EmptyTypes, null) != null) {
                // A null stays null here; Unity's serializer gives a field of a serializable class
                // a new instance instead.
                if (value == null)
                    return true;
                // The copy keeps the value's own derived type; Unity serializes by the field's
                // declared type and drops the derived part.
                var copy = Activator.CreateInstance(value.GetType(), true);
                CopySerializedFields(value, copy, value.GetType(), typeof(object), map);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
