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
    /// Header of a group of recipes of one item category, shown with its first recipe. A click
    /// opens or closes the group; its value is the category.
    /// </summary>
    internal class CategoryCraftListItem : CraftListItem, ICategoryCraftListItem
    {
        [Specify("Arrow")]
        private Transform _arrow;

        private bool _categoryOpen;

        public CategoryCraftListItem(
            [Resource("Prefabs/View/Game/Toolbox/CraftWindow/CategoryCraftListItem", ScenePath = "PoolableObject")] TestableGameObject obj,
            [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
        }

        /// <summary>
        /// The arrow points down while the group is open and right while it is closed.
        /// </summary>
        public bool CategoryOpen
        {
            get { return _categoryOpen; }
            set
            {
                _categoryOpen = value;
                _arrow.localRotation = Quaternion.Euler(0f, 0f, value ? -90f : 0f);
            }
        }

        public void Initialize(IRecipe recipe, int size, ITransform parent, string objectName, UIScrollView uiScrollView, FontType fontType)
        {
            Initialize(parent, objectName, recipe.CraftingResult.ItemName, recipe.ItemCategory, fontType, uiScrollView, size);
            CanBeCrafted = true;
            CategoryOpen = false;
            ShowResult(recipe, 0);
        }

        public override void OnPutToPool()
        {
            base.OnPutToPool();
            CategoryOpen = false;
        }
    }
}
