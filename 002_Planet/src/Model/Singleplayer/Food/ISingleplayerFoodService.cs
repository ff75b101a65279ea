/*
 * Releasable lookup of food stats and status effect types by item id, where metadata defaults to
 * 0.
 */
using System.Collections.Generic;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Food
{
    public interface ISingleplayerFoodService : IReleasable
    {
        FoodStats GetStat(int id, int metadata = 0);
        List<pStatusEffectType> GetStatusEffect(int id, int metadata = 0);
    }
}
