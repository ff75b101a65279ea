// Stand-in for NGUI's sprite atlases: INGUIAtlas, UIAtlas and UISpriteData. An atlas holds a list
// of named sprite rectangles (its data); a sprite it lacks is reported as null.
using System.Collections.Generic;
using UnityEngine;

public interface INGUIAtlas
{
    string name { get; }

    UISpriteData GetSprite(string name);
}

public class UIAtlas : MonoBehaviour, INGUIAtlas
{
    [SerializeField] private List<UISpriteData> mSprites = new List<UISpriteData>();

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
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}
