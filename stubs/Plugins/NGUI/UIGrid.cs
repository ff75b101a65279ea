// Stand-in for NGUI's UIGrid: lays its active children out in cells of cellWidth x cellHeight, maxPerLine to a
// row (0: one row), in child order, and reports each layout through onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;
    public OnReposition onReposition;

    private bool mStarted;

    private List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (var i = 0; i < transform.childCount; i++) {
            var t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
                list.Add(t);
        }
        return list;
    }

    private void Start()
    {
        mStarted = true;
        Reposition();
    }

    private void Update()
    {
        if (repositionNow)
            Reposition();
    }

    public virtual void Reposition()
    {
        if (!mStarted && !gameObject.activeInHierarchy) {
            repositionNow = true;
            return;
        }
        repositionNow = false;
        int x = 0, y = 0;
        foreach (var t in GetChildList()) {
            var z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) {
                x = 0;
                ++y;
            }
        }
        onReposition?.Invoke();
    }
}
