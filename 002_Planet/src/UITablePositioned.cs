/*
 * Lays out a GameObject's child transforms in a grid. Each child is measured, every column takes
 * the width of its widest child and every row the height of its tallest child, and the whole
 * layout is then shifted to the chosen horizontal and vertical pivot. A Reposition requested
 * before Start only raises repositionNow, which LateUpdate consumes, while Start itself lays out
 * immediately. The cached children list is cleared on every Reposition, so later hierarchy changes
 * are picked up. With keepWithinPanel, a parent scroll view or panel is found once in Start and
 * updated after each layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     Simple script that can be used to automatically position child objects in a table.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/TablePositioned")]
public class UITablePositioned : UIWidgetContainer
{
    public enum Direction
    {
        Down,
        Up
    }

    public enum VerticalPivotPosition
    {
        Top,
        Center,
        Bottom
    }

    public enum PivotPosition
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Sets the number of children per row; 0 or less puts every child in one row.
    /// </summary>
    public int columns;

    /// <summary>
    ///     Whether to ignore inactive child objects.
    /// </summary>
    public bool hideInactive = true;

    public Direction direction = Direction.Down;

    /// <summary>
    ///     Whether to constrain the child elements within a parent panel, if any.
    /// </summary>
    public bool keepWithinPanel;

    private UIScrollView mDrag;
    private readonly List<Transform> mChildren = new List<Transform>();
    private UIPanel mPanel;
    private bool mStarted;
    public OnReposition onReposition;
    public Vector2 padding = Vector2.zero;

    public PivotPosition pivotPosition;

    /// <summary>
    ///     Whether the children will be repositioned on the next LateUpdate.
    /// </summary>
    public bool repositionNow;

    public bool sorted;

    public VerticalPivotPosition VectivalPivotPosition;

    /// <summary>
    ///     Returns a sorted list of children, if the sorting option is specified.
    /// </summary>
    public List<Transform> children
    {
        get
        {
            // The list is rebuilt only while it is empty, so if every child is hidden, the
            // hierarchy is rescanned on each access.
            if (mChildren.Count == 0)
            {
                Transform myTrans = transform;

                mChildren.Clear();

                for (int i = 0; i < myTrans.childCount; ++i)
                {
                    Transform child = myTrans.GetChild(i);

                    if (child && child.gameObject)
                    {
                        if (!hideInactive || NGUITools.GetActive(child.gameObject))
                        {
                            mChildren.Add(child);
                        }
                    }
                }
                if (sorted)
                {
                    // Sorting is ordinal, so "Item10" comes before "Item2".
                    mChildren.Sort(SortByName);
                }
            }
            return mChildren;
        }
    }

    public delegate void OnReposition();

    public void DelayedReposition()
    {
        // Reposition runs 0.1 seconds of scaled time later, through WaitForSeconds.
        StartCoroutine(DelayedRepositionCoroutine());
    }

    public void Reposition()
    {
        if (mStarted)
        {
            Transform myTrans = transform;

            // Clearing the list forces the children getter to rescan the hierarchy.
            mChildren.Clear();
            List<Transform> childList = children;

            if (childList.Count > 0)
            {
                RepositionVariableSize(childList);
            }
            // A scroll view takes precedence, and the panel is constrained only when no scroll
            // view was found.
            if (mDrag != null)
            {
                mDrag.UpdateScrollbars(true);
                mDrag.RestrictWithinBounds(true);
            }
            else if (mPanel != null)
            {
                mPanel.ConstrainTargetToBounds(myTrans, true);
            }

            // Notify the listener that new positions are now set
            if (onReposition != null)
            {
                onReposition();
            }
        }
        else
        {
            repositionNow = true;
        }
    }

    public void RepositionPivot(List<Transform> children)
    {
        var width = 0f;
        var height = 0f;

        // Bounds are measured once, after layout and before any shifts, and only for the pivots
        // that need them.
        if (pivotPosition != PivotPosition.Left)
        {
            width = NGUIMath.CalculateRelativeWidgetBounds(transform).size.x;
        }
        if (VectivalPivotPosition != VerticalPivotPosition.Top)
        {
            height = NGUIMath.CalculateRelativeWidgetBounds(transform).size.y;
        }

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Vector3 pos = t.localPosition;

            // For example, Center with a table width of 200 and padding.x 10 moves every child
            // left by 110. Left removes only padding.x, the offset the layout added to every x.
            switch (pivotPosition)
            {
                case PivotPosition.Center:
                    pos.x -= width / 2 + padding.x;
                    break;

                case PivotPosition.Right:
                    pos.x -= width + padding.x;
                    break;

                case PivotPosition.Left:
                    pos.x -= padding.x;
                    break;
            }


            switch (VectivalPivotPosition)
            {
                case VerticalPivotPosition.Center:
                    pos.y += height / 2 + padding.y;
                    break;

                case VerticalPivotPosition.Bottom:
                    pos.y += height + padding.y;
                    break;

                case VerticalPivotPosition.Top:
                    pos.y -= padding.y;
                    break;
                // An unknown vertical value throws, while an unknown horizontal value leaves x as
                // it is.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            t.localPosition = pos;
        }
    }

    /// <summary>
    ///     Sort by the object's name.
    /// </summary>
    public static int SortByName(Transform a, Transform b)
    {
        return string.CompareOrdinal(a.name, b.name);
    }

    private IEnumerator DelayedRepositionCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        Reposition();
    }

    private void LateUpdate()
    {
        if (repositionNow)
        {
            // A flag set before Start is still consumed here, so layout can run once in Start and
            // again in the first LateUpdate.
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    ///     Repositions children that have different bounds.
    /// </summary>
    private void RepositionVariableSize(List<Transform> children)
    {
        var width = 0f;
        var height = 0f;

        // rows is Count / columns + 1, which is always enough: 6 children in 3 columns give 3 rows
        // with the last one unused, and 7 children also give 3 rows.
        int rows = columns > 0 ? children.Count/columns + 1 : 1;
        int cols = columns > 0 ? columns : children.Count;
        var bounds = new Bounds[rows,cols];
        // Default Bounds are zero-sized at the origin, so each column and row maximum also
        // contains the origin.
        var maximumColumnSizes = new Bounds[cols];
        var maximumRowSizes = new Bounds[rows];

        int currentColumn = 0, currentRow = 0;
        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            Vector3 scale = t.localScale;
            // Bounds are scaled by the child's localScale, so the grid uses the size the child
            // actually takes up.
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[currentRow, currentColumn] = b;
            maximumColumnSizes[currentColumn].Encapsulate(b);
            maximumRowSizes[currentRow].Encapsulate(b);
            // With columns at 0 or less this never wraps, and every child stays in row 0.
            if (++currentColumn >= columns && columns > 0)
            {
                currentColumn = 0;
                ++currentRow;
            }
        }

        currentColumn = 0;
        currentRow = 0;
        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds bound = bounds[currentRow, currentColumn];
            Bounds max = maximumColumnSizes[currentColumn];
            Bounds max2 = maximumRowSizes[currentRow];

            Vector3 pos = t.localPosition;
            // These two lines reduce to width - max.min.x + padding.x. Every child in a column
            // therefore gets the same x, and the column's leftmost extent starts at width +
            // padding.x.
            pos.x = width + bound.extents.x - bound.center.x;
            pos.x += bound.min.x - max.min.x + padding.x;

            if (direction == Direction.Down)
            {
                pos.y = -height - bound.extents.y - bound.center.y;
                // Centers the child in its row. A 20-high child in a 40-high row gets (20 - 40) *
                // 0.5 = -10, which moves it 10 down from the row top, before padding is
                // subtracted.
                pos.y += (bound.max.y - bound.min.y - max2.max.y + max2.min.y)*0.5f - padding.y;
            }
            else
            {
                // Up mirrors this, so rows grow upward from 0.
                pos.y = height + bound.extents.y - bound.center.y;
                pos.y -= (bound.max.y - bound.min.y - max2.max.y + max2.min.y)*0.5f - padding.y;
            }

            // Each column moves the cursor right by its widest child plus padding on both sides.
            width += max.max.x - max.min.x + padding.x*2f;

            t.localPosition = pos;
            if (++currentColumn >= columns && columns > 0)
            {
                currentColumn = 0;
                ++currentRow;
                width = 0f;
                // Each row moves the cursor down by its tallest child plus padding on both sides.
                height += max2.size.y + padding.y*2f;
            }
        }
        RepositionPivot(children);
    }

    private void Start()
    {
        // mStarted is set before Reposition, so this call lays out immediately instead of only
        // raising repositionNow.
        mStarted = true;

        if (keepWithinPanel)
        {
            mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            mDrag = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
        Reposition();
    }
}
