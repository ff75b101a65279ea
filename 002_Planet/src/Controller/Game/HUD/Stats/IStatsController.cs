/*
 * View controller contract holding an int value, written by SetValue and read back as
 * CurrentValue. It also exposes its UIWidget and a SetScale that takes an int rather than
 * IWidgetController's float.
 */
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.Stats
{
    public interface IStatsController : IViewController
    {
        int CurrentValue { get; }
        UIWidget Widget { get; }

        void SetScale(int freeSize);
        void SetValue(int value);
    }
}
