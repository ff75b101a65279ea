// Stand-in for NGUI's UITexture: a widget showing a whole texture (or part of it through uvRect).
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture mTexture;
    [SerializeField] private Material mMat;
    [SerializeField] private Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public override Texture mainTexture
    {
        get => mTexture != null ? mTexture : mMat != null ? mMat.mainTexture : mAssigned ? null : PlaceholderTexture();
        set
        {
            mTexture = value;
            mAssigned = true;
        }
    }

    private bool mAssigned;

    // A texture widget on a blank placeholder prefab, whose art isn't shipped, shows a blank texture until the code
    // sets one (or none).
    private Texture PlaceholderTexture()
    {
        if (gameObject == null || !gameObject.m_IsPlaceholder)
            return null;
        return mTexture = new Texture2D(2, 2) {name = gameObject.name};
    }

    public override Material material
    {
        get => mMat;
        set => mMat = value;
    }

    public Rect uvRect
    {
        get => mRect;
        set => mRect = value;
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        var tex = mainTexture;
        if (tex != null)
            SetDimensions(Mathf.Max(Mathf.RoundToInt(tex.width * mRect.width), 2), Mathf.Max(Mathf.RoundToInt(tex.height * mRect.height), 2));
    }
}
