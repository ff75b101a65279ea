// Stand-in for NGUI's UIWidget: a rectangle of the UI with a size, pivot, colour and depth. It keeps what is set
// on it and works out its corners from its transform; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    public delegate void OnDimensionsChanged();

    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, List<Vector3> verts, List<Vector2> uvs, List<Color> cols);

    public OnDimensionsChanged onChange;

    // Runs after the widget's geometry was (re)built; the stand-in builds none, so the lists stay empty.
    public OnPostFillCallback onPostFill;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public bool autoResizeBoxCollider;
    public float aspectRatio = 1f;

    private readonly Vector3[] mCorners = new Vector3[4];

    public Color color
    {
        get => mColor;
        set => mColor = value;
    }

    public override float alpha
    {
        get => mColor.a;
        set => mColor.a = value;
    }

    public Pivot pivot
    {
        get => mPivot;
        set => mPivot = value;
    }

    public Vector2 pivotOffset => GetPivotOffset(mPivot);

    public int depth
    {
        get => mDepth;
        set => mDepth = value;
    }

    public int width
    {
        get => mWidth;
        set => SetDimensions(value, mHeight);
    }

    public int height
    {
        get => mHeight;
        set => SetDimensions(mWidth, value);
    }

    public virtual Material material { get; set; }

    public virtual Texture mainTexture
    {
        get => material != null ? material.mainTexture : null;
        set { }
    }

    public static Vector2 GetPivotOffset(Pivot pv)
    {
        var x = pv == Pivot.Top || pv == Pivot.Center || pv == Pivot.Bottom ? 0.5f
            : pv == Pivot.TopRight || pv == Pivot.Right || pv == Pivot.BottomRight ? 1f : 0f;
        var y = pv == Pivot.Left || pv == Pivot.Center || pv == Pivot.Right ? 0.5f
            : pv == Pivot.TopLeft || pv == Pivot.Top || pv == Pivot.TopRight ? 1f : 0f;
        return new Vector2(x, y);
    }

    public void SetDimensions(int w, int h)
    {
        w = Mathf.Max(w, 2);
        h = Mathf.Max(h, 2);
        if (mWidth == w && mHeight == h)
            return;
        mWidth = w;
        mHeight = h;
        if (autoResizeBoxCollider)
            ResizeCollider();
        mChanged = true;
    }

    // The dimensions changed since the last update: onChange is raised on the widget's next update, once the
    // layout pass (anchors) has run, so views that subscribe right after anchoring a widget hear of it.
    private bool mChanged;

    // A widget of a blank placeholder prefab has no anchors from the prefab: its first layout is reported as a change
    // on its first update, as the prefab's anchored widgets report theirs.
    protected override void Awake()
    {
        base.Awake();
        mChanged = gameObject.m_IsPlaceholder;
    }

    // A placeholder widget without the prefab's anchors does not follow what the prefab anchors it to: a re-anchor
    // is reported as a change, as the prefab's widget reports its new place.
    public override void ResetAndUpdateAnchors()
    {
        base.ResetAndUpdateAnchors();
        mChanged |= gameObject.m_IsPlaceholder && !isAnchored;
    }

    // A widget switched off is laid out anew when switched on again: that layout is reported as a change on its first
    // update back.
    protected virtual void OnDisable() => mChanged = true;

    public override void Update()
    {
        base.Update();
        if (!mChanged)
            return;
        mChanged = false;
        onChange?.Invoke();
    }

    // Corners in the widget's own space: bottom-left, top-left, top-right, bottom-right.
    public override Vector3[] localCorners
    {
        get
        {
            var offset = pivotOffset;
            var x0 = -offset.x * mWidth;
            var y0 = -offset.y * mHeight;
            var x1 = x0 + mWidth;
            var y1 = y0 + mHeight;
            mCorners[0] = new Vector3(x0, y0);
            mCorners[1] = new Vector3(x0, y1);
            mCorners[2] = new Vector3(x1, y1);
            mCorners[3] = new Vector3(x1, y0);
            return mCorners;
        }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            var corners = localCorners;
            var t = cachedTransform;
            for (var i = 0; i < 4; i++)
                corners[i] = t.TransformPoint(corners[i]);
            return corners;
        }
    }

    // The drawn rectangle in the widget's space: left, bottom, right, top.
    public virtual Vector4 drawingDimensions
    {
        get
        {
            var offset = pivotOffset;
            var x0 = -offset.x * mWidth;
            var y0 = -offset.y * mHeight;
            return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }

    public void ResizeCollider()
    {
        var box = GetComponent<BoxCollider>();
        if (box == null)
            return;
        var offset = pivotOffset;
        box.center = new Vector3((0.5f - offset.x) * mWidth, (0.5f - offset.y) * mHeight, box.center.z);
        box.size = new Vector3(mWidth, mHeight, box.size.z);
    }

    public virtual void MakePixelPerfect()
    {
        var pos = cachedTransform.localPosition;
        cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        cachedTransform.localScale = Vector3.one;
    }

    protected override void OnAnchor()
    {
        var t = cachedTransform;
        var parent = t.parent;
        var pos = t.localPosition;
        var offset = pivotOffset;
        var left = pos.x - offset.x * mWidth;
        var bottom = pos.y - offset.y * mHeight;
        var right = left + mWidth;
        var top = bottom + mHeight;

        if (leftAnchor.target)
            left = leftAnchor.GetSide(parent, true);
        if (rightAnchor.target)
            right = rightAnchor.GetSide(parent, true);
        if (bottomAnchor.target)
            bottom = bottomAnchor.GetSide(parent, false);
        if (topAnchor.target)
            top = topAnchor.GetSide(parent, false);

        var w = Mathf.FloorToInt(right - left + 0.5f);
        var h = Mathf.FloorToInt(top - bottom + 0.5f);
        t.localPosition = new Vector3(Mathf.Lerp(left, right, offset.x), Mathf.Lerp(bottom, top, offset.y), pos.z);
        mChanged |= t.localPosition != pos;
        SetDimensions(w, h);

        // A blank placeholder child widget without anchors of its own spans the width its parent is laid out to, as
        // a prefab's inner widget anchored to the sides of its frame does (an inner background under its frame).
        foreach (Transform child in t)
            if (child.gameObject.m_IsPlaceholder)
                foreach (var widget in child.gameObject.GetComponents<UIWidget>())
                    if (!widget.isAnchored)
                        widget.SetDimensions(mWidth, widget.mHeight);
    }
}
