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
        leftAnchor.target = t;
        rightAnchor.target = t;
        topAnchor.target = t;
        bottomAnchor.target = t;
        ResetAnchors();
        UpdateAnchors();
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
