/*
 * Provides the first-person player view on top of PlayerView. It parents the hand to the camera
 * object and forwards light, armor and skin changes to the death component. It also caches the
 * last light color and armor set so they can be replayed when a death animation starts later.
 * StartDieAnimation creates the corpse body on first use, parents it under the entity and hands it
 * to PlayerDeath. Release adds that body to the list the base returns.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;
namespace Planet.View.Entity
{
    public class FPPlayerView : PlayerView
    {
        private readonly IGenericFactory<IPlayerBody> _playerBodyFactory;
        private readonly IPlayerEntity _playerEntity;
        private IPlayerBody _playerBody;
        /// <summary>
        /// Last armor set passed to UpdateArmor; it stays null until the first call, and
        /// StartDieAnimation then skips the armor replay.
        /// </summary>
        private ItemStack[] _prevArmors;
        /// <summary>
        /// Last color passed to SetLight; it keeps its default value until SetLight runs.
        /// </summary>
        private Color32 _prevLightColor;
        public FPPlayerView(IPlayer player, IPlayerHand playerHand, IPlayerEntity playerEntity, IPlayerMoveComponent playerMoveComponent,
            IUnityEventService unityEventService, IGenericFactory<IPlayerDeath> playerDeathFactory, IPlayerCameraView cameraView,
            IAnimationView animationView, IGenericFactory<IPlayerBody> playerBodyFactory) : 
            base(player, playerEntity, playerMoveComponent, unityEventService, playerDeathFactory)
        {
            _playerEntity = playerEntity;
            _playerBodyFactory = playerBodyFactory;
            // Held items follow the camera object because the hand is parented to it.
            playerHand.SetParentTransform(playerEntity.CameraObj);
            PlayerCameraView = cameraView;
            PlayerRendererView = animationView;
            Head = Camera;
        }

        public override IList<IReleasable> Release()
        {
            IList<IReleasable> destroyables = base.Release();
            // The body only exists after a first death, so it is added for release only when it
            // was created.
            if (_playerBody != null)
                destroyables.Add(_playerBody);
            return destroyables;
        }
        public override void SetLight(Color32 lightColor)
        {
            base.SetLight(lightColor);
            _prevLightColor = lightColor;
            PlayerDeath?.ChangeLightLevel(lightColor);
        }
        public override void SetPlayerModelSkin(Texture texture)
        {
            PlayerDeath?.SetDeadPlayerModelSkin(texture);
        }
        public override void StartDieAnimation()
        {
            base.StartDieAnimation();
            // Built once and reused on every later death.
            if (_playerBody == null)
                _playerBody = _playerBodyFactory.Create();
            _playerBody.SetParentTransform(_playerEntity.Obj.Transform);
            // Init must run before StartDieAnimation, because PlayerDeath reads the camera and the
            // body it is given here.
            PlayerDeath.Init(Camera, _playerBody);
            PlayerDeath.StartDieAnimation(KillerPosition);
            // Reapplies the cached light and armor to the newly initialized body, because earlier
            // updates went through null-conditional calls.
            PlayerDeath.ChangeLightLevel(_prevLightColor);
            if (_prevArmors != null)
                PlayerDeath.ChangeArmor(_prevArmors);
        }
        public override void UpdateArmor(ItemStack[] armors)
        {
            base.UpdateArmor(armors);
            _prevArmors = armors;
            PlayerDeath?.ChangeArmor(armors);
        }
        public override void WalkAnimation(bool state, bool isSneaking = false)
        {
            // Walking is forced off when gravity is off, or in water or lava; for example state
            // true with IsInWater true passes false to the base.
            if (state && (!Player.IsGravity || Player.IsInWater || Player.IsInLava))
                state = false;
            base.WalkAnimation(state, isSneaking);
        }
    }
}
