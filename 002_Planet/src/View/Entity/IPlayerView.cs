using System;
using Planet.Enums;
using Planet.Controller.Environment;
using Planet.Enums.View;
using Planet.Model.Map.Block.Material;
using Planet.Model.Map.Item;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API for physical representation of player entity
    /// </summary>
    public interface IPlayerView : IReleasable
    {
        /// <summary>
        /// Invokes when animation of fists should be applied
        /// </summary>
        event Action AnimationBlockHit;

        /// <summary>
        /// Raised with the new camera position when the camera moves.
        /// </summary>
        event Action<Vector3> CameraPositionChange;

        /// <summary>
        /// Invokes when player model jumps in the game world
        /// </summary>
        event Action Jumped;

        /// <summary>
        /// Invokes when player model touches the game world surface
        /// </summary>
        event Action Grounded;

        /// <summary>
        /// Invokes when player model makes step in the game world
        /// </summary>
        event Action<BlockMaterial> PlayStepSound;

        /// <summary>
        /// Invokes when transformation data of the model is changed
        /// </summary>
        event Action<PlayerMove> TransformChanged;

        /// <summary>
        ///  Invokes on every frame to pass bow charge value
        /// </summary>
        event Action<float> RangeWeaponCharged;

        /// <summary>
        /// Raised with the focus state when the application gains or loses focus. Use it to pause
        /// or resume input-driven behaviour.
        /// </summary>
        event Action<bool> ApplicationFocus;

        /// <summary>
        /// Gets audio listener component of player model
        /// </summary>
        AudioListener AudioListener { get; }

        /// <summary>
        /// Gets transform of counter-object for camera (camera always looks at it)
        /// </summary>
        ITransform Body { get; }

        /// <summary>
        /// Gets transform object of player 3D camera
        /// </summary>
        ITransform Camera { get; }

        /// <summary>
        /// Gets currently selected tool type
        /// </summary>
        ToolType CurrentToolType { get; }

        /// <summary>
        /// Gets or sets a bool flag to ignore 
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets transform object of player head
        /// </summary>
        ITransform Head { get; }

        /// <summary>
        /// Gets highlight size of selected item
        /// </summary>
        float HighlightSize { get; }

        /// <summary>
        /// Gets maximum interaction radius of player (for focused items, blocks and entities)
        /// </summary>
        float InteractionLength { get; }

        /// <summary>
        /// Gets or sets invisibility of player model for specific player
        /// </summary>
        bool Invisibility { get; set; }

        /// <summary>
        /// Returns true if camera object is in animation or movement mode
        /// </summary>
        bool IsCameraAnimated { get; }

        /// <summary>
        /// Gets currently selected item stack of player model
        /// </summary>
        ItemStack ItemStack { get; }

        /// <summary>
        /// Gets or sets position of the killer for camera tracking
        /// </summary>
        Vector3i KillerPosition { get; set; }

        /// <summary>
        /// Gets the view mode of the player entity
        /// </summary>
        PlayerViewMode PlayerCameraMode { get; }

        /// <summary>
        /// Gets or sets respawning status of player model (for controlling the process of game restart)
        /// </summary>
        bool Respawning { get; set; }

        /// <summary>
        /// Gets calculated position of player entity (not current, but received from server)
        /// </summary>
        Vector3 ServerPosition { get; }

        /// <summary>
        /// Gets transform of the tools end-point for attack range scripts
        /// </summary>
        Transform ToolEndPoint { get; }

        /// <summary>
        /// Plays attack animation
        /// </summary>
        void AttackAnimation();

        /// <summary>
        /// Trows new event when player view changed block that it was standing on
        /// </summary>
        void BlockWithPlayerChanged();

        /// <summary>
        /// Draws the bow in the hands for shooting 
        /// </summary>
        void ChargingRangeWeapon();

        /// <summary>
        /// Builds game world by putting objects on block positions
        /// </summary>
        /// <param name="once">Provides info about build only once operation</param>
        void BuildAnimation(bool once);

        /// <summary>
        /// Calculates the color of the length of potion
        /// </summary>
        /// <param name="effects">Information about player effects</param>
        Color32 CalcPotionLiquidColor(System.Collections.Generic.IList<protocol.pStatusEffect> effects);

        /// <summary>
        /// Stops player bow charging animation
        /// </summary>
        void CancelShooting();

        /// <summary>
        /// Checks availability of game world interaction
        /// </summary>
        /// <param name="position">Global position of object (block, entity and other)</param>
        bool CanInteract(Vector3 position);

        /// <summary>
        /// Shows or hides hook that is connected to a beam
        /// </summary>
        /// <param name="active">State that against which the animation is played</param>
        void CastHook(bool active);

        /// <summary>
        /// Applies layers for dig animation
        /// </summary>
        /// <param name="once">Provides info if dig animation will play just once</param>
        void DigAnimation(bool once);

        /// <summary>
        /// Starts eating animation
        /// </summary>
        void EatingStart();

        /// <summary>
        /// Stops eating animation
        /// </summary>
        void EatingStop();

        /// <summary>
        /// Hide all attached particles
        /// </summary>
        void HideParticles();

        /// <summary>
        /// Initializes player view and sets up its internal state
        /// </summary>
        /// <param name="environmentController">Environment tools data controller instance</param>
        /// <param name="gameType">Contains selected game mode parameters</param>
        void Initialize(IEnvironmentController environmentController, GameType gameType);
        
        /// <summary>
        /// Changes rotation of player's head
        /// </summary>
        /// <param name="rotation">Target vector of turn</param>
        void Look(Vector3 rotation);
        
        /// <summary>
        /// Creates bubbles (in water)
        /// </summary>
        void PlayBubblesParticle();

        /// <summary>
        /// Shows animated objects - status effect
        /// </summary>
        /// <param name="color">Particle main color</param>
        void PlayStatusEffectWithColor(Color color);

        /// <summary>
        /// Restores player model to its default view
        /// </summary>
        void Reset();

        /// <summary>
        /// Interrupt all active status effects
        /// </summary>
        void ResetEffects();

        /// <summary>
        /// Resets all event subscribers if there was any
        /// </summary>
        void ResetSubscription();

        /// <summary>
        /// Restores camera position after different animations
        /// </summary>
        void RestoreCameraPosition();

        /// <summary>
        /// Rotates the elytra from server information
        /// </summary>
        /// <param name="angle">Angle in Y axis</param>
        void RotateElytra(float angle);

        /// <summary>
        /// Returns ray under player view (under camera, if camera is not animated)
        /// </summary>
        /// <param name="position">Screen position from which ray shoud be calculated</param>
        Ray ScreenPointToRay(Vector3 position);

        /// <summary>
        /// Toggles player FireParticle
        /// </summary>
        /// <param name="isBurning">Whether to play FireParticle or not</param>
        void SetBurningParticle(bool isBurning);

        /// <summary>
        /// Sets current item for player hand and init shapes animations
        /// </summary>
        /// <param name="itemStack">Item stack data</param>
        /// <param name="toolType">Type of tool depending on item stack</param>
        /// <param name="force">Changes model on bot body and hands</param>
        void SetCurrentItem(ItemStack itemStack, ToolType toolType, bool force = false);

        /// <summary>
        /// Sets distance to far clip of camera
        /// </summary>
        /// <param name="fogDistance">Distance from the camera from which objects disappear</param>
        void SetFarClip(float fogDistance);

        /// <summary>
        /// Sets instant camera FOV
        /// </summary>
        /// <param name="value">New value of field-of-view</param>
        void SetFieldOfView(int value);

        /// <summary>
        /// Smoothly changes camera FOV to specified value
        /// </summary>
        /// <param name="value">New value of field-of-view</param>
        /// <param name="duration">Duration of FOV changing animation</param>
        void SetFieldOfView(int value, float duration);

        /// <summary>
        /// Shows or hides item in players hand (item continues its animations)
        /// </summary>
        /// <param name="state">Invisibility flag</param>
        void SetHandItemVisible(bool state);

        /// <summary>
        /// Changes light level of the player's body representation
        /// </summary>
        /// <param name="lightColor">Type of lighting</param>
        void SetLight(Color32 lightColor);

        /// <summary>
        /// Sets pitch angle of player body model
        /// </summary>
        /// <param name="angle">Angle in X axis</param>
        void SetModelPitchAngle(float angle);

        /// <summary>
        /// Used for static shadow calculation (in view frustum or not)
        /// </summary>
        /// <param name="state">Apply default shadow to player body model or not</param>
        void SetOptionsConditionForShadow(bool state);

        /// <summary>
        /// Sets the skin of the player model
        /// </summary>
        /// <param name="texture">Texture object with a new skin</param>
        void SetPlayerModelSkin(Texture texture);

        /// <summary>
        /// Sets player model view position in the game world
        /// </summary>
        /// <param name="value">Absolute position of player model</param>
        void SetPosition(Vector3 value);
        
        /// <summary>
        /// Changes distance between camera and player body
        /// </summary>
        /// <param name="value">New value of distance between camera and player body</param>
        void SetThirdCameraDistance(int value);

        /// <summary>
        /// Display all attached particles
        /// </summary>
        void ShowParticles();

        /// <summary>
        /// Starts death animation of the player
        /// </summary>
        void StartDieAnimation();

        /// <summary>
        /// Hides player bubbles entity effect
        /// </summary>
        void StopBubblesParticle();

        /// <summary>
        /// Stops die animation of the player
        /// </summary>
        void StopDieAnimation();

        /// <summary>
        /// Continues work in dig animation after dig result
        /// </summary>
        void StopDigAnimation();

        /// <summary>
        /// Hides entity status animation
        /// </summary>
        void StopStatusEffect();

        /// <summary>
        /// Plays attack animation depending on selected tool
        /// </summary>
        void SwordAttackAnimation();

        /// <summary>
        /// Emits arrow projectile
        /// </summary>
        void TryToLaunchArrow();

        /// <summary>
        /// Shows camera shaking animation
        /// </summary>
        void TwitchCamera();

        /// <summary>
        /// Changes player's armor
        /// </summary>
        /// <param name="armors">Defines the armor needed for displaying and the armor that needs to be removed</param>
        void UpdateArmor(ItemStack[] armors);

        /// <summary>
        /// Update camera position and transformation values
        /// </summary>
        void UpdateCamera();

        /// <summary>
        /// Updates render of player skin
        /// </summary>
        void UpdateSkin();

        /// <summary>
        /// Updates an animation of a walk to start from the right or left foot
        /// </summary>
        /// <param name="isMoveBackward">Flag, indicates in which direction the player moves</param>
        void UpdateWalkAnimDirection(bool isMoveBackward = false);

        /// <summary>
        /// Starts side walk animation.
        /// </summary>
        /// <param name="state">Defines if start or stop animation</param>
        /// <param name="isSneaking">Defines if the player is in sneaking mode</param>
        void WalkAnimation(bool state, bool isSneaking = false);
    }
}
