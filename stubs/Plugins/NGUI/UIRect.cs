// Stand-in for NGUI's UIRect: the base of widgets and panels, with four side anchors. An anchored rect places
// its sides relative to its anchor targets when the anchors are updated (each frame, or on ResetAndUpdateAnchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
        [System.NonSerialized] public UIRect rect;

        public AnchorPoint()
        {
        }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }

        // The side's position, in the given space, from the target's sides (or its position when it is no rect).
        internal float GetSide(Transform relativeTo, bool horizontal)
        {
            var targetRect = rect;
            if (targetRect == null || targetRect.cachedTransform != target) {
                var found = target.GetComponents<UIRect>();
                targetRect = rect = found.Length > 0 ? found[0] : null;
            }
            var corners = targetRect != null ? targetRect.worldCorners : null;
            Vector3 a, b;
            if (corners != null) {
                a = relativeTo != null ? relativeTo.InverseTransformPoint(corners[0]) : corners[0];
                b = relativeTo != null ? relativeTo.InverseTransformPoint(corners[2]) : corners[2];
            }
            else {
                a = b = relativeTo != null ? relativeTo.InverseTransformPoint(target.position) : target.position;
            }
            var from = horizontal ? a.x : a.y;
            var to = horizontal ? b.x : b.y;
            return Mathf.LerpUnclamped(from, to, relative) + absolute;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    protected Camera mAnchorCamera;

    public GameObject cachedGameObject => gameObject;

    public Transform cachedTransform => transform;

    public Camera anchorCamera
    {
        get
        {
            if (mAnchorCamera == null)
                mAnchorCamera = Camera.main;
            return mAnchorCamera;
        }
    }

    public bool isAnchored => leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target;

    public abstract float alpha { get; set; }

    public abstract Vector3[] localCorners { get; }

    public abstract Vector3[] worldCorners { get; }

    public virtual void Invalidate(bool includeChildren)
    {
    }

    public void SetAnchor(Transform t)
    {
        if (t != null && gameObject.m_IsPlaceholder && HasBlankAnchors)
            KeepPlace(t);
        leftAnchor.target = t;
        rightAnchor.target = t;
        topAnchor.target = t;
        bottomAnchor.target = t;
        ResetAnchors();
        UpdateAnchors();
    }

    // Anchor points as NGUI makes them, with no target: sides at the target's sides, which a prefab's values replace.
    private bool HasBlankAnchors => !isAnchored && leftAnchor.relative == 0f && rightAnchor.relative == 1f &&
        bottomAnchor.relative == 0f && topAnchor.relative == 1f &&
        leftAnchor.absolute == 0 && rightAnchor.absolute == 0 && bottomAnchor.absolute == 0 && topAnchor.absolute == 0;

    // A blank placeholder has no anchor values from a prefab, and the blank ones span the target: anchored to the UI
    // root, a HUD widget covered the whole screen (or more, with offsets from its sides). Its sides are tied to the
    // target's centre instead, at the offsets that keep its own place and size, as NGUI's editor keeps a widget in
    // place when it is given a target; offsets set later move its sides from that centre.
    private void KeepPlace(Transform t)
    {
        var centre = new AnchorPoint(0.5f) {target = t};
        var parent = cachedTransform.parent;
        var x = centre.GetSide(parent, true);
        var y = centre.GetSide(parent, false);
        var pos = cachedTransform.localPosition;
        var corners = localCorners;
        leftAnchor.Set(0.5f, pos.x + corners[0].x - x);
        rightAnchor.Set(0.5f, pos.x + corners[2].x - x);
        bottomAnchor.Set(0.5f, pos.y + corners[0].y - y);
        topAnchor.Set(0.5f, pos.y + corners[2].y - y);
    }

    public void SetAnchor(GameObject go)
    {
        SetAnchor(go != null ? go.transform : null);
    }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        var t = go != null ? go.transform : null;
        leftAnchor.Set(t, 0f, left);
        rightAnchor.Set(t, 1f, right);
        bottomAnchor.Set(t, 0f, bottom);
        topAnchor.Set(t, 1f, top);
        ResetAnchors();
        UpdateAnchors();
    }

    public void ResetAnchors()
    {
        leftAnchor.rect = leftAnchor.target ? leftAnchor.target.GetComponent<UIRect>() : null;
        rightAnchor.rect = rightAnchor.target ? rightAnchor.target.GetComponent<UIRect>() : null;
        bottomAnchor.rect = bottomAnchor.target ? bottomAnchor.target.GetComponent<UIRect>() : null;
        topAnchor.rect = topAnchor.target ? topAnchor.target.GetComponent<UIRect>() : null;
    }

    public void UpdateAnchors()
    {
        if (isAnchored)
            OnAnchor();
    }

    public virtual void ResetAndUpdateAnchors()
    {
        ResetAnchors();
        UpdateAnchors();
    }

    // Places the rect's sides from its anchors.
    protected abstract void OnAnchor();

    protected virtual void Awake()
    {
        ResetAnchors();
    }

    public virtual void Update()
    {
        UpdateAnchors();
    }
}
