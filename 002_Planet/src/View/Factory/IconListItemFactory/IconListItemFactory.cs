/*
 * Builds icon list rows with the shared list item factory and, for enemy entries, sets the icon
 * from the enemy's skin pack.
 */
using Planet.Enums.View;
using Planet.Model.Network.Multiplayer;
using Planet.Service.Skin;
using Planet.View.Game.Shared.ListItem.IconListItem;
using UnityEngine;
using Zenject;
using Zenjector.Interface;

namespace Planet.View.Factory.IconListItemFactory {
    internal class IconListItemFactory : ListItemFactory<IIconListItem>, IIconListItemFactory {
        private readonly ISkinService _skinService;

        public IconListItemFactory(DiContainer container, ISkinService skinService) : base(container) {
            _skinService = skinService;
        }

        public override IIconListItem CreateListItem(ITransform parent,
                                                     string name,
                                                     string text,
                                                     object value,
                                                     FontType fontType,
                                                     UIScrollView uiScrollView,
                                                     int itemsWidth,
                                                     bool putToTop = false) {
            // The base factory creates and fills the row before the icon is considered.
            var item = base.CreateListItem(parent, name, text, value, fontType, uiScrollView, itemsWidth, putToTop);

            // A value that is not an EnemyInfo, or is null, is passed over silently, leaving the
            // icon as the base factory set it.
            var info = value as EnemyInfo;
            if (info != null) {
                // Looks up the sprite name through the skin service using the enemy's skin id.
                item.SetIconSpriteName(_skinService.GetSkinPackSpriteNameBySkinProductId(info.SkinId));
            }

            return item;
        }
    }
}
