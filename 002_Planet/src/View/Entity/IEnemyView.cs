using System;
using Planet.Enums;
using Planet.Model.Network.Multiplayer;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management API of enemy entities
    /// </summary>
    public interface IEnemyView : IMapEntityView, IEntityNickname
    {
        /// <summary>
        /// Gets/Sets current status of hit
        /// </summary>
        Color Color { get; set; }

        /// <summary>
        /// Gets bool value which determines life status (alive/dead)
        /// </summary>
        bool Dead { get; }

        /// <summary>
        /// Gets the model instance assigned to this view <see cref="IEnemy"/>
        /// </summary>
        Model.Entity.IEnemy Enemy { get; }

        /// <summary>
        /// Gets a bool flag that determines current status of the discoverability of enemy (visible/invisible)
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Gets the skinned mesh renderer of the model
        /// </summary>
        SkinnedMeshRenderer ModelRenderer { get; }

        /// <summary>
        /// Gets the transformation object of the model
        /// </summary>
        ITransform Transform { get; }

        /// <summary>
        /// Plays a hit animation in multiple-player mode
        /// </summary>
        /// <param name="action">An enumeration value, which is used to select the desired type of hit animation</param>
        void Action(ActionType action);

        /// <summary>
        /// Plays an attack animation
        /// </summary>
        void AttackAnimation();

        /// <summary>
        /// Bakes the mesh of the model
        /// </summary>
        /// <param name="mesh">Mesh instance</param>
        void BakeMesh(Mesh mesh);

        /// <summary>
        /// Creates fire and smoke effects on enemy's body
        /// </summary>
        void BurningParticle(bool state);

        /// <summary>
        /// Removes the enemy from the scene. Starts die animation and move soul to player.
        /// </summary>
        void Die(Action<IEnemyView> showSoul);
 
        /// <summary>
        /// Starts playing the animation of excavation
        /// </summary>
        /// <param name="once">A flag which determines whether to play animation once or infinitely.</param>
        void DigAnimation(bool once);

        /// <summary>
        /// Enables/Disables model render.
        /// </summary>
        /// <param name="state">A flag determines model render status.</param>
        void EnableRenderer(bool state);

        /// <summary>
        /// Sets parameters to entity
        /// </summary>
        /// <param name="info">Information about players, which include spawn data</param>
        void Init(EnemyInfo info);

        /// <summary>
        /// Creates bubbles effects around the player (in water)
        /// </summary>
        void PlayBubblesParticle();

        /// <summary>
        /// Plays the sound
        /// </summary>
        /// <param name="clip">Sound of the transferred sample</param>
        /// <param name="volume">Sound power of the transferred sample</param>
        void PlaySound(AudioClip clip, float volume);

        /// <summary>
        /// Shows status animation on player
        /// </summary>
        /// <param name="color">Particle main color</param>
        void PlayStatusEffectWithColor(Color color);

        /// <summary>
        /// Raises the entity to the surface and restores model render
        /// </summary>
        /// <param name="entityRenderersEnabled">Sets the current rendering mode of the item</param>
        void Resurrect(bool entityRenderersEnabled);

        /// <summary>
        /// Sets a set of entity armor elements
        /// </summary>
        /// <param name="armor">Armor array</param>
        void SetArmor(System.Collections.Generic.List<protocol.pItemStack> armor);

        /// <summary>
        /// Sets the rendering mode state
        /// </summary>
        /// <param name="state"> A bool state, which determines the rendering enabled/disabled mode</param>
        void SetHighlight(bool state);

        /// <summary>
        /// Supplies enemy view with new skin id
        /// </summary>
        /// <param name="newSkinId">New skin identifier</param>
        void SetSkin(long newSkinId);

        /// <summary>
        /// Hides entity status animation
        /// </summary>
        void StopStatusEffect();

        /// <summary>
        /// Updates enemy begins color. Should be called in Update method of enemy view implementation
        /// </summary>
        void UpdateColorStatus();

        /// <summary>
        /// Sets a set of entity armor elements
        /// </summary>
        /// <param name="armor">Armor array</param>
        /// <param name="renderersEnabled"> A bool state, which determines the rendering enabled/disabled mode </param>
        void WearArmor(System.Collections.Generic.List<protocol.pItemStack> armor, bool renderersEnabled);
    }
}
