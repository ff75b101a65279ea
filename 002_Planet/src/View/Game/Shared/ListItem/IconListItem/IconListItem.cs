/*
 * Extends the generic list item with a sprite: it is built the same way as the base item but from
 * its own prefab, and adds a setter that changes which sprite the icon shows. Subclasses reach the
 * sprite through the protected Icon property.
 */
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Game.Shared.ListItem.IconListItem
{
    internal class IconListItem : ListItem, IIconListItem
    {
        [Specify("Icon")]
        private UISprite _icon;

        public IconListItem([Resource("Prefabs/View/Shared/IconListItem")] TestableGameObject obj,
                            [Resource("Fonts/TTF/Arial")] UnityEngine.Font unityFont,
                            [Resource("Fonts/MolotFont")] UIFont nguiFont,
                            ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
        }

        protected UISprite Icon => _icon;

        public void SetIconSpriteName(string value)
        {
            _icon.spriteName = value;
        }
    }
}
