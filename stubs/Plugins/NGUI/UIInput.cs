// Stand-in for NGUI's UIInput: a text field. It keeps its value (shown on its label, or the default text when
// empty), runs onChange when the value changes and onSubmit on Submit. Typed text (Insert) passes the field's
// validation, its onValidate hook and the character limit, as on a device.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum InputType
    {
        Standard,
        AutoCorrect,
        Password
    }

    public enum KeyboardType
    {
        Default,
        ASCIICapable,
        NumbersAndPunctuation,
        URL,
        NumberPad,
        PhonePad,
        NamePhonePad,
        EmailAddress
    }

    public enum Validation
    {
        None,
        Integer,
        Float,
        Alphanumeric,
        Username,
        Name,
        Filename
    }

    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public InputType inputType = InputType.Standard;
    public KeyboardType keyboardType = KeyboardType.Default;
    public Validation validation = Validation.None;
    public int characterLimit;
    public Color activeTextColor = Color.white;
    public OnValidate onValidate;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mValue = string.Empty;
    [SerializeField] protected string mDefaultText = string.Empty;
    [SerializeField] protected Color mDefaultColor = new Color(0.7f, 0.7f, 0.7f, 1f);

    // The label a prefab wires in: an NGUI field's child "Label". A field on a placeholder prefab takes that child's
    // label (made there), the one its view finds by the path ".../Label".
    protected virtual void Awake()
    {
        if (label == null)
            label = gameObject.m_IsPlaceholder ? transform.Find("Label").GetComponent<UILabel>() : GetComponentInChildren<UILabel>();
    }

    public string value
    {
        get => mValue;
        set => Set(value, true);
    }

    // Sets the value; notify false leaves onChange out.
    public void Set(string value, bool notify = true)
    {
        var v = value ?? string.Empty;
        if (mValue == v)
            return;
        mValue = v;
        UpdateLabel();
        if (notify)
            ExecuteOnChange();
    }

    public string defaultText
    {
        get => mDefaultText;
        set
        {
            mDefaultText = value ?? string.Empty;
            UpdateLabel();
        }
    }

    public Color defaultColor
    {
        get => mDefaultColor;
        set
        {
            mDefaultColor = value;
            UpdateLabel();
        }
    }

    public bool isSelected
    {
        get => selection == this;
        set
        {
            if (value == isSelected)
                return;
            if (value) {
                var previous = selection;
                selection = this;
                if (previous != null)
                    previous.OnSelectChanged(false);
                OnSelectChanged(true);
            }
            else {
                selection = null;
                OnSelectChanged(false);
            }
        }
    }

    protected virtual void OnSelectChanged(bool selected)
    {
        UpdateLabel();
    }

    // Text typed into the field: each character is validated and the character limit is kept.
    public virtual void Insert(string text)
    {
        // Text is always appended at the end; NGUI's Insert puts it at the caret and replaces any
        // selected text.
        var result = mValue;
        foreach (var ch in text) {
            if (characterLimit > 0 && result.Length >= characterLimit)
                break;
            var c = onValidate != null ? onValidate(result, result.Length, ch) : Validate(result, result.Length, ch);
            if (c != 0)
                result += c;
        }
        value = result;
    }

    protected char Validate(string text, int pos, char ch)
    {
        switch (validation) {
            case Validation.None:
                return ch;
            case Validation.Integer:
                // char.IsDigit also passes digits outside '0' to '9', which NGUI's Integer and
                // Float checks refuse.
                return char.IsDigit(ch) || ch == '-' && pos == 0 && !text.Contains("-") ? ch : (char) 0;
            case Validation.Float:
                return char.IsDigit(ch) || ch == '-' && pos == 0 && !text.Contains("-") || ch == '.' && !text.Contains(".") ? ch : (char) 0;
            case Validation.Alphanumeric:
                return char.IsLetterOrDigit(ch) && ch < 128 ? ch : (char) 0;
            case Validation.Username:
                return char.IsLetterOrDigit(ch) && ch < 128 ? char.ToLowerInvariant(ch) : (char) 0;
            case Validation.Name:
                if (char.IsLetter(ch) && ch < 128)
                    return pos == 0 || text[pos - 1] == ' ' ? char.ToUpperInvariant(ch) : char.ToLowerInvariant(ch);
                return ch == ' ' && pos > 0 && text[pos - 1] != ' ' || ch == '\'' && pos > 0 && text[pos - 1] != '\'' ? ch : (char) 0;
            case Validation.Filename:
                return System.Array.IndexOf(System.IO.Path.GetInvalidFileNameChars(), ch) >= 0 ? (char) 0 : ch;
            default:
                return ch;
        }
    }

    public void Submit()
    {
        if (current != null)
            return;
        current = this;
        try {
            EventDelegate.Execute(onSubmit);
        }
        finally {
            current = null;
        }
    }

    protected void ExecuteOnChange()
    {
        var previous = current;
        current = this;
        try {
            EventDelegate.Execute(onChange);
        }
        finally {
            current = previous;
        }
    }

    public void UpdateLabel()
    {
        if (label == null)
            return;
        if (string.IsNullOrEmpty(mValue) && !isSelected) {
            label.text = mDefaultText;
            label.color = mDefaultColor;
            return;
        }
        label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
        label.color = activeTextColor;
    }

    protected virtual void OnSelect(bool selected)
    {
        isSelected = selected;
    }
}
