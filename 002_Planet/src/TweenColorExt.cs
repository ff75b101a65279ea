/*
 * Extension methods that restart an NGUI TweenColor from its beginning and play it forward,
 * optionally after setting new start and end colors.
 */
using UnityEngine;

public static class TweenColorExt
{
    public static void Fade(this TweenColor fadeSprite)
    {
        fadeSprite.ResetToBeginning();
        fadeSprite.PlayForward();
    }

    public static void FadeTo(this TweenColor fadeSprite, Color fadeFrom, Color fadeTo)
    {
        fadeSprite.to = fadeTo;
        fadeSprite.from = fadeFrom;
        fadeSprite.ResetToBeginning();
        fadeSprite.PlayForward();
    }
}
