/*
 * Declares an entity model's animation view: attack, dig, build, eat and range-weapon actions,
 * particles, armor, held item, skin and lighting. Several actions have a matching stop method,
 * such as DigAnimation and StopDigAnimation. Events report a hit on the target block and a range
 * weapon charge. Init takes the environment controller.
 */
using Planet.Controller.Environment;
using Planet.Enums.View;
using Planet.Model.Map.Item;
using System;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    public interface IAnimationView : IReleasable
    {
        event Action AnimationHitTargetBlock;
        event Action<float> RangeWeaponCharged;

        bool Enabled { get; set; }

        bool Invisibility { get; set; }

        ItemStack ItemStack { get; }

        PlayerViewMode PlayerMode { get; }

        Transform ToolEndPoint { get; }

        void AttackAnimation();

        /// <summary>
        /// Pairs with StopRangeWeaponAnimation. The RangeWeaponCharged event carries a float.
        /// </summary>
        void PlayChargeRangeWeaponAnimation();

        /// <summary>
        /// DigAnimation takes the same once flag, and each of the two has its own Stop method.
        /// </summary>
        void BuildAnimation(bool once);

        void ChangeArmor(ItemStack[] armors);

        void ChangeLightLevel(Color lightLevel);

        void DigAnimation(bool once);

        void EatAnimation();

        void HideParticles();

        void Init(IEnvironmentController environmentController);

        void PlayBubblesParticle();

        void PlayStatusEffectWithColor(Color color);

        void RotateElytra(float angle);

        void SetBurningParticle(bool isBurning);

        void SetItem(ItemStack itemStack, Planet.Enums.ToolType toolType);

        void SetModelPitchAngle(float angle);

        void SetOptionsConditionForShadow(bool state);

        void SetPlayerBody(IPlayerBody playerBody);

        void SetVisionMode(bool isVisible);

        void ShowParticles();

        void StopRangeWeaponAnimation();

        void StopBubblesParticle();

        void StopBuildAnimation();

        void StopDigAnimation();

        void StopEatAnimation();

        void StopStatusEffect();

        void SwordAttackAnimation();

        void TryToLaunchArrow();

        void UpdateSkin();

        /// <summary>
        /// isMoveBackward defaults to false, and WalkAnimation's isSneaking likewise defaults to
        /// false.
        /// </summary>
        void UpdateWalkAnimDirection(bool isMoveBackward = false);

        void WalkAnimation(bool state, bool isSneaking = false);
    }
}
