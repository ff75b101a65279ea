/*
 * A map list entry for one game configuration mode. Initialize fills the image, background colour
 * and singleplayer or multiplayer sprite, stores the mode as the item's value, and shows a
 * maintenance banner when the mode's server is under maintenance. Captions come from the mode's
 * CurrentCaptions and are refreshed whenever the localization service raises LocalizationChanged.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View.GameConfiguration;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Shared.ListItem;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using Object = UnityEngine.Object;

namespace Planet.View.MainMenu.MapSelect.MapSelectListItem
{
    internal class MapSelectListItem : global::Planet.View.Game.Shared.ListItem.ListItem, IMapSelectListItem
    {
        [Specify("Background")]
        private UISprite _background;

        [Specify("Image/GameMode")]
        private UISprite _gameMode;

        [Specify("Image")]
        private UITexture _image;

        [Specify("DescriptionLabel")]
        private UILabel _label;

        [Specify("MaintenanceInfoBackground")]
        private UISprite _maintenanceInfoBackground;

        [Specify("MaintenanceInfoBackground/Label")]
        private UILabel _maintenanceInfoLabel;

        public MapSelectListItem([Resource("Prefabs/View/MainMenu/MapSelectListItem")] TestableGameObject obj, [Resource("Fonts/TTF/Arial")] Font unityFont, [Resource("Fonts/MolotFont")] UIFont nguiFont, ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
            // After this subscription, every language change reruns UpdateLocalization for this
            // item.
            localizationService.LocalizationChanged += LocalizationServiceOnLocalizationChanged;
        }

        public void Initialize(UnityTransform parent, GameConfigurationMode value, UIScrollView uiScrollView)
        {
            UpdateImage(value.Image.Texture);
            _background.color = value.Image.BackgroundColor;

            _gameMode.spriteName = value.IsSingleplayer ? "SingleplayerMode" : "MultiplayerMode";

            // The mode's Index, as a string, is passed as the item's key. This must happen before
            // UpdateLocalization, which reads the mode back through GetValue.
            base.Initialize(parent, value.Index.ToString(), null, value, FontType.NGUI, uiScrollView);
            UpdateLocalization();

            ServerMaintenance serverMaintenance = value.Server.ServerMaintenance;
            // The banner is shown only when maintenance is enabled; its text is only set in that
            // case.
            _maintenanceInfoBackground.cachedGameObject.SetActive(serverMaintenance.Enabled);

            if (serverMaintenance.Enabled)
            {
                _maintenanceInfoLabel.text = serverMaintenance.Info.Top;
            }
        }

        public void SetHeight(int height)
        {
            // Sets the background height, then re-anchors every child widget under it so they fit
            // the new height.
            Background.height = height;

            foreach (UIWidget widget in Background.GetComponentsInChildren<UIWidget>())
            {
                widget.ResetAndUpdateAnchorsDelayed();
            }
        }

        public void UpdateImage(Texture2D texture)
        {
            _image.mainTexture = texture;
        }

        private void LocalizationServiceOnLocalizationChanged()
        {
            UpdateLocalization();
        }

        /// <summary>
        /// Yields the maintenance label, then the description label, then the base item's labels.
        /// </summary>
        protected override IEnumerable<UILabel> GetLabels()
        {
            yield return _maintenanceInfoLabel;
            yield return _label;

            foreach (UILabel uiLabel in base.GetLabels())
            {
                yield return uiLabel;
            }
        }

        private void UpdateLocalization()
        {
            // The top caption goes to the base item's Label and the bottom caption to the
            // description label.
            global::Planet.Model.View.GameConfiguration.LocalizationCaptions currentCaptions = GetValue<GameConfigurationMode>().CurrentCaptions;
            Label.text = currentCaptions.Top;
            _label.text = currentCaptions.Bottom;
        }
    }
}
