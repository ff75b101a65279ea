using System;
using UnityEngine;

/// <summary>
///     The project's NGUI button: raises Clicked, Pressed and Dragged as C# events, exposes its background sprite and
///     label, shows or hides itself through Enabled and tints its background with a selected or unselected colour.
/// </summary>
public class UIButtonAdv : UIButton
{
    public Color SelectedColor = Color.white;
    public Color UnselectedColor = Color.white;

    private UISprite _background;
    private UILabel _label;

    public event Action Clicked;
    public event Action<bool> Pressed;
    public event Action Dragged;

    public UISprite Background
    {
        get
        {
            if (_background == null)
            {
                _background = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
            }
            return _background;
        }
    }

    public UISprite BackgroundSprite
    {
        get { return Background; }
    }

    /// <summary>
    ///     The child named Label, else the first label below the button; null when it has none.
    /// </summary>
    public UILabel Label
    {
        get
        {
            if (_label == null)
            {
                var child = transform.Find("Label");
                _label = child != null ? child.GetComponent<UILabel>() : GetComponentInChildren<UILabel>(true);
            }
            return _label;
        }
    }

    public string Text
    {
        get { return Label != null ? Label.text : string.Empty; }
        set
        {
            if (Label != null)
            {
                Label.text = value;
            }
        }
    }

    /// <summary>
    ///     A disabled button is hidden.
    /// </summary>
    public bool Enabled
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public bool IsSelected { get; private set; }

    public void SetSelectedState(bool state)
    {
        IsSelected = state;
        SetColorsSelectedState(state);
    }

    /// <summary>
    ///     Changes only the colours, leaving IsSelected as it is.
    /// </summary>
    public void SetColorsSelectedState(bool state)
    {
        defaultColor = state ? SelectedColor : UnselectedColor;
    }

    /// <summary>
    ///     Turns off the click sound components of the button.
    /// </summary>
    public void DisableClickSound()
    {
        foreach (var sound in GetComponents<UIPlaySound>())
        {
            sound.enabled = false;
        }
    }

    protected override void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        base.OnClick();
        if (Clicked != null)
        {
            Clicked();
        }
    }

    protected override void OnPress(bool isPressed)
    {
        base.OnPress(isPressed);
        if (isEnabled && Pressed != null)
        {
            Pressed(isPressed);
        }
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (isEnabled && Dragged != null)
        {
            Dragged();
        }
    }
}
