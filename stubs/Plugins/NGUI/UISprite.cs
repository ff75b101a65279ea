// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas. It keeps the atlas and sprite name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] private Object mAtlas;
    [SerializeField] private string mSpriteName;

    // A sprite on a blank placeholder prefab has no atlas wired (the art isn't shipped): it reads a blank atlas, which
    // holds no sprites.
    private static readonly INGUIAtlas s_BlankAtlas = new BlankAtlas();

    public INGUIAtlas atlas
    {
        get => mAtlas as INGUIAtlas ?? s_BlankAtlas;
        set => mAtlas = value as Object;
    }

    public string spriteName
    {
        get => mSpriteName;
        set => mSpriteName = value;
    }

    // The atlas entry of the current sprite, or null when the atlas lacks it. A sprite on a blank placeholder prefab,
    // whose art isn't shipped, has no atlas and shows a blank sprite: empty data under its name.
    public UISpriteData GetAtlasSprite() => mAtlas is INGUIAtlas wired ? wired.GetSprite(mSpriteName)
        : gameObject != null && gameObject.m_IsPlaceholder ? new UISpriteData {name = mSpriteName} : null;

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        var sp = atlas?.GetSprite(mSpriteName);
        if (sp != null)
            SetDimensions(Mathf.Max(sp.width + sp.paddingLeft + sp.paddingRight, 2), Mathf.Max(sp.height + sp.paddingTop + sp.paddingBottom, 2));
    }
}

internal sealed class BlankAtlas : INGUIAtlas
{
    public string name => "Blank";

    public UISpriteData GetSprite(string name) => null;
}
