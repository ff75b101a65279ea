/*
 * Shows a help screen listing the keyboard controls. It holds a title and key labels looked up by
 * prefab paths, and UpdateLocalization fills every one of them with localized text. The
 * constructor anchors both the main widget and the background to the UI root and sends
 * cancel-button clicks to OnEscapePressed. The background is tinted white in game and grey
 * otherwise. Only the main widget takes part in offsetting.
 */
using System.Collections.Generic;
using Planet.Ads;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.ControlsHelpView
{
    public class ControlsHelpView : OffsettableView, IControlsHelpView
    {
        public ControlsHelpView([Zenjector.Module.Resource("Prefabs/View/MainMenu/ControlsHelp", ScenePath = "UIRoot/MainMenu")] TestableGameObject obj, IUIRootInheritor uiRoot, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            _widget.SetAnchor(uiRoot.Transform);
            _background.SetAnchor(uiRoot.Transform);
            _cancelButton.Clicked += OnEscapePressed;
        }

        [Specify("Background")]
        private UISprite _background;

        /// <summary>
        /// Key labels sit in three groups in the prefab: joystick buttons for movement,
        /// bottom-right buttons for flying and sneaking, and a numbered container for the other
        /// keys.
        /// </summary>
        [Specify("Items/Panel/Joystick/Buttons/3.BackwardButton/LabelText")]
        private UILabel _backwardKeyLabel;

        [Specify("CancelButton")]
        private UIButtonAdv _cancelButton;

        [Specify("Items/Container/08.ChatClearKey/Label")]
        private UILabel _chatClearKeyLabel;

        [Specify("Items/Container/02.ChatKey/Label")]
        private UILabel _chatKeyLabel;

        [Specify("Items/Container/07.ChatShowKey/Label")]
        private UILabel _chatShowKeyLabel;

        [Specify("Items/Panel/BottomRightButtons/3.FlyDownButton/LabelText")]
        private UILabel _flyDownKeyLabel;

        [Specify("Items/Panel/BottomRightButtons/2.FlyButton/LabelText")]
        private UILabel _flyKeyLabel;

        [Specify("Items/Panel/BottomRightButtons/1.FlyUpButton/LabelText")]
        private UILabel _flyUpKeyLabel;

        [Specify("Items/Panel/Joystick/Buttons/2.ForwardButton/LabelText")]
        private UILabel _forwardKeyLabel;

        [Specify("Items/Container/11.FriendsListKey/Label")]
        private UILabel _friendsListKeyLabel;

        [Specify("Items/Container/01.InventoryKey/Label")]
        private UILabel _inventoryKeyLabel;

        [Specify("TopStrip/Label")]
        private UILabel _label;

        [Specify("Items/Panel/Joystick/Buttons/4.LeftButton/LabelText")]
        private UILabel _leftKeyLabel;

        [Specify("Items/Container/03.ListPlayersKey/Label")]
        private UILabel _listPlayersKeyLabel;

        [Specify("Items/Container/04.MapKey/Label")]
        private UILabel _mapKeyLabel;

        [Specify("Items/Container/09.MouseShowKey/Label")]
        private UILabel _mouseShowKeyLabel;

        [Specify("Items/Container/06.PageDownKey/Label")]
        private UILabel _pageDownKeyLabel;

        [Specify("Items/Container/05.PageUpKey/Label")]
        private UILabel _pageUpKeyLabel;

        [Specify("Items/Container/10.RentChunksKey/Label")]
        private UILabel _rentChunksKeyLabel;

        [Specify("Items/Panel/Joystick/Buttons/5.RightButton/LabelText")]
        private UILabel _rightKeyLabel;

        [Specify("Items/Panel/BottomRightButtons/4.SneakButton/LabelText")]
        private UILabel _sneakKeyLabel;

        [Specify]
        private UIWidget _widget;

        /// <summary>
        /// The background is only tinted grey, not hidden; EnableBackground restores white.
        /// </summary>
        public void DisableBackground()
        {
            _background.color = Color.grey;
        }

        public void EnableBackground()
        {
            _background.color = Color.white;
        }

        /// <summary>
        /// The same view is used in game and outside it, and this call picks the background tint to
        /// match.
        /// </summary>
        public void InitializeControlsHelpItem(bool inGame)
        {
            if (inGame)
            {
                EnableBackground();
            }
            else
            {
                DisableBackground();
            }
        }

        /// <summary>
        /// The offset direction is ignored, and only the main widget is given as an anchor to move.
        /// The background, anchored to the UI root, is not in the list and stays in place.
        /// </summary>
        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            return new List<OriginalAnchor> { new OriginalAnchor(_widget, true) };
        }

        /// <summary>
        /// Each label field of the view is filled here, so a new label in the prefab needs both a
        /// field and a line here, or it keeps the prefab's text.
        /// </summary>
        protected override void UpdateLocalization()
        {
            _label.text = LangResources.Options.Controls;
            _inventoryKeyLabel.text = LangResources.OnlineHelp.InventoryKey;
            _chatKeyLabel.text = LangResources.OnlineHelp.ChatKey;
            _listPlayersKeyLabel.text = LangResources.OnlineHelp.ListPlayersKey;
            _mapKeyLabel.text = LangResources.OnlineHelp.MapKey;
            _pageUpKeyLabel.text = LangResources.OnlineHelp.PageUpKey;
            _pageDownKeyLabel.text = LangResources.OnlineHelp.PageDownKey;
            _flyUpKeyLabel.text = LangResources.OnlineHelp.FlyUpKey;
            _flyKeyLabel.text = LangResources.OnlineHelp.FlyKey;
            _flyDownKeyLabel.text = LangResources.OnlineHelp.FlyDownKey;
            _sneakKeyLabel.text = LangResources.OnlineHelp.SneakKey;
            _forwardKeyLabel.text = LangResources.OnlineHelp.ForwardKey;
            _backwardKeyLabel.text = LangResources.OnlineHelp.BackwardKey;
            _leftKeyLabel.text = LangResources.OnlineHelp.LeftKey;
            _rightKeyLabel.text = LangResources.OnlineHelp.RightKey;
            _chatShowKeyLabel.text = LangResources.OnlineHelp.ChatShowKey;
            _chatClearKeyLabel.text = LangResources.OnlineHelp.ChatClearKey;
            _mouseShowKeyLabel.text = LangResources.OnlineHelp.MouseShowKey;
            _rentChunksKeyLabel.text = LangResources.OnlineHelp.RentChunksKey;
            _friendsListKeyLabel.text = LangResources.OnlineHelp.FriendsListKey;
        }
    }
}
