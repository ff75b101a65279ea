/*
 * Widget view that shows a sprite chosen by name.
 */
using Planet.View.Game.HUD;

namespace Planet.View.Shared.SpriteDisplayer
{
    internal interface ISpriteDisplayerView : IWidgetView
    {
        void SetSprite(string spriteName);
    }
}
