using UnityEngine;

/// <summary>
///     The project's NGUI input field: selection and submit as methods, a background and a validation frame sprite,
///     shown or hidden through Enabled; an input that is not Active cannot be selected.
/// </summary>
public class UIInputAdvanced : UIInput
{
    private bool _active = true;
    private UISprite _background;
    private UISprite _validationFrameSprite;
    private UILabel _messageLabel;

    public UISprite Background
    {
        get
        {
            if (_background == null)
            {
                _background = GetComponent<UISprite>();
            }
            return _background;
        }
    }

    public UISprite ValidationFrameSprite
    {
        get
        {
            if (_validationFrameSprite == null)
            {
                var child = transform.Find("ValidationFrame");
                _validationFrameSprite = child != null ? child.GetComponent<UISprite>() : null;
            }
            return _validationFrameSprite;
        }
    }

    /// <summary>
    ///     The caption of the field (the child named MessageLabel).
    /// </summary>
    public UILabel MessageLabel
    {
        get
        {
            if (_messageLabel == null)
            {
                var child = transform.Find("MessageLabel");
                _messageLabel = child != null ? child.GetComponent<UILabel>() : null;
            }
            return _messageLabel;
        }
    }

    public string Value
    {
        get { return value; }
        set { this.value = value; }
    }

    /// <summary>
    ///     A disabled input is hidden.
    /// </summary>
    public bool Enabled
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public bool Active
    {
        get { return _active; }
        set
        {
            _active = value;
            if (!value)
            {
                isSelected = false;
            }
        }
    }

    public void Select(bool state)
    {
        if (state && !_active)
        {
            return;
        }
        isSelected = state;
    }

    /// <summary>
    ///     The on-screen keyboard closes with the selection.
    /// </summary>
    public void HideKeyboard()
    {
        isSelected = false;
    }

    public void SubmitInput()
    {
        Submit();
    }

    public void ClearInput()
    {
        value = string.Empty;
    }

    public void SetDefaultText(string text)
    {
        defaultText = text;
    }

    protected override void OnSelect(bool selected)
    {
        if (selected && !_active)
        {
            return;
        }
        base.OnSelect(selected);
    }
}
