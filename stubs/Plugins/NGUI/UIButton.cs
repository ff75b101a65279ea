// Stand-in for NGUI's UIButtonColor and UIButton: a button tints its target widget by state (normal, hover,
// pressed, disabled) and, when clicked while enabled, runs its onClick list. Events arrive through UICamera.Notify.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled
    }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    [SerializeField] protected Color mDefaultColor = Color.white;
    [System.NonSerialized] protected State mState = State.Normal;

    protected UIWidget TargetWidget
    {
        get
        {
            if (tweenTarget == null)
                tweenTarget = gameObject;
            var widgets = tweenTarget.GetComponents<UIWidget>();
            return widgets.Length > 0 ? widgets[0] : null;
        }
    }

    public Color defaultColor
    {
        get => mDefaultColor;
        set
        {
            mDefaultColor = value;
            if (mState == State.Normal)
                SetState(State.Normal, true);
        }
    }

    public State state
    {
        get => mState;
        set => SetState(value, false);
    }

    public virtual bool isEnabled
    {
        get => enabled;
        set => enabled = value;
    }

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
        var w = TargetWidget;
        if (w == null)
            return;
        // The colour is set at once whatever instant is; NGUI's UIButtonColor tweens it over its
        // duration unless instant is true.
        switch (state) {
            case State.Hover: w.color = hover; break;
            case State.Pressed: w.color = pressed; break;
            case State.Disabled: w.color = disabledColor; break;
            default: w.color = mDefaultColor; break;
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled)
            SetState(isPressed ? State.Pressed : State.Normal, false);
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] protected string mNormalSprite;

    // Enabled while it has an enabled collider (or none) and the component itself is enabled.
    public override bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            var cols = gameObject.GetComponents<Collider>();
            // No collider gives true here; NGUI's UIButton gives false.
            return cols.Length == 0 || cols[0].enabled;
        }
        set
        {
            var cols = gameObject.GetComponents<Collider>();
            if (cols.Length > 0)
                cols[0].enabled = value;
            else
                enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public string normalSprite
    {
        get => mNormalSprite;
        set
        {
            mNormalSprite = value;
            if (TargetWidget is UISprite sprite && mState == State.Normal)
                sprite.spriteName = value;
        }
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled)
            return;
        current = this;
        try {
            EventDelegate.Execute(onClick);
        }
        finally {
            current = null;
        }
    }
}
