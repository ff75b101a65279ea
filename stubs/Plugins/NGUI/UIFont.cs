// Stand-in for NGUI's UIFont and BMFont: a bitmap font asset that labels can be given. The stand-in font holds
// no glyph table; like the labels' layout, it takes every character as present, with an advance of half the
// font size.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    [SerializeField] private BMFont mFont = new BMFont();

    public BMFont bmFont => mFont;
}

[System.Serializable]
public class BMFont
{
    public BMGlyph GetGlyph(int index)
    {
        if (index < 0 || index > char.MaxValue)
            return null;
        return new BMGlyph {index = index};
    }
}

public class BMGlyph
{
    public int index;
}
