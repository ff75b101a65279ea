// Stand-in for NGUI's UILabel: a text widget. It keeps its text, font and style settings and lays the text out in
// lines by a fixed glyph width (half the font size), so printedSize and processedText follow what was set.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight
    }

    public enum Modifier
    {
        None,
        ToUppercase,
        ToLowercase,
        Custom
    }

    [SerializeField] private string mText = string.Empty;
    [SerializeField] private int mFontSize = 16;
    [SerializeField] private Object mFont;
    [SerializeField] private Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] private int mMaxLineCount;
    [SerializeField] private int mSpacingY;

    public delegate string ModifierFunc(string s);

    public Effect effectStyle;
    public bool supportEncoding = true;
    public ModifierFunc customModifier;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Modifier modifier = Modifier.None;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    private string mProcessedText;
    private Vector2 mPrintedSize;
    private bool mChanged = true;
    private int mLastWidth = -1;

    public string text
    {
        get => mText;
        set
        {
            var v = value ?? string.Empty;
            if (mText == v)
                return;
            mText = v;
            MarkAsChanged();
        }
    }

    public int fontSize
    {
        get => mFontSize;
        set
        {
            mFontSize = Mathf.Clamp(value, 0, 256);
            MarkAsChanged();
        }
    }

    public UIFont bitmapFont
    {
        get => mFont as UIFont;
        set => ambigiousFont = value;
    }

    // The label's font: an NGUI font (UIFont) or a dynamic one (Font).
    public Object ambigiousFont
    {
        get => mFont;
        set
        {
            mFont = value;
            MarkAsChanged();
        }
    }

    public Overflow overflowMethod
    {
        get => mOverflow;
        set
        {
            mOverflow = value;
            MarkAsChanged();
        }
    }

    public int maxLineCount
    {
        get => mMaxLineCount;
        set
        {
            mMaxLineCount = Mathf.Max(value, 0);
            MarkAsChanged();
        }
    }

    public bool multiLine
    {
        get => mMaxLineCount != 1;
        set
        {
            mMaxLineCount = value ? 0 : 1;
            MarkAsChanged();
        }
    }

    public int spacingY
    {
        get => mSpacingY;
        set
        {
            mSpacingY = value;
            MarkAsChanged();
        }
    }

    public string processedText
    {
        get
        {
            ProcessText();
            return mProcessedText;
        }
    }

    public Vector2 printedSize
    {
        get
        {
            ProcessText();
            return mPrintedSize;
        }
    }

    // The text is laid out again at once, as NGUI refills a changed label's geometry.
    public void MarkAsChanged()
    {
        mChanged = true;
        ProcessText();
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        AssumeNaturalSize();
    }

    // Sizes the widget to the printed text.
    public void AssumeNaturalSize()
    {
        var size = Measure(Modified(mText), int.MaxValue, 0, out _);
        SetDimensions(Mathf.Max(Mathf.CeilToInt(size.x), 2), Mathf.Max(Mathf.CeilToInt(size.y), 2));
        mChanged = true;
    }

    private float GlyphWidth => mFontSize * 0.5f;

    private float LineHeight => mFontSize + mSpacingY;

    private string Modified(string s)
    {
        switch (modifier) {
            case Modifier.ToUppercase: return s.ToUpperInvariant();
            case Modifier.ToLowercase: return s.ToLowerInvariant();
            case Modifier.Custom: return customModifier != null ? customModifier(s) : s;
            default: return s;
        }
    }

    private void ProcessText()
    {
        if (!mChanged && mLastWidth == mWidth)
            return;
        mChanged = false;
        // supportEncoding is not read: colour and style tags such as [-] count as printed
        // characters here, where NGUI hides them.
        var source = Modified(mText);
        if (mOverflow == Overflow.ResizeFreely) {
            mPrintedSize = Measure(source, int.MaxValue, mMaxLineCount, out mProcessedText);
            SetDimensions(Mathf.Max(Mathf.CeilToInt(mPrintedSize.x), 2), Mathf.Max(Mathf.CeilToInt(mPrintedSize.y), 2));
        }
        else {
            // ShrinkContent and ClampContent only wrap to the width here; NGUI shrinks the text,
            // or cuts what passes the height, to fit the widget.
            mPrintedSize = Measure(source, mWidth, mMaxLineCount, out mProcessedText);
            if (mOverflow == Overflow.ResizeHeight)
                SetDimensions(mWidth, Mathf.Max(Mathf.CeilToInt(mPrintedSize.y), 2));
        }
        mLastWidth = mWidth;
        // The lists are always empty here; NGUI passes the geometry it just filled.
        onPostFill?.Invoke(this, 0, new List<Vector3>(), new List<Vector2>(), new List<Color>());
    }

    // Breaks the text into lines no wider than maxWidth (at spaces where possible) and no more than maxLines.
    private Vector2 Measure(string s, int maxWidth, int maxLines, out string wrapped)
    {
        var glyph = GlyphWidth;
        var perLine = glyph > 0f && maxWidth != int.MaxValue ? Mathf.Max(1, Mathf.FloorToInt(maxWidth / glyph)) : int.MaxValue;
        var sb = new StringBuilder();
        var lines = 0;
        var widest = 0;
        foreach (var paragraph in s.Split('\n')) {
            var rest = paragraph;
            do {
                if (maxLines > 0 && lines >= maxLines) {
                    wrapped = sb.ToString();
                    return new Vector2(widest * glyph, lines * LineHeight - (lines > 0 ? mSpacingY : 0));
                }
                var take = rest.Length;
                if (take > perLine) {
                    var space = rest.LastIndexOf(' ', perLine);
                    take = space > 0 ? space : perLine;
                }
                var line = rest.Substring(0, take);
                rest = rest.Substring(take).TrimStart(' ');
                if (lines > 0)
                    sb.Append('\n');
                sb.Append(line);
                widest = Mathf.Max(widest, line.Length);
                lines++;
            } while (rest.Length > 0);
        }
        wrapped = sb.ToString();
        return new Vector2(widest * glyph, lines * LineHeight - (lines > 0 ? mSpacingY : 0));
    }
}
