using System;
using Planet.Model.Map.Item;
using Planet.Model.Network.Multiplayer;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management methods of entity views
    /// </summary>
    public interface IEntityView : ITestableComponent, IReleasable
    {
        /// <summary>
        /// Raised when the entity view touches ground. Declared on the base view, so every entity
        /// view, including players and map entities, exposes it.
        /// </summary>
        event Action Grounded;

        /// <summary>
        /// Calculates the color of the length of potion
        /// </summary>
        /// <param name="effects">A collection of effects on the player</param>
        Color32 CalcPotionLiquidColor(System.Collections.Generic.IList<protocol.pStatusEffect> effects);
    }
}
