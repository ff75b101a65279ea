// Stand-in for NGUI's UIScrollView: moves the content of a clipped panel. Moving shifts the panel's object and
// its clip offset the opposite way, so the clip region stays in place while the content slides under it. The
// drag amount (0..1 per axis) says where the clip region lies within the content's bounds.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public float scrollWheelFactor = 0.25f;
    public OnDragNotification onDragFinished;

    [System.NonSerialized] public Vector3 currentMomentum = Vector3.zero;

    private UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
                mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    // The content's bounds in the panel's space.
    public Bounds bounds => NGUIMath.CalculateRelativeWidgetBounds(transform, transform);

    public bool canMoveHorizontally => movement == Movement.Horizontal || movement == Movement.Unrestricted;

    public bool canMoveVertically => movement == Movement.Vertical || movement == Movement.Unrestricted;

    public bool shouldMoveHorizontally => canMoveHorizontally && bounds.size.x > ClipSize.x;

    public bool shouldMoveVertically => canMoveVertically && bounds.size.y > ClipSize.y;

    private Vector2 ClipSize
    {
        get
        {
            var clip = panel.finalClipRegion;
            var soft = panel.clipSoftness;
            return new Vector2(clip.z - 2f * soft.x, clip.w - 2f * soft.y);
        }
    }

    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        var offset = panel.clipOffset;
        offset.x -= relative.x;
        offset.y -= relative.y;
        panel.clipOffset = offset;
        UpdateScrollbars(false);
    }

    public void MoveAbsolute(Vector3 absolute)
    {
        var t = transform;
        var a = t.InverseTransformPoint(absolute);
        var b = t.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    // Places the clip region at the given drag amounts: x 0 = content's left edge, y 0 = content's top edge.
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        var b = bounds;
        if (b.size.x <= 0f && b.size.y <= 0f)
            return;
        var clip = panel.finalClipRegion;
        var size = ClipSize;
        var cx = Mathf.Lerp(b.min.x + size.x * 0.5f, b.max.x - size.x * 0.5f, x);
        var cy = Mathf.Lerp(b.max.y - size.y * 0.5f, b.min.y + size.y * 0.5f, y);
        var delta = new Vector3(canMoveHorizontally ? clip.x - cx : 0f, canMoveVertically ? clip.y - cy : 0f, 0f);
        if (delta != Vector3.zero) {
            transform.localPosition += delta;
            var offset = panel.clipOffset;
            offset.x -= delta.x;
            offset.y -= delta.y;
            panel.clipOffset = offset;
        }
        if (updateScrollbars)
            UpdateScrollbars(false);
    }

    public void ResetPosition()
    {
        var pv = UIWidget.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    public void UpdatePosition()
    {
        if (horizontalScrollBar != null || verticalScrollBar != null) {
            var x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
            var y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
            SetDragAmount(x, y, false);
        }
        UpdateScrollbars(false);
    }

    public void UpdateScrollbars() => UpdateScrollbars(true);

    // Shows the clip region's place and share of the content on the scroll bars.
    public virtual void UpdateScrollbars(bool recalculateBounds)
    {
        var b = bounds;
        var clip = panel.finalClipRegion;
        var size = ClipSize;
        if (horizontalScrollBar != null)
            SetBar(horizontalScrollBar, b.size.x, size.x, clip.x - size.x * 0.5f - b.min.x);
        if (verticalScrollBar != null)
            SetBar(verticalScrollBar, b.size.y, size.y, b.max.y - (clip.y + size.y * 0.5f));
    }

    private static void SetBar(UIProgressBar bar, float contentSize, float viewSize, float scrolled)
    {
        var range = contentSize - viewSize;
        var value = range > 0f ? Mathf.Clamp01(scrolled / range) : 0f;
        if (bar is UIScrollBar sb)
            sb.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
        bar.value = value;
    }

    // Moves the content back within the clip region; true when it had to move.
    public bool RestrictWithinBounds(bool instant)
    {
        var b = bounds;
        var constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (!canMoveHorizontally)
            constraint.x = 0f;
        if (!canMoveVertically)
            constraint.y = 0f;
        if (constraint.sqrMagnitude <= 0.1f)
            return false;
        MoveRelative(constraint);
        currentMomentum = Vector3.zero;
        return true;
    }

    // Scrolls by a wheel delta along the axes the view moves on.
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy || delta == 0f)
            return;
        var size = ClipSize;
        var step = delta * scrollWheelFactor;
        MoveRelative(new Vector3(canMoveHorizontally && !canMoveVertically ? -step * size.x : 0f,
            canMoveVertically ? -step * size.y : 0f, 0f));
        RestrictWithinBounds(true);
    }

    // A drag of the content by delta (panel space), as UIDragScrollView passes it on.
    internal void Drag(Vector2 delta)
    {
        MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
    }

    internal void Press(bool pressed)
    {
        if (pressed)
            return;
        RestrictWithinBounds(false);
        onDragFinished?.Invoke();
    }
}
