using System;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management API for player
    /// </summary>
    public interface IPlayerEntity : IEntityView
    {
        /// <summary>
        /// Invokes when entity should be destroyed from scene
        /// </summary>
        event Action Destroy;

        /// <summary>
        /// Gets audio listener component of the player
        /// </summary>
        AudioListener AudioListener { get; }

        /// <summary>
        /// Gets controllable particle system of bubbles under the water
        /// </summary>
        ParticleSystem BubblesParticle { get; }

        /// <summary>
        /// Gets a link to a parameterized object that contains an animation of burning
        /// </summary>
        ParticleSystem BurningParticle { get; }

        /// <summary>
        /// Gets GameObject container for player 3D camera
        /// </summary>
        Camera Camera { get; }

        /// <summary>
        /// Gets player third-person camera direction object
        /// </summary>
        GameObject CameraObj { get; }

        /// <summary>
        /// Gets controllable particle system of status effects
        /// </summary>
        ParticleSystem StatusEffect { get; }

        /// <summary>
        /// Gets tools end-point for attack range operations
        /// </summary>
        Transform ToolEndPoint { get; }

        /// <summary>
        /// Gets or sets next position for IMoveComponent that is used by interpolators
        /// </summary>
        Vector3 NextPosition { get; set; }

        /// <summary>
        /// Gets player camera component for transitional animations
        /// </summary>
        TweenPosition TweenPositionCamera { get; }

        /// <summary>
        /// Gets player camera component for rotation animations
        /// </summary>
        TweenRotation TweenRotationCamera { get; }

        /// <summary>
        /// Starts player movement with specified parameters
        /// </summary>
        /// <param name="moveVector">Movement vector (direction) of the player view object</param>
        void MoveEntity(Vector3 moveVector);
    }
}
