// Stand-in for NGUI's UICamera: the UI's event source. There is no input device here; a caller (the host or a
// test) delivers an event to an object with Notify, which calls the method of that name (OnClick, OnPress,
// OnDrag, OnSelect, OnSubmit...) on each of the object's behaviours, as NGUI does.
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Vector2 lastEventPosition;

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy)
            return;
        foreach (var mb in go.GetComponents<MonoBehaviour>())
            if (mb != null && mb.enabled)
                Call(mb, funcName, obj);
    }

    private static void Call(MonoBehaviour target, string funcName, object obj)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(flags | BindingFlags.DeclaredOnly)) {
                if (m.Name != funcName)
                    continue;
                var ps = m.GetParameters();
                if (ps.Length == 0) {
                    m.Invoke(target, null);
                    return;
                }
                if (ps.Length == 1 && (obj == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(obj))) {
                    m.Invoke(target, new[] {obj});
                    return;
                }
            }
    }
}
