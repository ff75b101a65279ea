using System;
using System.Collections;
using UnityEngine;

/// <summary>
///     The project's NGUI scroll view. Moves of the content raise MovedRelative with the move, and MovedTop or MovedBottom by the
///     direction the content went; arriving at the content's top or bottom edge raises TopReached or BottomReached.
///     DragAmountSet follows each placement by drag amount.
/// </summary>
public class UIScrollViewAdv : UIScrollView
{
    private const float EdgeTolerance = 1f;

    public event Action<Vector3> MovedRelative;
    public event Action MovedTop;
    public event Action MovedBottom;
    public event Action TopReached;
    public event Action BottomReached;
    public event Action DragAmountSet;

    /// <summary>
    ///     Whether the content is larger than the view, so its scroll bar shows.
    /// </summary>
    public bool ScrollBarIsVisible
    {
        get { return shouldMoveVertically || shouldMoveHorizontally; }
    }

    /// <summary>
    ///     Stops the content and places it where the scroll bars say.
    /// </summary>
    public void Reset()
    {
        currentMomentum = Vector3.zero;
        var spring = GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }
        UpdatePosition();
    }

    /// <summary>
    ///     Scrolls by the wheel delta after the given number of frames, once the content has settled.
    /// </summary>
    public void ScrollDelayed(float delta, int frames)
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(ScrollAfter(delta, frames));
        }
    }

    private IEnumerator ScrollAfter(float delta, int frames)
    {
        for (var i = 0; i < frames; i++)
        {
            yield return null;
        }
        Scroll(delta);
    }

    public override void MoveRelative(Vector3 relative)
    {
        var wasAtTop = IsAtTop();
        var wasAtBottom = IsAtBottom();
        base.MoveRelative(relative);

        if (MovedRelative != null)
        {
            MovedRelative(relative);
        }
        if (relative.y > 0f && MovedTop != null)
        {
            MovedTop();
        }
        else if (relative.y < 0f && MovedBottom != null)
        {
            MovedBottom();
        }

        if (!wasAtTop && IsAtTop() && TopReached != null)
        {
            TopReached();
        }
        if (!wasAtBottom && IsAtBottom() && BottomReached != null)
        {
            BottomReached();
        }
    }

    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        base.SetDragAmount(x, y, updateScrollbars);
        if (DragAmountSet != null)
        {
            DragAmountSet();
        }
    }

    private bool IsAtTop()
    {
        var clip = panel.finalClipRegion;
        return clip.y + clip.w * 0.5f - panel.clipSoftness.y >= bounds.max.y - EdgeTolerance;
    }

    private bool IsAtBottom()
    {
        var clip = panel.finalClipRegion;
        return clip.y - clip.w * 0.5f + panel.clipSoftness.y <= bounds.min.y + EdgeTolerance;
    }
}
