// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform.
using UnityEngine;

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform trans) => CalculateRelativeWidgetBounds(trans, trans);

    // Bounds of the active widgets under content, in relativeTo's local space.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        if (content == null || relativeTo == null)
            return new Bounds(Vector3.zero, Vector3.zero);
        var found = false;
        var min = Vector3.zero;
        var max = Vector3.zero;
        foreach (var w in content.GetComponentsInChildren<UIWidget>()) {
            if (!w.enabled)
                continue;
            foreach (var corner in w.worldCorners) {
                var v = relativeTo.InverseTransformPoint(corner);
                if (!found) {
                    min = max = v;
                    found = true;
                }
                else {
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }
            }
        }
        if (!found)
            return new Bounds(Vector3.zero, Vector3.zero);
        var b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }
}
