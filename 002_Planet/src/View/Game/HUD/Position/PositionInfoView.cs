/*
 * HUD widget that shows the facing direction and the chunk coordinates. It also has a position
 * frame whose color follows the HUD, a privilege label, and a world and local position label used
 * only in debug builds. The constructor anchors the widget to the UI root, hides the debug label
 * outside debug builds and disables the frame. It then sets the default anchors, snapshots them as
 * OriginalAnchors, and applies the alternative colors when that design is active. SetOffset moves
 * the widget relative to that snapshot, and Update rewrites the labels and resizes them to fit.
 */
using System.Globalization;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Position
{
    internal class PositionInfoView : WidgetView, IPositionInfoView
    {
        [Specify("Position/LabelX")] private UILabel _chunkLabelX;
        [Specify("Position/LabelZ")] private UILabel _chunkLabelZ;
        [Specify("Direction/Label")] private UILabel _directionLabel;
        [Specify("Position/Separator")] private UILabel _separator;
        [Specify("PositionLabel")] protected UILabel PositionLabel;
        [Specify("Position/Frame")] protected UISprite PositionFrame;
        [Specify("Privilege")] protected UILabel PrivilegeLabel;

        protected PositionInfoView(
            [Resource("Prefabs/View/Game/HUD/", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
            IUIRootInheritor uiRootInheritor,
            ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            Widget.SetAnchor(uiRootInheritor.Transform);

            if (!DeviceInfo.IsDebugBuild)
            {
                PositionLabel.gameObject.SetActive(false);
            }

            PositionFrame.enabled = false;
            // Anchors are left -97, right 97, bottom -36 and top 0, relative to the bottom
            // anchor's target. The snapshot taken next is the base that SetOffset shifts from.
            Widget.SetUnifiedAnchor(Widget.bottomAnchor.target, -97, 97, -36, 0);
            OriginalAnchors = Widget.GetAnchorsAbsolute();
            ChangeInterfaceDesign();
        }

        /// <summary>
        /// Virtual, so a subclass can record its own layout as the base for offsets.
        /// </summary>
        protected virtual AnchorAbsolute OriginalAnchors { get; set; }

        private void ChangeInterfaceDesign()
        {
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            // The debug PositionLabel is recolored too, even when it is hidden.
            var labels = new[] {_chunkLabelX, _chunkLabelZ, _directionLabel, _separator, PositionLabel};
            var labelColor = new Color32(200, 200, 200, 255);
            var backgroundColor = new Color32(102, 102, 102, 255);

            foreach (var label in labels)
            {
                label.color = labelColor;
                // The background is a sibling named "Background" under the label's parent. A label
                // without one only gets the new text color.
                Transform background = label.transform.parent.Find("Background");
                if (background == null)
                {
                    continue;
                }

                var sprite = background.GetComponent<UISprite>();
                sprite.color = backgroundColor;
                sprite.spriteName = "DotTranslucent";
            }
        }

        public void EnablePrivilegeLabel(bool isPrivilege)
        {
            PrivilegeLabel.enabled = isPrivilege;
        }

        public void SetOffset(int pixels)
        {
            // Bottom and top both move down by pixels from the snapshot, so calls don't
            // accumulate. For example, pixels = 20 turns bottom -36 and top 0 into -56 and -20.
            Widget.SetUnifiedAnchor(OriginalAnchors.Target,
                                    OriginalAnchors.LeftAbsolute,
                                    OriginalAnchors.RightAbsolute,
                                    OriginalAnchors.BottomAbsolute - pixels,
                                    OriginalAnchors.TopAbsolute - pixels);

            Widget.onChange += WidgetOnChange;
        }

        public void Update(CardinalDirections direction, Vector2i chunkPosition)
        {
            // An unknown direction reaches the default branch, which logs it and leaves the label
            // empty.
            string value = string.Empty;
            switch (direction)
            {
                case CardinalDirections.North:
                    value = LangResources.Game.North;
                    break;
                case CardinalDirections.South:
                    value = LangResources.Game.South;
                    break;
                case CardinalDirections.East:
                    value = LangResources.Game.East;
                    break;
                case CardinalDirections.West:
                    value = LangResources.Game.West;
                    break;
                default:
                    SLogger.LogError(SLogger.LogComponents.GUI,
                                     string.Format("Missing localization for enum member: {0}", direction));
                    break;
            }

            _directionLabel.text = value;
            // The invariant culture keeps the digits and the minus sign independent of the device
            // locale.
            _chunkLabelX.text = chunkPosition.X.ToString(CultureInfo.InvariantCulture);
            _chunkLabelZ.text = chunkPosition.Z.ToString(CultureInfo.InvariantCulture);
            // Texts longer than two characters, such as "-12" or "150", align X right and Z left,
            // so both lean toward the separator. Shorter texts are centered.
            _chunkLabelX.alignment = _chunkLabelX.text.Length > 2 ? NGUIText.Alignment.Right : NGUIText.Alignment.Center;
            _chunkLabelZ.alignment = _chunkLabelZ.text.Length > 2 ? NGUIText.Alignment.Left : NGUIText.Alignment.Center;

            // If either text exceeds three characters, for example "-150", both coordinates and
            // the separator drop from size 30 to 24 together.
            if (_chunkLabelX.text.Length > 3 || _chunkLabelZ.text.Length > 3)
            {
                _chunkLabelX.fontSize = _chunkLabelZ.fontSize = _separator.fontSize = 24;
            }
            else
            {
                _chunkLabelX.fontSize = _chunkLabelZ.fontSize = _separator.fontSize = 30;
            }
        }

        public void UpdateHudColors(Color color)
        {
            // The assignment is skipped when the color is unchanged.
            if (PositionFrame.color == color)
            {
                return;
            }

            PositionFrame.color = color;
        }

        public void UpdateLocalAndWorldPosition(Vector3i localPosition, Vector3i worldPosition)
        {
            // Outside debug builds the label stays hidden, so no text is formatted.
            if (!DeviceInfo.IsDebugBuild)
            {
                return;
            }

            // World coordinates come first and local ones follow in parentheses. For example,
            // world (10,64,-3) and local (2,64,13) give "10, 64, -3 (2, 64, 13)".
            PositionLabel.text = string.Format("{0}, {1}, {2} ({3}, {4}, {5})",
                                               worldPosition.X,
                                               worldPosition.Y,
                                               worldPosition.Z,
                                               localPosition.X,
                                               localPosition.Y,
                                               localPosition.Z);
        }
    }
}
