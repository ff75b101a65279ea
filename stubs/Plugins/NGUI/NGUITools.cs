// Stand-in for NGUI's NGUITools helpers.
using UnityEngine;

public static class NGUITools
{
    // A random number between min and max, both included.
    public static int RandomRange(int min, int max)
    {
        if (min == max)
            return min;
        return Random.Range(min, max + 1);
    }

    public static bool GetActive(GameObject go) => go && go.activeInHierarchy;

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;
        for (var t = go.transform; t != null; t = t.parent) {
            var comp = t.gameObject.GetComponent<T>();
            if (comp != null)
                return comp;
        }
        return null;
    }
}
