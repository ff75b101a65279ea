// Stand-in for NGUI's tweens TweenPosition, TweenRotation, TweenScale, TweenColor and TweenAlpha: each moves one
// property of its object (local position, rotation as Euler angles, scale, the widget's or material's colour,
// the widget's or material's alpha) from `from` to `to` as the tween's factor advances.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get => transform.localPosition;
        set => transform.localPosition = value;
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Vector3.LerpUnclamped(from, to, factor);
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get => transform.localRotation;
        set => transform.localRotation = value;
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Quaternion.Euler(Vector3.LerpUnclamped(from, to, factor));
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get => transform.localScale;
        set => transform.localScale = value;
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Vector3.LerpUnclamped(from, to, factor);
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get
        {
            var w = Find<UIWidget>();
            if (w != null)
                return w.color;
            var r = Find<Renderer>();
            return r != null ? r.material.color : Color.white;
        }
        set
        {
            var w = Find<UIWidget>();
            if (w != null) {
                w.color = value;
                return;
            }
            var r = Find<Renderer>();
            if (r != null)
                r.material.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Color.Lerp(from, to, factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            var rect = Find<UIRect>();
            if (rect != null)
                return rect.alpha;
            var r = Find<Renderer>();
            return r != null ? r.material.color.a : 1f;
        }
        set
        {
            var rect = Find<UIRect>();
            if (rect != null) {
                rect.alpha = value;
                return;
            }
            var r = Find<Renderer>();
            if (r != null) {
                var c = r.material.color;
                c.a = value;
                r.material.color = c;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Mathf.Lerp(from, to, factor);
}
