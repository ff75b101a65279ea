/*
 * Extension helpers for Unity transform hierarchies that swap label fonts, set layers, destroy
 * components, find children by name or tag, build a path string and reparent. The name and tag
 * searches walk depth first in child order and never match the starting transform itself.
 * GetComponentsInChildrenRecursively includes inactive objects and the starting object, and the
 * font, color and destroy helpers iterate its result. The font helpers keep a label's original
 * size in its name so that a later font switch can restore it.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Object = UnityEngine.Object;
using Math = System.Math;
using Zenjector.Interface;

public static class TransformExtensions
{
    public static void ChangeLabelFont(this ITransform transform, Object font)
    {
        ChangeLabelFont(transform.Transform, font);
    }

    public static void ChangeLabelFont(this Transform transform, Object font)
    {
        // A null transform is logged and ignored instead of throwing, unlike the search helpers
        // below.
        if (transform == null)
        {
            SLogger.LogError(SLogger.LogComponents.GUI, "Argument transform is null in ChangeLabelFont");
            return;
        }

        foreach (var children in GetComponentsInChildrenRecursively<UILabel>(transform))
        {
            // On PlanetCraft, every label is also forced to white with an outline before the font
            // swap.
            if (PlatformDependentConstants.IsPlanetCraft)
            {
                children.color = Color.white;
                children.effectStyle = UILabel.Effect.Outline;
            }
            ChangeLabelFont(children, font);
        }
    }

    public static void ChangeLabelFont(this UILabel label, Object font)
    {
        var advancedLabel = label as UILabelAdvanced;
        var fontExtended = font is Font;
        // Assigning a Font object scales sizes to 0.8, and anything else counts as scale 1.
        var scaleFont = fontExtended ? 0.8f : 1f;
        if (advancedLabel == null)
        {
            // Any exception in this block, such as a suffix that is not a number, is swallowed,
            // and the font is still assigned below.
            try
            {
                // A "~N" suffix in the name records the size the label had before it was shrunk.
                // For example, height 30 and fontSize 28 with a Font give scaledSize 24, so the
                // name gains "~28" and the size becomes 24. A later call at scale 1 strips the
                // suffix and restores 28. While the suffix is present, another 0.8 call changes
                // nothing, so a label is never shrunk twice.
                if (label.name.Contains("~"))
                {
                    if (Math.Abs(scaleFont - 1) < float.Epsilon)
                    {
                        var s = label.name.Split('~');
                        label.name = s[0];
                        label.fontSize = int.Parse(s[1]);
                    }
                }
                else
                {
                    int scaledSize = (int) (label.height*scaleFont);
                    if (scaleFont < 1 && scaledSize < label.fontSize)
                    {
                        label.name += "~" + label.fontSize;
                        label.fontSize = scaledSize;
                    }
                }
            }
            catch
            {
            }
        }
        else
        {
            // Advanced labels that refuse font changes return here and keep both their old font
            // and their old spacing.
            if (!advancedLabel.SupportsFontChange)
            {
                return;
            }
            advancedLabel.SetFontScale(scaleFont);
        }

        label.ambigiousFont = font;
        // Single-line labels using a Font get a tighter line spacing of -4, and all other labels
        // are reset to 0.
        label.spacingY = fontExtended && !label.multiLine ? -4 : 0;
    }

    public static void ChangeLabelFontColor(this Transform transform)
    {
        if (!PlatformDependentConstants.IsPlanetCraft)
        {
            return;
        }
        foreach (var children in GetComponentsInChildrenRecursively<UILabel>(transform))
        {
            children.color = Color.white;
        }
    }

    /// <summary>
    ///     NOTE: TO WORK THIS MEMTOD NEEDS TO LAYER TO BE FOUND IN LAYER MANAGER
    /// </summary>
    public static void ChangeLayersRecursively(this Transform parent, string name)
    {
        var layer = LayerMask.NameToLayer(name);
        ChangeLayersRecursively(parent, layer);
    }

    /// <summary>
    ///     USE THIS METHOD DO NOT SET THE LAYER MANUALLY
    /// </summary>
    public static void ChangeLayersRecursively(this Transform parent, int layer)
    {
        parent.gameObject.layer = layer;
        foreach (Transform children in parent)
        {
            children.gameObject.layer = layer;
            ChangeLayersRecursively(children, layer);
        }
    }

    public static void DestroyComponentRecursively<T>(this Transform trans) where T : Component
    {
        var comps = GetComponentsInChildrenRecursively<T>(trans);
        foreach (var t in comps)
        {
            // Object.Destroy takes effect at the end of the frame, so the components still exist
            // until then. The list also covers inactive children and trans itself.
            Object.Destroy(t);
        }
    }

    public static Transform FindChildRecursively(this Transform parent, string name)
    {
        if (parent == null)
        {
            throw new ArgumentNullException("parent");
        }
        // Searches pre-order and depth first: a child is tested before its descendants, and the
        // first match in child order wins. It returns null when nothing matches.
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == name)
            {
                return parent.GetChild(i);
            }
            Transform result = FindChildRecursively(parent.GetChild(i), name);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }

    public static Transform[] FindChildrenRecursively(this Transform parent, string name)
    {
        if (parent == null)
        {
            throw new ArgumentNullException("parent");
        }
        List<Transform> result = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == name)
            {
                result.Add(parent.GetChild(i));
            }
            // The search continues below a matching child, so nested objects with the same name
            // are all returned, each parent before its descendants.
            FindChildrenRecursivelyWorker(parent.GetChild(i), name, result);
        }
        return result.ToArray();
    }

    public static Transform FindChildTagRecursively(this Transform parent, string tag)
    {
        if (parent == null)
        {
            throw new ArgumentNullException("parent");
        }

        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).CompareTag(tag))
            {
                return parent.GetChild(i);
            }
            Transform result = FindChildTagRecursively(parent.GetChild(i), tag);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }

    public static T[] GetComponentsInChildrenRecursively<T>(this Transform parent) where T : Component
    {
        if (parent == null)
        {
            throw new ArgumentNullException("parent");
        }

        // This is Unity's own recursive search. Passing true includes inactive objects, and
        // parent's own component is part of the result.
        return parent.GetComponentsInChildren<T>(true);
    }

    public static string GetPath(this Transform transform)
    {
        // Builds the path from the leaf upward. A Button under a Panel under a root Canvas gives
        // Canvas/Panel/Button.
        string path = transform.name;
        while (transform.parent != null)
        {
            transform = transform.parent;
            path = transform.name + "/" + path;
        }
        return path;
    }

    public static void SetParentTransform(this Transform transform, Transform parent)
    {
        // Scale and position are reset after reparenting so they are relative to the new parent:
        // the child ends up at the parent's origin with scale 1.
        transform.parent = parent;
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }

    private static void FindChildrenRecursivelyWorker(Transform parent, string name, ICollection<Transform> result)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == name)
            {
                result.Add(parent.GetChild(i));
            }
            FindChildrenRecursivelyWorker(parent.GetChild(i), name, result);
        }
    }
}
