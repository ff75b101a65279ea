/*
 * Releasable contract whose only call is a boolean SetEnable switch.
 */
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.Nickname
{
    public interface INicknameController : IReleasable
    {
        void SetEnable(bool value);
    }
}
