/*
 * Declares a widget controller whose only own member shows the bad-connection sprite.
 */
using Planet.Controller.Game.HUD;

namespace Planet.Controller.Shared.SpriteDisplayer
{
    public interface ISpriteDisplayerController : IWidgetController
    {
        void ShowBadConnectionSprite();
    }
}
