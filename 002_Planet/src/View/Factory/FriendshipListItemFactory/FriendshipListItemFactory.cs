/*
 * Builds friend list rows with the shared list item factory, then gives each row the icon of the
 * user's skin pack.
 */
using Planet.Enums.View;
using Planet.Model.View.Friendship;
using Planet.Service.Skin;
using Planet.Tools;
using Planet.View.FriendshipListItem.Friendship;
using UnityEngine;
using Zenject;
using Zenjector.Interface;

namespace Planet.View.Factory.FriendshipListItemFactory {
    internal class FriendshipListItemFactory : ListItemFactory<IFriendshipListItem>, IFriendshipListItemFactory {
        private readonly ISkinService _skinService;

        public FriendshipListItemFactory(DiContainer container, ISkinService skinService) : base(container) {
            _skinService = skinService;
        }

        public override IFriendshipListItem CreateListItem(ITransform parent,
                                                           string name,
                                                           string text,
                                                           object value,
                                                           FontType fontType,
                                                           UIScrollView uiScrollView,
                                                           int itemsWidth,
                                                           bool putToTop = false) {
            // The base factory creates and fills the row first; the icon is set only afterwards.
            var item = base.CreateListItem(parent, name, text, value, fontType, uiScrollView, itemsWidth, putToTop);

            // The value must be a UserInfo. Anything else, including null, is logged as an error,
            // and the row is returned without an icon.
            var info = value as UserInfo;

            if (info == null) {
                SLogger.LogError(SLogger.LogComponents.Friendship, "value as FriendInfo == null");
            } else {
                // The skin service maps the user's skin product id to a sprite name.
                item.SetIconSpriteName(_skinService.GetSkinPackSpriteNameBySkinProductId(info.Skin));
            }

            return item;
        }
    }

}
