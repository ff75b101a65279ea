// Stand-in for NGUI's UIPanel: a group of widgets, optionally clipped to a region (baseClipRegion: centre x, y and
// size z, w, shifted by clipOffset). It reports clip moves and, after a frame in which its widgets changed, a
// geometry update; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnGeometryUpdated();

    public delegate void OnClippingMoved(UIPanel panel);

    public OnGeometryUpdated onGeometryUpdated;
    public OnClippingMoved onClipMove;

    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private Vector4 mClipRange = Vector4.zero;
    [SerializeField] private Vector2 mClipOffset = Vector2.zero;
    [SerializeField] private Vector2 mClipSoftness = new Vector2(4f, 4f);

    private readonly Vector3[] mCorners = new Vector3[4];
    private int mGeometryHash;
    private bool mGeometryKnown;

    public override float alpha
    {
        get => mAlpha;
        set => mAlpha = Mathf.Clamp01(value);
    }

    public bool hasClipping => mClipRange.z > 0f && mClipRange.w > 0f;

    public Vector4 baseClipRegion
    {
        get => mClipRange;
        set
        {
            if (mClipRange == value)
                return;
            mClipRange = value;
            onClipMove?.Invoke(this);
        }
    }

    public Vector2 clipOffset
    {
        get => mClipOffset;
        set
        {
            if (mClipOffset == value)
                return;
            mClipOffset = value;
            onClipMove?.Invoke(this);
        }
    }

    public Vector2 clipSoftness
    {
        get => mClipSoftness;
        set => mClipSoftness = value;
    }

    // The clip region actually in use, in the panel's space: the screen's when there is no clipping.
    public Vector4 finalClipRegion
    {
        get
        {
            if (!hasClipping) {
                var size = GetViewSize();
                return new Vector4(0f, 0f, size.x, size.y);
            }
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
        }
    }

    // A drop-down's list (the panel "Items" under the drop-down's button) starts switched off in the prefab and is
    // switched on when opened; on a blank placeholder prefab it starts off the same way.
    protected override void Awake()
    {
        base.Awake();
        var parent = transform.parent;
        if (gameObject.m_IsPlaceholder && gameObject.name == "Items" && parent != null &&
            parent.gameObject.FindComponent(typeof(UIButton)) != null)
            gameObject.SetActive(false);
    }

    public float width => GetViewSize().x;

    public float height => GetViewSize().y;

    public Vector2 GetViewSize() => hasClipping ? new Vector2(mClipRange.z, mClipRange.w) : new Vector2(Screen.width, Screen.height);

    public override Vector3[] localCorners
    {
        get
        {
            var clip = finalClipRegion;
            var x0 = clip.x - 0.5f * clip.z;
            var y0 = clip.y - 0.5f * clip.w;
            var x1 = x0 + clip.z;
            var y1 = y0 + clip.w;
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
            for (var i = 0; i < 4; i++)
                corners[i] = cachedTransform.TransformPoint(corners[i]);
            return corners;
        }
    }

    // Whether the world point lies inside the clip region (always so without clipping).
    public bool IsVisible(Vector3 worldPos)
    {
        if (!hasClipping)
            return true;
        var p = cachedTransform.InverseTransformPoint(worldPos);
        var clip = finalClipRegion;
        return Mathf.Abs(p.x - clip.x) <= clip.z * 0.5f && Mathf.Abs(p.y - clip.y) <= clip.w * 0.5f;
    }

    // How far content with the given bounds (panel space) must move to lie within the clip region; content
    // smaller than the region is kept at its near side.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        var clip = finalClipRegion;
        var half = new Vector2(clip.z * 0.5f - mClipSoftness.x, clip.w * 0.5f - mClipSoftness.y);
        return new Vector3(Constrain(min.x, max.x, clip.x - half.x, clip.x + half.x, true),
            Constrain(min.y, max.y, clip.y - half.y, clip.y + half.y, false), 0f);
    }

    private static float Constrain(float min, float max, float areaMin, float areaMax, bool horizontal)
    {
        if (max - min <= areaMax - areaMin)
            return horizontal ? areaMin - min : areaMax - max;
        if (min > areaMin)
            return areaMin - min;
        if (max < areaMax)
            return areaMax - max;
        return 0f;
    }

    // Moves the target so its widgets lie within the clip region.
    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(cachedTransform, target);
        var offset = CalculateConstrainOffset(bounds.min, bounds.max);
        if (offset.sqrMagnitude <= 0f)
            return false;
        target.localPosition += offset;
        return true;
    }

    protected override void OnAnchor()
    {
        if (!hasClipping)
            return;
        var parent = cachedTransform.parent;
        var clip = finalClipRegion;
        var left = leftAnchor.target ? leftAnchor.GetSide(parent, true) : clip.x - clip.z * 0.5f;
        var right = rightAnchor.target ? rightAnchor.GetSide(parent, true) : clip.x + clip.z * 0.5f;
        var bottom = bottomAnchor.target ? bottomAnchor.GetSide(parent, false) : clip.y - clip.w * 0.5f;
        var top = topAnchor.target ? topAnchor.GetSide(parent, false) : clip.y + clip.w * 0.5f;
        var pos = cachedTransform.localPosition;
        baseClipRegion = new Vector4((left + right) * 0.5f - pos.x - mClipOffset.x, (bottom + top) * 0.5f - pos.y - mClipOffset.y,
            right - left, top - bottom);
    }

    protected virtual void LateUpdate()
    {
        var hash = 17;
        foreach (var w in GetComponentsInChildren<UIWidget>()) {
            var p = w.cachedTransform.position;
            hash = hash * 31 + p.GetHashCode();
            hash = hash * 31 + w.width * 7919 + w.height;
            hash = hash * 31 + w.color.GetHashCode();
        }
        if (mGeometryKnown && hash == mGeometryHash)
            return;
        mGeometryKnown = true;
        mGeometryHash = hash;
        onGeometryUpdated?.Invoke();
    }
}
