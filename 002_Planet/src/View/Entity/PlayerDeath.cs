/*
 * Controls the corpse body and death camera. Init supplies the camera and body, and it must come
 * before any call that touches the body. StartDieAnimation shows the model, fires the animator
 * trigger and places the camera above the corpse looking down. It then subscribes a per-frame
 * handler that turns the camera toward the killer position or orbits the corpse. Armor and light
 * changes are mirrored onto the body's armor models, and Reset or Release stop the handler and
 * hide the model.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    public class PlayerDeath : IPlayerDeath, IReleasable
    {
        private const string DeathParam = "IsDie";
        private const string DefaultShader = "Entity/Opaque";
        /// <summary>
        /// Height at which the camera is placed above the body when the animation starts.
        /// </summary>
        private const float MaxDistanceCameraToCorpse = 1.5f;
        private const int PumpkinBlockId = 86;
        private const int SkullBlockId = 397;
        private readonly IAtlasResources _atlasResources;
        private readonly Shader _defaultShader;
        private readonly IItemSet _itemSet;
        private readonly IMap _map;
        private readonly IPlayer _player;
        private readonly IUnityEventService _unityEventService;
        private ITransform _camera;
        private bool _isAnimationStarted;
        private IPlayerBody _playerBody;

        public PlayerDeath(IPlayer player, IUnityEventService eventService, IMap map, IItemSet itemSet, IAtlasResources atlasResources)
        {
            _player = player;
            _unityEventService = eventService;
            _map = map;
            _itemSet = itemSet;
            _atlasResources = atlasResources;
            _defaultShader = Shader.Find(DefaultShader);
        }
        public Vector3i KillerPosition { get; set; }
        /// <summary>
        /// Checks the map cell containing the corpse head; a null block counts as not solid.
        /// </summary>
        private bool IsHeadInSolidBlock
        {
            get
            {
                Vector3i headPosition = Vector3i.Unity2MapPosition(_playerBody.Head.position);
                Block block = _map.GetBlock(headPosition.X, headPosition.Y, headPosition.Z);
                return block != null && block.IsSolid;
            }
        }

        public void ChangeArmor(ItemStack[] armors)
        {
            // The array index is used as the slot, and each stack's BlockId decides which model is
            // shown.
            for (var i = 0; i < armors.Length; i++)
                ChangeArmor(i, (int)armors[i].Item.BlockId, true);
        }
        public void ChangeLightLevel(Color color)
        {
            // Tints the body material and every armor piece in every slot with the same color.
            _playerBody.BodyRenderer.material.color = color;
            foreach (var slot in _playerBody.ArmorModels)
            foreach (var playerArmor in slot.Value)
                playerArmor.SetColor(color);
        }
        public void Init(ITransform camera, IPlayerBody playerBody)
        {
            _camera = camera;
            _playerBody = playerBody;
        }
        public void Reset()
        {
            StopDieAnimation();
            _playerBody.PlayerModel.SetActive(false);
        }
        public void SetDeadPlayerModelSkin(Texture texture)
        {
            _playerBody.SetPlayerModelSkin(texture);
        }
        public void StartDieAnimation(Vector3i killerPosition)
        {
            // Prevents a second subscription to Update while the animation is running.
            if (_isAnimationStarted) return;
            KillerPosition = killerPosition;
            _playerBody.BodyRenderer.material.shader = _defaultShader;
            _playerBody.PlayerModel.SetActive(true);
            _playerBody.Head.localRotation = Quaternion.identity;
            _playerBody.Animator.SetTrigger(DeathParam);
            // Offset is the body rotation applied to back, scaled by half the bounding box height;
            // for example, with no rotation and height 1.8 the offset is (0,0,-0.9).
            var offsetVector = _playerBody.Obj.Transform.LocalRotation * Vector3.back * _player.BoundingBox.size.y / 2f;
            // With that example offset, the camera is placed at local (0, 1.5, -0.9).
            _camera.LocalPosition = new Vector3(offsetVector.x, MaxDistanceCameraToCorpse, offsetVector.z);
            _camera.Rotation = Quaternion.LookRotation(Vector3.down);
            _unityEventService.Update += UnityEventServiceOnDieAnimationUpdate;
            _isAnimationStarted = true;
        }
        public void StopDieAnimation()
        {
            _isAnimationStarted = false;
            _unityEventService.Update -= UnityEventServiceOnDieAnimationUpdate;
        }
        public IList<IReleasable> Release()
        {
            Reset();
            return null;
        }

        private void UnityEventServiceOnDieAnimationUpdate()
        {
            if (_playerBody == null || _camera == null) return;
            // A KillerPosition equal to Vector3i.Zero means no killer position, so the camera
            // orbits instead.
            if (!KillerPosition.Equals(Vector3i.Zero))
            {
                var targetRotation = Quaternion.LookRotation((Vector3)KillerPosition - _camera.Position, Vector3.up);
                // Lerping by deltaTime covers only a fraction of the remaining angle each frame,
                // about 1/60 at 60 fps, so the turn eases in.
                _camera.Rotation = Quaternion.Lerp(_camera.Rotation, targetRotation, Time.deltaTime);
            }
            else
            {
                // If the head sits inside a solid block, the camera looks at the body position
                // instead of the head.
                var centerPos = IsHeadInSolidBlock ? _playerBody.GetPosition() : _playerBody.Head.position;
                _camera.LookAt(centerPos);
                // Orbits at 30 degrees per second around the vertical axis through the target.
                _camera.Transform.RotateAround(centerPos, Vector3.up, 30 * Time.deltaTime);
            }
        }

        private void ChangeArmor(int slot, int armorId, bool renderersEnabled)
        {
            var uvRect = new Rect();
            var isEnabled = renderersEnabled;
            // An id of 0 means an empty slot, and an item that is not ItemArmor also yields null.
            var itemArmor = armorId != 0 ? _itemSet[armorId] as ItemArmor : null;
            ArmorType type;

            if (itemArmor == null)
            {
                // Without armor, the slot index picks the model type; a pumpkin or skull shows the
                // head item, an empty helmet slot hides it, and that type's armor models are
                // disabled.
                type = (ArmorType) slot;
                if (armorId == PumpkinBlockId || armorId == SkullBlockId)
                    PutOnHeadItem(isEnabled);
                else if (type == ArmorType.Helmet)
                    PutOnHeadItem(false);
                isEnabled = false;
            }
            else
            {
                type = itemArmor.Type;
                if (type == ArmorType.Helmet)
                    PutOnHeadItem(false);
                // Armor models take their UV rect from the atlas, keyed by the material type's
                // name.
                uvRect = _atlasResources.GetToolArmorTextureRect(itemArmor.Material.Type.FastToString());
            }
            var playerArmors = _playerBody.ArmorModels[type];
            // Each model of the type is toggled and given the UV rect; that rect is empty when
            // there is no armor.
            for (var i = 0; i < playerArmors.Length; i++)
            {
                playerArmors[i].Obj.SetActive(isEnabled);
                playerArmors[i].SetMaterial(uvRect);
            }
        }
        private void PutOnHeadItem(bool isPutOn)
        {
            _playerBody.PumpkinHead.Obj.SetActive(isPutOn);
        }
    }
}
