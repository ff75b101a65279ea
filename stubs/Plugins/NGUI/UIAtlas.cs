// Stand-in for NGUI's sprite atlases: INGUIAtlas, UIAtlas and UISpriteData. An atlas holds a material and a list
// of named sprite rectangles; a sprite it lacks is reported as null.
using System.Collections.Generic;
using UnityEngine;

public interface INGUIAtlas
{
    string name { get; }

    Material spriteMaterial { get; set; }

    List<UISpriteData> spriteList { get; set; }

    UISpriteData GetSprite(string name);
}

public class UIAtlas : MonoBehaviour, INGUIAtlas
{
    [SerializeField] private Material material;
    [SerializeField] private List<UISpriteData> mSprites = new List<UISpriteData>();

    public Material spriteMaterial
    {
        get => material;
        set => material = value;
    }

    public List<UISpriteData> spriteList
    {
        get => mSprites;
        set => mSprites = value ?? new List<UISpriteData>();
    }

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        foreach (var sp in mSprites)
            if (sp.name == name)
                return sp;
        return null;
    }
}

[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x;
    public int y;
    public int width;
    public int height;
    public int borderLeft;
    public int borderRight;
    public int borderTop;
    public int borderBottom;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}
