/*
 * Entity component contract for water damage that can be switched on and off.
 */
using Planet.Service.Singleplayer.Components;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public interface ISingleplayerWaterDamage : IEntityComponent
    {
        void Disable ();
        void Enable ();
    }
}
