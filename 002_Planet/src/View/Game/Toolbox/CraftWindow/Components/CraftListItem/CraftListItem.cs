using Planet.Enums.View;
using Planet.Model.Craft;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.Service.Localization;
using Planet.Tools.Extensions;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.CraftWindow.Components.CraftListItem
{
    /// <summary>
    /// Recipe row of the craft window: the result's icon with the number of times it can be
    /// crafted, and its name. Rows that cannot be crafted now are greyed out.
    /// </summary>
    internal class CraftListItem : ListItem, ICraftListItem
    {
        private const float NotCraftableAlpha = 0.5f;
        private const int IconMargin = 4;

        [Specify("Selection")]
        private UISprite _selection;

        private readonly Color _defaultLabelColor;

        private bool _canBeCrafted = true;

        public CraftListItem(
            [Resource("Prefabs/View/Game/Toolbox/CraftWindow/CraftListItem", ScenePath = "PoolableObject")] TestableGameObject obj,
            [Resource("Fonts/TTF/Arial")] Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
            _defaultLabelColor = Label.color;
            _selection.enabled = false;
        }

        public bool CanBeCrafted
        {
            set
            {
                _canBeCrafted = value;
                Label.color = value ? _defaultLabelColor : Color.gray;
            }
        }

        public bool Selected
        {
            set { _selection.enabled = value; }
        }

        public IToolButton ToolButton { get; private set; }

        /// <summary>
        /// Width the label takes for the text in its current font.
        /// </summary>
        public float CalculatePrintedSize(string text)
        {
            var previous = Label.text;
            Label.text = text;
            var width = Label.printedSize.x;
            Label.text = previous;
            return width;
        }

        /// <summary>
        /// Row width for a label of the given width: the square icon, the label and the margins
        /// around both.
        /// </summary>
        public float CalculateResultWidth(float labelWidth)
        {
            return Height + labelWidth + 3 * IconMargin;
        }

        public virtual void Initialize(IRecipe recipe, int size, int count, bool canBeCrafted, ITransform parent,
            string objectName, UIScrollView uiScrollView, FontType fontType)
        {
            Initialize(parent, objectName, recipe.CraftingResult.ItemName, recipe, fontType, uiScrollView, size);
            CanBeCrafted = canBeCrafted;
            ShowResult(recipe, count);
        }

        public override void OnPutToPool()
        {
            base.OnPutToPool();
            _selection.enabled = false;
        }

        public void SetToolButton(IToolButton toolButton)
        {
            ToolButton = toolButton;
            ToolButton.SetLocalPosition(new Vector3((Height - Width) * 0.5f, 0, 0));
        }

        public void Update(ICraftRecipesListViewModel model)
        {
            SetValue(model.Recipe);
            CanBeCrafted = model.CanBeCrafted;
            ShowResult(model.Recipe, model.Count);
        }

        /// <summary>
        /// The icon shows the result with the number of times it can be made, faded when none.
        /// </summary>
        protected void ShowResult(IRecipe recipe, int count)
        {
            if (ToolButton == null)
            {
                return;
            }

            var shownCount = (byte) Mathf.Clamp(count, 0, byte.MaxValue);
            ToolButton.Reinitialize(recipe.CraftingResult, shownCount, _canBeCrafted ? 1f : NotCraftableAlpha);
        }
    }
}
