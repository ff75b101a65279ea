// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas. It keeps the atlas and sprite name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] private Object mAtlas;
    [SerializeField] private string mSpriteName;

    public INGUIAtlas atlas
    {
        get => mAtlas as INGUIAtlas;
        set => mAtlas = value as Object;
    }

    public string spriteName
    {
        get => mSpriteName;
        set => mSpriteName = value;
    }

    // The atlas entry of the current sprite, or null when the atlas lacks it.
    public UISpriteData GetAtlasSprite() => atlas?.GetSprite(mSpriteName);

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        var sp = GetAtlasSprite();
        if (sp != null)
            SetDimensions(Mathf.Max(sp.width + sp.paddingLeft + sp.paddingRight, 2), Mathf.Max(sp.height + sp.paddingTop + sp.paddingBottom, 2));
    }
}
