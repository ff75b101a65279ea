// Stand-in for NGUI's NGUIText: the text alignment choices of labels.
public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified
    }
}
