using Planet.Enums.View;
using Planet.Model.Craft;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem
{
    /// <summary>
    /// Recipe row inside an opened group; a line on its left joins it to the rows below, and the
    /// last row of the group ends the line.
    /// </summary>
    internal class CraftListSubItem : CraftListItem, ICraftListSubItem
    {
        [Specify("Line")]
        private UISprite _line;

        [Specify("LineEnd")]
        private UISprite _lineEnd;

        public CraftListSubItem(
            [Resource("Prefabs/View/Game/Toolbox/CraftWindow/CraftListSubItem", ScenePath = "PoolableObject")] TestableGameObject obj,
            [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
        }

        public void Initialize(IRecipe recipe, int width, int count, bool canBeCrafted, ITransform parent, string name,
            UIScrollView uiScrollView, bool isLastItem, FontType fontType)
        {
            Initialize(recipe, width, count, canBeCrafted, parent, name, uiScrollView, fontType);
            _line.enabled = !isLastItem;
            _lineEnd.enabled = isLastItem;
        }
    }
}
