using System;
using Planet.Model.Map.Item;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides control API of flying projectiles
    /// </summary>
    public interface IFishingHookEntityView : IProjectileEntityView
    {
        /// <summary>
        /// Gets data for showing fishing rod on line
        /// </summary>
        Func<ToolViewData> FishingRodViewDataRequest { get; set; }

        /// <summary>
        /// Id of the one who launched projectile
        /// </summary>
        long OwnerId { get; }
    }
}
