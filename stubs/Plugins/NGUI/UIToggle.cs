// Stand-in for NGUI's UIToggle: an on/off control. Setting its value runs onChange; toggles of the same non-zero
// group switch each other off. A click flips it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    private static readonly List<UIToggle> list = new List<UIToggle>();

    public static UIToggle current;

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private bool startsActive;

    private bool mIsActive = true;
    private bool mStarted;

    public bool value
    {
        get => mStarted ? mIsActive : startsActive;
        set
        {
            if (!mStarted)
                startsActive = value;
            Set(value);
        }
    }

    private void Awake()
    {
        mIsActive = startsActive;
    }

    private void OnEnable() => list.Add(this);

    private void OnDisable() => list.Remove(this);

    private void Start()
    {
        mStarted = true;
        mIsActive = startsActive;
    }

    private void OnClick()
    {
        if (enabled)
            value = !value;
    }

    private void Set(bool state)
    {
        if (mIsActive == state)
            return;
        mIsActive = state;
        if (state && group != 0)
            foreach (var other in list.ToArray())
                if (other != this && other.group == group && other.mIsActive)
                    other.Set(false);
        var previous = current;
        current = this;
        try {
            EventDelegate.Execute(onChange);
        }
        finally {
            current = previous;
        }
    }
}
