/*
 * Holds the recipe description panel: a background sprite whose size is the Scale property and a
 * label whose text is the Text property. Initialize sizes the background, then moves the whole
 * object.
 */
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using TestableComponentExtensions = Planet.Tools.Extensions.TestableComponentExtensions;

namespace Planet.View.Game.Toolbox.CraftWindow.Components
{
    public class CraftDescriptionSection : TestableComponent
    {
        [Specify] private UISprite _background;

        [Specify("Label")] private UILabel _textLabel;

        /// <summary>
        /// Only the background sprite is resized; the label keeps its own size.
        /// </summary>
        public Vector2 Scale
        {
            get { return _background.GetVector2Scale(false); }
            set { _background.SetVector2Scale(value); }
        }

        public string Text
        {
            get { return _textLabel.text; }
            set { _textLabel.text = value; }
        }

        public CraftDescriptionSection(TestableGameObject obj) : base(obj)
        {
        }

        public void Initialize(Vector2 scale, Vector3 position)
        {
            Scale = scale;
            this.SetLocalPosition(position);
        }
    }
}
