// Stand-in for NGUI's UITable: lays its active children out in rows of `columns` (0: all in one row), each cell
// as wide as the widest child of its column and as tall as the tallest of its row, with padding around cells.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow;

    private bool mStarted;

    private void Start()
    {
        mStarted = true;
        Reposition();
    }

    private void LateUpdate()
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
        var children = new List<Transform>();
        for (var i = 0; i < transform.childCount; i++) {
            var t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
                children.Add(t);
        }
        if (children.Count == 0)
            return;
        var cols = columns > 0 ? columns : children.Count;
        var rows = (children.Count + cols - 1) / cols;
        var bounds = new Bounds[children.Count];
        var colWidth = new float[cols];
        var rowHeight = new float[rows];
        for (var i = 0; i < children.Count; i++) {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
        }
        var y = 0f;
        for (var r = 0; r < rows; r++) {
            var x = 0f;
            for (var c = 0; c < cols && r * cols + c < children.Count; c++) {
                var i = r * cols + c;
                var b = bounds[i];
                var z = children[i].localPosition.z;
                children[i].localPosition = new Vector3(x + padding.x - b.min.x, y - padding.y - b.max.y, z);
                x += colWidth[c] + padding.x * 2f;
            }
            y -= rowHeight[r] + padding.y * 2f;
        }
    }
}
