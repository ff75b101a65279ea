using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Model.Network.Multiplayer;
using Planet.Service.Skin;
using Planet.Tools.Extensions;
using Planet.View.Entity.Interpolation;
using Planet.View.Game.Toolbox.ArmorWindow.Components;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Planet.Model.Common;

namespace Planet.View.Entity
{
    /// <summary>
    /// Another player on the map, drawn with the same body as the third person view of the local
    /// player: skin, armour, the item in hand, the animations of the player's actions and the
    /// particles of burning, bubbles and status effects.
    /// </summary>
    public class EnemyView : MapEntityView, IEnemyView
    {
        /// <summary>
        /// This is the animator layer where the attack, dig and eat animations play, separate from
        /// the walking animation.
        /// </summary>
        private const int HandLayer = 1;
        private const float HighlightOutlineWidth = 0.002f;
        private const string OutlineWidth = "_OutlineWidth";

        /// <summary>
        /// The parameter hashes are computed once so that the per-frame animator calls do not hash
        /// the strings again.
        /// </summary>
        private readonly int _aimingParam = Animator.StringToHash("IsAiming");
        private readonly int _attackAnimation = Animator.StringToHash("Attack");
        private readonly int _digAnimation = Animator.StringToHash("Dig");
        private readonly int _digLoopParam = Animator.StringToHash("IsDigging");
        private readonly int _eatAnimation = Animator.StringToHash("Eating");
        private readonly int _eatLoopParam = Animator.StringToHash("IsEating");
        private readonly int _movementSpeed = Animator.StringToHash("MovementSpeed");

        [Specify("Model")]
        private GameObject _model;

        private readonly IAtlasResources _atlasResources;
        private readonly IItemSet _itemSet;
        private readonly IPlayerBody _playerBody;
        private readonly ISkinService _skinService;
        private readonly IToolMeshFactory _toolMeshFactory;

        private AudioSource _audioSource;
        private Color _color = Color.white;
        private Shader _defaultShader;
        private Shader _outlineShader;

        public EnemyView([Resource("Prefabs/Entity/Enemy", Name = "Enemy", ScenePath = "Entities/Enemies")] TestableGameObject obj,
            IEnemy enemy, IPlayerBody playerBody, IUnityEventService eventService, EnemyMovementInterpolator movementInterpolator,
            ISkinService skinService, IAtlasResources atlasResources, IItemSet itemSet, IToolMeshFactory toolMeshFactory)
            : base(obj, enemy, eventService, movementInterpolator)
        {
            Enemy = enemy;
            _playerBody = playerBody;
            _skinService = skinService;
            _atlasResources = atlasResources;
            _itemSet = itemSet;
            _toolMeshFactory = toolMeshFactory;

            // The body is parented to the model first, and then its starting shader is stored so
            // that SetHighlight can restore it.
            _playerBody.SetParentTransform(_model);
            _defaultShader = _playerBody.BodyRenderer.material.shader;
            _outlineShader = Shader.Find("Entity/Outline");
            Transform = Obj.Transform;

            _playerBody.VisibilityChecker.Visible += VisibilityCheckerOnVisible;
            _playerBody.VisibilityChecker.Invisible += VisibilityCheckerOnInvisible;
        }

        #region Properties

        /// <summary>
        /// Tint from the light at the player's place; armour and the item in hand take it too.
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                // The tint is applied to the materials that exist right now. This is why ShowItem
                // sets Color again after it swaps the tool's material.
                _playerBody.BodyRenderer.material.color = value;
                foreach (var material in _playerBody.ToolRenderer.materials)
                {
                    material.color = value;
                }

