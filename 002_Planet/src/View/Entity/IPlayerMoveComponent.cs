using System;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    ///  Provides management API of player movements
    /// </summary>
    public interface IPlayerMoveComponent : IReleasable
    {
        /// <summary>
        /// Invokes when player enters jump state
        /// </summary>
        event Action Jumped;

        /// <summary>
        /// Invokes when player location in the game world changed
        /// </summary>
        event Action<Vector3> MoveEntity;

        /// <summary>
        /// Invokes when player makes step in the game world
        /// </summary>
        event Action<BlockMaterial> PlayStepSound;

        /// <summary>
        /// Invokes when transformation data of the player changed
        /// </summary>
        event Action<PlayerMove> TransformChanged;

        /// <summary>
        /// Gets the last position, that has valid values
        /// </summary>
        Vector3 LastCenterPosition { get; }

        /// <summary>
        /// Checks movement tate in order to play correct player animation
        /// </summary>
        void CheckPositionChange();

        /// <summary>
        /// Initializes internal details of the data transformation object
        /// </summary>
        /// <param name="camera">Transformation object of the player camera</param>
        /// <param name="body">Transformation  object of the player body</param>
        void Initialize(ITransform camera, ITransform body);

        /// <summary>
        /// Invokes when player jumps or gets damage
        /// </summary>
        void PlayerOnDamaged();

        /// <summary>
        /// Reduces internal cache. Should be called when respawn of the player happens
        /// </summary>
        void Remove();
    }
}
