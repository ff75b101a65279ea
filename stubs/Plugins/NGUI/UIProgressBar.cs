// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: a value from 0 to 1 (snapped to numberOfSteps when
// set) that runs onChange whenever it changes while the bar is shown; a scroll bar also knows its bar size and when a drag ends.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public delegate void OnDragFinished();

    public static UIProgressBar current;

    public OnDragFinished onDragFinished;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int numberOfSteps;

    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected float mValue = 1f;

    public Transform cachedTransform => transform;

    // The widgets a prefab wires in; a bar on a placeholder prefab takes the widget below it (one is made there).
    protected virtual void Awake()
    {
        if (mFG == null && mBG == null)
            mFG = GetComponentInChildren<UIWidget>();
    }

    public UIWidget foregroundWidget
    {
        get => mFG;
        set => mFG = value;
    }

    public UIWidget backgroundWidget
    {
        get => mBG;
        set => mBG = value;
    }

    public float value
    {
        get
        {
            if (numberOfSteps > 1)
                return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            var before = this.value;
            mValue = Mathf.Clamp01(value);
            // As NGUI, a bar that isn't shown takes the value without telling onChange.
            if (before == this.value || !isActiveAndEnabled)
                return;
            var previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
    [SerializeField] protected float mSize = 1f;

    // A scroll bar on a placeholder prefab has its track (the background widget, whose width callers lay out by) in that widget too.
    protected override void Awake()
    {
        var placeholder = mFG == null && mBG == null;
        base.Awake();
        if (placeholder)
            mBG = mFG;
    }

    public float barSize
    {
        get => mSize;
        set => mSize = Mathf.Clamp01(value);
    }
}