                foreach (var models in _playerBody.ArmorModels.Values)
                {
                    foreach (var model in models)
                    {
                        model.SetColor(value);
                    }
                }
            }
        }

        public bool Dead => Enemy.Dead;

        public IEnemy Enemy { get; }

        public bool IsOverlay => false;

        public SkinnedMeshRenderer ModelRenderer => _playerBody.BodyRenderer;

        public string Name => Enemy.Name;

        /// <summary>
        /// Friends are named in green, players in a fight in red, all others in white.
        /// </summary>
        public Color NameColor { get; private set; } = Color.white;

        public ITransform Transform { get; }

        public Vector3 WorldPosition => Enemy.Position + new Vector3(0, Enemy.Height, 0);

        /// <summary>
        /// The AudioSource is added to the object only when the first sound plays.
        /// </summary>
        private AudioSource AudioSource => _audioSource ?? (_audioSource = Obj.Transform.Transform.gameObject.AddComponent<AudioSource>());

        #endregion

        #region IEnemyView

        /// <summary>
        /// Plays what the player did: a click swings once, holding digs until released, a new
        /// item is put in the hand, aiming draws the bow and eating brings food to the mouth.
        /// </summary>
        public void Action(ActionType action)
        {
            switch (action)
            {
                case ActionType.Click:
                    DigAnimation(true);
                    break;
                case ActionType.HoldStart:
                    DigAnimation(false);
                    break;
                // Releasing the button ends whichever hold was running, so both the dig loop and
                // the eat loop are cleared.
                case ActionType.HoldFinish:
                    SetAnimatorBool(_digLoopParam, false);
                    SetAnimatorBool(_eatLoopParam, false);
                    break;
                case ActionType.ChangeItem:
                    ShowItem(Enemy.CurrentItem);
                    break;
                case ActionType.StartAiming:
                    SetAnimatorBool(_aimingParam, true);
                    break;
                case ActionType.StopAiming:
                    SetAnimatorBool(_aimingParam, false);
                    break;
                case ActionType.Eat:
                    // Animator calls are skipped until the animator is initialized. The same guard
                    // appears in every animator call in this class.
                    if (_playerBody.Animator.isInitialized)
                    {
                        _playerBody.Animator.Play(_eatAnimation, HandLayer);
                        _playerBody.Animator.SetBool(_eatLoopParam, true);
                    }

                    break;
            }
        }

        public override void AttackAnimation()
        {
            base.AttackAnimation();
            if (!_playerBody.Animator.isInitialized) return;

            _playerBody.Animator.Play(_attackAnimation, HandLayer);
        }

        public void BakeMesh(Mesh mesh)
        {
            _playerBody.BodyRenderer.BakeMesh(mesh);
        }

        public void BurningParticle(bool state)
        {
            _playerBody.BurningParticle.SetActive(state && !Dead);
        }

        /// <summary>
        /// The body goes and the soul is let out; the soul's end disables the view.
        /// </summary>
        public void Die(Action<IEnemyView> showSoul)
        {
            // Dead is set first, so the burning particle stays off even if it is turned on later
            // while the player is dead.
            Enemy.Dead = true;
            BurningParticle(false);
            StopStatusEffect();
            EnableRenderer(false);
            showSoul?.Invoke(this);
        }

        public void DigAnimation(bool once)
        {
            if (!_playerBody.Animator.isInitialized) return;

            if (once)
            {
                _playerBody.Animator.Play(_digAnimation, HandLayer);
                return;
            }

            _playerBody.Animator.SetBool(_digLoopParam, true);
        }

        public void EnableRenderer(bool state)
        {
            _playerBody.PlayerModel.SetActive(state);
            CurrentBlobShadowVisibilityConditions = state
                ? CurrentBlobShadowVisibilityConditions | BlobShadowVisibilityConditions.NotInvisibilityEffect
                : CurrentBlobShadowVisibilityConditions & ~BlobShadowVisibilityConditions.NotInvisibilityEffect;
        }

        /// <summary>
        /// Puts the player where the server has them and dresses them as the info says.
        /// </summary>
        public void Init(EnemyInfo info)
        {
            Enemy.Initialize(info);
            // The position is set on the object and on the map entity before the server position
            // and the last block position are taken from it. The movement then starts from that
            // position.
            MapEntity.Id = info.Id;

            var mapPosition = new MapPosition(info.MpPosition);
            Obj.Transform.Position = mapPosition.WorldPosition;
            MapEntity.SetPositionAndBounds(mapPosition.WorldPosition);
            SetRotation(mapPosition.Rotation);
            MapEntity.SetServerPosition(info.MpPosition);
            LastBlockPosition = MapEntity.Position3I;
            InitializeMovement(MapEntity.Position, MapEntity.Rotation);
            IsInitialized = true;
            CurrentBlobShadowVisibilityConditions = CurrentBlobShadowVisibilityConditions | BlobShadowVisibilityConditions.NotInvisibilityEffect;

            // A negative skin id leaves the current skin in place.
            if (info.SkinId >= 0)
            {
                SetSkin(info.SkinId);
            }

            ShowItem(info.Item);
            WearArmor(info.Armor, true);
            // An unknown burning state is treated as not burning.
            BurningParticle(info.IsBurning ?? false);
            UpdateColorStatus();
        }

        public void PlayBubblesParticle()
        {
            _playerBody.BubblesParticle.Play();
        }

        public void PlaySound(AudioClip clip, float volume)
        {
            AudioSource.PlayOneShot(clip, volume);
        }

        public void PlayStatusEffectWithColor(Color color)
        {
            StopStatusEffect();
            var module = _playerBody.StatusEffect.main;
            module.startColor = color;
            _playerBody.StatusEffect.gameObject.SetActive(true);
        }

        /// <summary>
        /// Back to life; the body shows only while entity renderers are on.
        /// </summary>
        public void Resurrect(bool entityRenderersEnabled)
        {
            Enemy.Dead = false;
            EnableRenderer(true);
            // The renderer is turned on first, and then the view follows the global entity
            // renderer setting.
            Enabled = entityRenderersEnabled;
        }

        /// <summary>
        /// Keeps the armour for the next time it is worn.
        /// </summary>
        public void SetArmor(List<pItemStack> armor)
        {
            // This only stores the armour. Nothing changes on the model until WearArmor is called.
            Enemy.Info.Armor = armor;
        }

        public override void SetColor(Color color)
        {
            Color = color;
        }

        public void SetHighlight(bool state)
        {
            var material = _playerBody.BodyRenderer.material;
            material.shader = state ? _outlineShader : _defaultShader;
            // The width is set only when the outline shader has that property.
            if (state && material.HasProperty(OutlineWidth))
            {
                material.SetFloat(OutlineWidth, HighlightOutlineWidth);
            }
        }

        public void SetSkin(long newSkinId)
        {
            Enemy.Info.SkinId = newSkinId;
            _playerBody.SetPlayerModelSkin(_skinService.GetSkinTextureBySkinProductId(newSkinId));
        }

        public void StopStatusEffect()
        {
            _playerBody.StatusEffect.gameObject.SetActive(false);
        }

        public void UpdateColorStatus()
        {
            // Being a friend takes precedence over being in a fight.
            if (Enemy.IsFriend)
            {
                NameColor = Color.green;
            }
            else if (Enemy.Info.InBattleLengthTick > 0)
            {
                NameColor = Color.red;
            }
            else
            {
                NameColor = Color.white;
            }
        }

        /// <summary>
        /// Armour pieces come in the order of ArmorType. Pumpkins and skulls are worn on the head,
        /// wings in the chest slot; an empty slot takes the piece off.
        /// </summary>
        public void WearArmor(List<pItemStack> armor, bool renderersEnabled)
        {
            if (armor == null)
            {
                return;
            }

            // Only slots that have both an armour entry and a model list are processed. The index
            // is cast to ArmorType, so the list has to follow that enum's order.
            for (var i = 0; i < armor.Count && i < _playerBody.ArmorModels.Count; i++)
            {
                var type = (ArmorType) i;
                var item = armor[i] != null ? armor[i].item : null;
                var id = item != null ? item.type : 0;

                if (type == ArmorType.Helmet)
                {
                    _playerBody.EquipHeadItem(id == 86 || id == 397 ? _itemSet[id].BuildMesh((short) item.metadata, null, null) : null);
                }

                if (type == ArmorType.ChestPlate)
                {
                    _playerBody.EquipElytra(id == 443);
                }

                var armorItem = id != 0 ? _itemSet[id] as ItemArmor : null;
                var uv = armorItem != null
                    ? _atlasResources.GetToolArmorTextureRect(armorItem.Material.Type.FastToString())
                    : Rect.zero;
                // An item with no dye colour, shown by an rgb value of 0, is drawn in white.
                var armorColor = item == null || item.rgb == 0 ? (Color32) Color.white : BlockColors.ExtractColor(item.rgb);

                foreach (var model in _playerBody.ArmorModels[type])
                {
                    model.Obj.SetActive(armorItem != null && renderersEnabled);
                    // CurrentColor keeps the armour's own colour, and SetColor then applies the
                    // light tint on top of it.
                    model.SetMaterial(uv);
                    model.CurrentColor = armorColor;
                    model.SetColor(_color);
                }
            }
        }

        #endregion

        #region MapEntityView

        public override IList<IReleasable> Release()
        {
            // The handlers are removed before release so that the visibility checker does not call
            // back into a released view.
            _playerBody.VisibilityChecker.Visible -= VisibilityCheckerOnVisible;
            _playerBody.VisibilityChecker.Invisible -= VisibilityCheckerOnInvisible;
            // The base class may return no list. The player body is added so that it is released
            // together with the view.
            var list = base.Release() ?? new List<IReleasable>();
            list.Add(_playerBody);
            return list;
        }

        /// <summary>
        /// Moves the player and plays the walk at the speed of the movement, slower when
        /// sneaking.
        /// </summary>
        protected override void UnityEventServiceOnUpdate()
        {
            base.UnityEventServiceOnUpdate();
            if (!_playerBody.Animator.isInitialized) return;

            // The walking animation plays at half speed while sneaking and stops when the player
            // is not moving.
            var speed = IsMoving ? (Enemy.IsSneaking ? 0.5f : 1f) : 0f;
            _playerBody.Animator.SetFloat(_movementSpeed, speed);
        }

        #endregion

        #region Private methods

        private void SetAnimatorBool(int parameter, bool value)
        {
            if (!_playerBody.Animator.isInitialized) return;

            _playerBody.Animator.SetBool(parameter, value);
        }

        /// <summary>
        /// Tools take their shared mesh from the armour atlas, other items a mesh built from the
        /// item; an empty hand hides the tool object.
        /// </summary>
        private void ShowItem(pItem item)
        {
            var id = item != null ? item.type : 0;
            // An item id the set does not know is treated as an empty hand.
            if (id == 0 || _itemSet[id] == null)
            {
                _playerBody.ToolGameObject.SetActive(false);
                return;
            }

            var handItem = _itemSet[id];
            _playerBody.ToolGameObject.SetActive(true);
            // Tools use a shared mesh from the factory, textured by its rectangle in the tool and
            // armour atlas, and their transform is reset because other items change it.
            if (ToolCollection.Types.ContainsKey(id))
            {
                var uv = _atlasResources.GetToolArmorTextureRect(handItem.TextureName);
                _playerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolCollection.Types[id]];
                _playerBody.ToolRenderer.material = _atlasResources.ToolArmorAtlas.Material;
                _playerBody.ToolRenderer.material.mainTextureOffset = new Vector2(uv.xMin, uv.yMin);
                _playerBody.ToolRenderer.material.mainTextureScale = new Vector2(uv.width, uv.height);
                _playerBody.ToolGameObject.transform.localRotation = Quaternion.identity;
                _playerBody.ToolGameObject.transform.localPosition = Vector3.zero;
                _playerBody.ToolGameObject.transform.localScale = Vector3.one;
            }
            else
            {
                // Flat items are turned and shown at 0.4 scale, while block items are shown at 0.2
                // scale.
                var flat = handItem.InventoryBlockType == InventoryBlockType.Flat;
                _playerBody.ToolFilter.sharedMesh = handItem.BuildMesh((short) item.metadata, item.rgb, _playerBody.ToolRenderer);
                _playerBody.ToolGameObject.transform.localRotation = flat ? Quaternion.Euler(0f, -90f, -45f) : Quaternion.Euler(0f, -15f, 0f);
                _playerBody.ToolGameObject.transform.localPosition = flat ? new Vector3(0f, 0f, 0.1f) : Vector3.zero;
                _playerBody.ToolGameObject.transform.localScale = flat ? Vector3.one * 0.4f : Vector3.one * 0.2f;
            }

            // The new material gets the current light tint.
            Color = _color;
        }

        #endregion
    }
}
