using Planet.Model.Map.Item;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management API of player die behaviour
    /// </summary>
    public interface IPlayerDeath : IReleasable
    {
        /// <summary>
        /// Gets or Sets position of the killer for camera tracking
        /// </summary>
        Vector3i KillerPosition { get; set; }

        /// <summary>
        /// Set new armor of dead player
        /// </summary>
        /// <param name="armors">Parameters of new armor set</param>
        void ChangeArmor(ItemStack[] armors);

        /// <summary>
        /// Changes type of light level of dead player's body representation
        /// </summary>
        /// <param name="color">Type of lighting</param>
        void ChangeLightLevel(Color color);

        /// <summary>
        /// Initializes player die behaviour
        /// </summary>
        /// <param name="camera">Transformation object of player camera object</param>
        /// <param name="playerBody">Transformation object of player body object</param>
        void Init(ITransform camera, IPlayerBody playerBody);

        /// <summary>
        /// Resets data of dead player's body representation
        /// </summary>
        void Reset();

        /// <summary>
        /// Sets player skin for dead body
        /// </summary>
        /// <param name="texture">New skin texture</param>
        void SetDeadPlayerModelSkin(Texture texture);

        /// <summary>
        /// Starts animation that shows the process of player death
        /// </summary>
        /// <param name="killerPosition">Position of entity that killed the player</param>
        void StartDieAnimation(Vector3i killerPosition);

        /// <summary>
        /// Stops animation that shows the process of player death
        /// </summary>
        void StopDieAnimation();
    }
}
