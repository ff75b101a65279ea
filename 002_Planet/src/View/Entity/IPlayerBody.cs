using UnityEngine;
using Zenjector.Interface;

using System.Collections.Generic;
using Planet.Tools;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using Planet.Enums;
using Planet.View.Game.Toolbox.ArmorWindow.Components;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management API of instance that represents visible player body
    /// </summary>
    public interface IPlayerBody : ITestableComponent, IReleasable
    {
        /// <summary>
        /// Provides event handlers of animation
        /// </summary>
        AnimationEventHandler AnimationEventHandler { get; }

        /// <summary>
        /// Gets Animator object of the player.
        /// </summary>
        Animator Animator { get; }

        /// <summary>
        /// Armor models grouped by armor type. One type can map to several models, such as left and
        /// right pieces.
        /// </summary>
        Dictionary<ArmorType, ArmorModel[]> ArmorModels { get; }

        /// <summary>
        /// Gets BlobShadowProjector-projector on which shadow will by shown
        /// </summary>
        GameObject BlobShadowProjector { get; }

        /// <summary>
        /// Gets body renderer
        /// </summary>
        SkinnedMeshRenderer BodyRenderer { get; }

        /// <summary>
        /// Gets controllable particle system of bubbles under the water
        /// </summary>
        ParticleSystem BubblesParticle { get; }

        /// <summary>
        /// Gets a link to a parameterized object that contains an animation of burning
        /// </summary>
        GameObject BurningParticle { get; }

        /// <summary>
        /// Chest plate armor model. It is also reachable through ArmorModels.
        /// </summary>
        ArmorModel ChestPlate { get; }

        /// <summary>
        /// Gets or sets current conditions for a shadow generation. Check them by BlobShadowVisibilityConditions flag.
        /// </summary>
        BlobShadowVisibilityConditions CurrentBlobShadowVisibilityConditions { get; set; }

        /// <summary>
        /// Gets item eating particle system
        /// </summary>
        ParticleSystem EatingEffect { get; }

        /// <summary>
        /// Gets renderer for controlling eating animation
        /// </summary>
        Renderer EatingRenderer { get; }

        /// <summary>
        /// Elytra model, shown or hidden by EquipElytra and turned by RotateElytra.
        /// </summary>
        ArmorModel Elytra { get; }

        /// <summary>
        /// Gets head transform
        /// </summary>
        Transform Head { get; }

        /// <summary>
        /// Helmet armor model.
        /// </summary>
        ArmorModel Helmet { get; }

        /// <summary>
        /// Left arm armor model.
        /// </summary>
        ArmorModel LArm { get; }

        /// <summary>
        /// Left boot armor model.
        /// </summary>
        ArmorModel LBoot { get; }

        /// <summary>
        /// Left leggings armor model.
        /// </summary>
        ArmorModel LLeggings { get; }

        /// <summary>
        /// Gets main instance of player visible model
        /// </summary>
        GameObject PlayerModel { get; }

        /// <summary>
        /// Pumpkin head model, whose material can be replaced through PumpkinMaterial.
        /// </summary>
        ArmorModel PumpkinHead { get; }

        /// <summary>
        /// Sets custom pumpkin material
        /// </summary>
        Material PumpkinMaterial { set; }

        /// <summary>
        /// Right arm armor model.
        /// </summary>
        ArmorModel RArm { get; }

        /// <summary>
        /// Right boot armor model.
        /// </summary>
        ArmorModel RBoot { get; }

        /// <summary>
        /// Right leggings armor model.
        /// </summary>
        ArmorModel RLeggings { get; }

        /// <summary>
        /// Gets controllable particle system of status effects
        /// </summary>
        ParticleSystem StatusEffect { get; }

        /// <summary>
        /// Gets renderer for controlling saturation of potion animation
        /// </summary>
        Renderer StatusRenderer { get; }

        /// <summary>
        /// Gets tools end-point for attack range operations
        /// </summary>
        Transform ToolEndPoint { get; }

        /// <summary>
        /// Gets mesh filter for setting 3D model of tool
        /// </summary>
        MeshFilter ToolFilter { get; }

        /// <summary>
        /// Gets main game-object for controlling 3D tool model
        /// </summary>
        GameObject ToolGameObject { get; }

        /// <summary>
        /// Gets mesh renderer for rendering tool visually
        /// </summary>
        MeshRenderer ToolRenderer { get; }

        /// <summary>
        /// Gets visibility checker component
        /// </summary>
        VisibilityChecker VisibilityChecker { get; }

        /// <summary>
        /// Equips or unequips a pair of elytra.
        /// </summary>
        /// <param name="needEquip">true if need to equip and false if need to unequip</param>
        void EquipElytra(bool needEquip);

        /// <summary>
        /// Equips head item.
        /// </summary>
        /// <param name="mesh">Mesh to equip.</param>
        void EquipHeadItem(Mesh mesh);

        /// <summary>
        /// Rotates the elytra
        /// </summary>
        /// <param name="angle">Angle in Y axis</param>
        void RotateElytra(float angle);

        /// <summary>
        /// Rotates the body around X-axis inside the torso only
        /// </summary>
        /// <param name="angle">Angle to rotate body</param>
        void SetBodyPitch(float angle);

        /// <summary>
        /// Changes layer of the player's GameObject
        /// </summary>
        /// <param name="newLayer">New layer to set</param>
        void SetLayer(int newLayer);

        /// <summary>
        /// Sets the skin of the player model
        /// </summary>
        /// <param name="texture">Texture object with a new skin</param>
        void SetPlayerModelSkin(Texture texture);
    }
}
