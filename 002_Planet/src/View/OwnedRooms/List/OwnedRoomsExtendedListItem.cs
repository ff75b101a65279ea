/*
 * Fills an expanded room list row from a Room with its expiry in days and its game type, and shows
 * the edit and delete buttons with their delimiter only for rooms the user owns. The constructor
 * records two anchor layouts for the inner sprite, and Initialize picks one of them per room. Both
 * buttons report clicks through the base OnClicked with an action, Edit or Delete. In the
 * alternative design the row recolors its buttons, background and labels before the base styling
 * runs.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View.OwnedRooms;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.SpinnerView;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Impl;

namespace Planet.View.OwnedRooms.List
{
    internal class OwnedRoomsExtendedListItem : OwnedRoomsListItemBase, IOwnedRoomsExtendedListItem
    {
        #region Constructor

        public OwnedRoomsExtendedListItem(
            [Zenjector.Module.Resource("Prefabs/View/OwnedRooms/OwnedRoomsExtendedListItem")]
            TestableGameObject obj,
            [Zenjector.Module.Resource("Fonts/TTF/Arial")] UnityEngine.Font unityFont,
            [Zenjector.Module.Resource("Fonts/MolotFont")] UIFont nguiFont,
            ILocalizationService localizationService) : base(obj, unityFont, nguiFont, localizationService)
        {
            // Each button passes a fixed OwnedRoomsAction, so one base click path serves both
            // buttons.
            _editButton.Clicked += () => OnClicked(OwnedRoomsAction.Edit);
            _deleteButton.Clicked += () => OnClicked(OwnedRoomsAction.Delete);

            // The anchors read here, as set up in the prefab, become the layout for owned rooms,
            // where the buttons stay visible.
            _innerSpriteEditAnchors = NGUIExtensions.GetAnchorsAdvanced(_innerSprite);

            // The read-only layout copies the edit layout but ties the right edge to the target of
            // the edit button's left anchor, at that target's far edge (relative 1) less 8 units.
            _innerSpriteReadAnchors = new AnchorAdvanced(_innerSpriteEditAnchors)
            {
                Right = _editButton.Background.leftAnchor.target,
                RightAbsolute = -8,
                RightRelative = 1
            };
        }

        #endregion

        #region OwnedRoomsListItemBase overrides

        public override void Initialize(ITransform parent, string name, string text, object value, FontType fontType,
            UIScrollView uiScrollView, int itemsWidth = int.MinValue)
        {
            base.Initialize(parent, name, text, value, fontType, uiScrollView, itemsWidth);

            // Value must be a Room: any other type makes this cast throw.
            var room = (Room) value;

            _expiresLabel.text =
                $"{LangResources.OwnedRooms.Expire}: {room.DaysTillExpiration} {LangResources.Common.Days}";

            // The game type is wrapped in NGUI inline markup so that only the type name is styled,
            // not the prefix.
            _typeLabel.text = $"{LangResources.OwnedRooms.Type}: " +
                              $"[c][065515FF]{room.GameType.ToLocalizedString()}[/c]";

            // One assignment keeps the edit button, delete button and delimiter always in the same
            // state.
            _editButton.Enabled = _deleteButton.Enabled = _delimiter.enabled = room.IsOwn;

            Widget.ResetAndUpdateAnchorsRecursivelyDelayed();

            // This runs after the delayed anchor reset is scheduled and picks the layout that
            // matches the buttons' visibility.
            _innerSprite.SetAnchorAdvanced(room.IsOwn ? _innerSpriteEditAnchors : _innerSpriteReadAnchors);
        }

        #endregion

        #region OwnedRoomsListItemBase overrides

        /// <summary>
        /// Lazily yields this row's two labels first, then every label the base reports.
        /// </summary>
        protected override IEnumerable<UILabel> GetLabels()
        {
            yield return _expiresLabel;
            yield return _typeLabel;

            foreach (var label in base.GetLabels())
            {
                yield return label;
            }
        }

        /// <summary>
        /// When the alternative design is off it returns at once, so base.ChangeInterfaceDesign is
        /// skipped as well.
        /// </summary>
        protected override void ChangeInterfaceDesign()
        {
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            _editButton.defaultColor = _deleteButton.defaultColor = new UnityEngine.Color32(100, 156, 178, 255);
            _innerSprite.color = new UnityEngine.Color32(17, 24, 49, 255);
            _expiresLabel.color = new UnityEngine.Color32(100, 156, 178, 255);
            _typeLabel.color = new UnityEngine.Color32(100, 156, 178, 255);

            base.ChangeInterfaceDesign();
        }

        #endregion

        #region Fields

        [Specify("DeleteButton")] private readonly UIButtonAdv _deleteButton;

        [Specify("EditButton")] private readonly UIButtonAdv _editButton;

        [Specify("Inner/ExpiresLabel")] private readonly UILabel _expiresLabel;

        [Specify("Inner")] private readonly UISprite _innerSprite;

        [Specify("Inner/TypeLabel")] private readonly UILabel _typeLabel;

        [Specify("Delimiter")] private readonly UISprite _delimiter;

        /// <summary>
        /// Filled from the prefab in the constructor and used for owned rooms.
        /// </summary>
        private readonly AnchorAdvanced _innerSpriteEditAnchors;
        /// <summary>
        /// Same as the edit anchors except for the right edge; used for rooms the user does not
        /// own.
        /// </summary>
        private readonly AnchorAdvanced _innerSpriteReadAnchors;

        #endregion
    }
}
