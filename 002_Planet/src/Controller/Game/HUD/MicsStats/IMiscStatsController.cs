/*
 * Widget contract that adds or removes entries keyed by MiscStatsType, each added with a long
 * time.
 */
using Planet.Enums.View;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.MicsStats
{
    public interface IMiscStatsController : IWidgetController
    {
        void Add(MiscStatsType type, long time);
        void Remove(MiscStatsType type);
    }
}
