using System;
using System.Collections.Generic;
using Planet.Controller.Inventory;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.StatusEffects;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Entity
{
	/// <summary>
	/// Local player: movement, camera, combat, inventory and survival stats. Changes are announced
	/// through the events for other parts to follow.
	/// </summary>
	public interface IPlayerController : IReleasable
	{
		/// <summary>
		/// Occurs when camera position is change.
		/// </summary>
		event Action<Vector3> CameraPositionChange;
		/// <summary>
		/// Occurs when player health value is change.
		/// </summary>
		event Action<int> HealthChanged;
		/// <summary>
		/// Occurs when player hit target block.
		/// </summary>
		event Action HitTargetBlock;
		/// <summary>
		/// Occurs when hotbar is change
		/// </summary>
		event Action<int[]> HotbarChanged;
		/// <summary>
		/// retuns charge percent of range weapon 
		/// </summary>
		event Action<float> RangeWeaponCharged;
		/// <summary>
		/// Occurs when player transform is change.
		/// </summary>
		event Action<PlayerMove> TransformChanged;
		/// <summary>
		/// Occurs when item on the <see cref="CurrentItemSlot"/> with index is updated.
		/// </summary>
		event Action CurrentItemUpdated;

		/// <summary>
		/// Gets or sets the absorption value.
		/// </summary>
		int Absorption { get; set; }
		/// <summary>
		/// Gets or sets the armor value.
		/// </summary>
		int ArmorValue { get; set; }
		/// <summary>
		/// Gets a value indicating whether performing attack at the moment from last attak stopped is more than MinAttackTickDelay from server settings
		/// </summary>
		bool AttackTickElapsed { get; }
		/// <summary>
		/// Gets the audio listener.
		/// </summary>
		UnityEngine.AudioListener AudioListener { get; }
		/// <summary>
		/// Gets or sets current dig speed before tool using
		/// </summary>
		float BaseDigSpeed { get; set; }
		/// <summary>
		/// Gets the block identifier in camera.
		/// </summary>
		byte BlockIdInCamera { get; }
		/// <summary>
		/// Gets the bounding box.
		/// </summary>
		Bounds BoundingBox { get; }
		/// <summary>
		/// Stores last sent body contacts to server
		/// </summary>
		short LastSentBodyContacts { get; set; }

		/// <summary>
		/// Current body-contacts value. Comparing it with LastSentBodyContacts shows whether a new
		/// value needs sending.
		/// </summary>
		short BodyContactsData { get; }
		Zenjector.Interface.ITransform Camera { get; }
		Vector2 CameraRotation { get; }
		bool CanAttackEnemy { get; }
		/// <summary>
		/// Position of current chunk
		/// </summary>
		Vector2i ChunkPosition { get; }
		/// <summary>
		/// CurrentHotbarSlot and CurrentItemSlot are separate properties. SetCurrentItemSlot
		/// changes the item slot, and CurrentItemUpdated reports updates to it.
		/// </summary>
		int CurrentHotbarSlot { get; }
		ItemStack CurrentItem { get; }
		int CurrentItemSlot { get; }
		float CurrentRotationY { get; }
		bool Enabled { get; set; }
		int FoodPoints { get; set; }
		Zenjector.Interface.ITransform Head { get; }
		Vector3i HeadPosition3I { get; }
		int Health { get; set; }
		/// <summary>
		/// Gets the size of the highlight.
		/// </summary>
		float HighlightSize { get; }

		/// <summary>
		/// Gets or sets the hit speed value.
		/// </summary>
		float HitSpeed { get; set; }
		/// <summary>
		/// Player id is a long, matching the long ids used elsewhere for players and killers.
		/// </summary>
		long Id { get; }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Planet.Controller.Entity.IPlayerController"/> in battle.
		/// </summary>
		bool InBattle { get; set; }
		float InteractionLength { get; }
		IPlayerInventoryController InventoryController { get; }
		bool Invisibility { get; set; }
		bool IsAlive { get; }
		/// <summary>
		/// Gets a value indicating whether is arrow in inventory
		/// </summary>
		bool IsArrowInInventory { get; }
		bool IsEating { get; }
		bool IsElytraActivated { get; }
		bool IsFoodPoisoned { get; }
		bool IsHeadInWater { get; }
		bool IsHungry { get; }
		bool IsInPortal { get; }
		/// <summary>
		/// Gets a value indicating whether this <see cref="Planet.Controller.Entity.IPlayerController"/> is charging its range weapon.
		/// </summary>
		bool RangeWeaponIsCharging { get; }
		bool IsPoisoned { get; }
		bool IsThrowableItemInHand { get; }
		bool ItemCanBeEaten { get; }
		bool HoldingChargedCrossbow { get; }
		bool NeedShowCross { get; }
		float JumpVelocity { get; set; }
		long KillerId { get; set; }
		Vector3i KillerPosition { get; set; }
		pDamageType LethalDamageType { get; set; }
		Vector3 LookDirection { get; }
		float MaxJumpHeight { get; set; }
		/// <summary>
		/// Counted in ticks, while MoveActionIntervalMilliseconds below is in milliseconds; do not
		/// mix the units.
		/// </summary>
		int MinTicksBetweenHits { get; set; }
		int MoveActionIntervalMilliseconds { get; set; }
		float MovementSpeed { get; set; }
		string Name { get; }
		int OxygenValue { get; set; }
		/// <summary>
		/// Gets the mode of the player camera.
		/// </summary>
		PlayerViewMode PlayerCameraMode { get; }
		/// <summary>
		/// Position is the client-side value. ServerPosition, ServerChunkPosition and
		/// ServerPositionBoundingBox are kept apart, so checks against the server's view use those.
		/// </summary>
		Vector3 Position { get; }
		Vector3i Position3I { get; }
		bool Respawning { get; set; }
		Vector2i ServerChunkPosition { get; }
		Vector3 ServerPosition { get; }
		Bounds ServerPositionBoundingBox { get; }
		List<StatusEffect> StatusEffectsList { get; }
		bool IsHoldingRangeWeapon { get; }
		bool TryingToShootWithCrossbow { get; set; }
		
		void AttackAnimation();
		/// <summary>
		/// Takes several boxes at once rather than one Bounds.
		/// </summary>
		bool BoundingBoxIntersectWith(Bounds[] aabb);
		/// <summary>
		/// Charges the range weapon in the player's hand and reports the percent of charge through the <see cref="RangeWeaponCharged"/> event.
		/// </summary>
		void ChargingRangeWeapon();
		void BuildAnimation(bool once);
		void CancelShooting();
		/// <summary>
		/// interactionDistSqr is squared: for a reach of 5 units pass 25. checkObstacle defaults to
		/// false, so obstacles are checked only on request.
		/// </summary>
		bool CanInteract(Vector3 boundsCenter, float interactionDistSqr, bool checkObstacle = false);
		bool CanInteractWithBlock(Bounds bounds, bool checkObstacle = false);
		bool CanInteractWithEntity(Bounds bounds, bool checkObstacle = false);
		void CastHook(bool active);
		void ResetFOV();
		void UpdateFOVUsingBowAndMovementFactor(float tweenDuration);
		void CheckBlockChangeOnPlayerPosition();
		void CheckCurrentItemLightLevelChanged();
		void CollideWithEntity(IEntity entity);
		void Damage(int damage);
		void DeselectCurrentItem();
		void Die();
		void DigStart(bool once);
		void DigStop();
		void EatingStart();
		void EatingStop();
		void FlyDown(bool state);
		void FlyModeSet(bool isFlyMode);
		void FlyUp(bool state);
		/// <summary>
		/// Dig time for the given block with the current tool. BaseDigSpeed holds the speed before
		/// the tool is applied.
		/// </summary>
		float GetCurrentToolDigTime(Model.Map.Block.Block block);
		CardinalDirections GetPlayerDirection();
		ToolViewData GetToolViewData();
		void HideParticles();
		/// <summary>
		/// Two overloads: one sets up for a GameType, the other takes setDefaultValue, which
		/// defaults to false.
		/// </summary>
		void Initialize(GameType gameType);
		void Initialize(bool setDefaultValue = false);
		bool IsHolding(short itemId);
		void Look(Vector3 rotation);
		void Move(Vector2 position);
		void MoveTo(Vector3 targetPosition);
		void PlayBrokenItem();
		void PlayBubblesParticle();
		void PlayGurgleWaterSound();
		void PlayItemPickedUpSound();
		void PlayLavaFlowSound(bool isInLava);
		void PlayPain();
		void PlaySuffocation();
		void PlayWaterFlowSound(bool isInWater);
		void ProcessFlyUp();
		void ResetAttackTicks();
		void RestoreCameraPosition();
		Ray ScreenPointToRay(Vector2 fingerPosition);
		/// <summary>
		/// hotbarClicked and force both default to false.
		/// </summary>
		void SelectInventoryItem(int slot, bool hotbarClicked = false, bool force = false);
		void SetBurningParticle(bool isBurning);
		void SetCameraMode(PlayerViewMode mode, bool setDefaultFieldOfView);
		void SetCurrentItemSlot(int value, bool hotbarClicked = false);
		/// <summary>
		/// distance defaults to 1.
		/// </summary>
		void SetEntityImpulse(Vector3 direction, float distance = 1f);
		void SetGameType(GameType gameType);
		void SetHandItemVisible(bool state);
		void SetHorizontalMovementMode();
		void SetOptionsConditionForShadow(bool state);
		void SetPlayerModelSkin();
		void SetPosition(Vector3 position);
		/// <summary>
		/// Takes int pitch and yaw, while Look takes a Vector3 and CameraRotation is a Vector2.
		/// </summary>
		void SetRotation(int pitch, int yaw);
		void SetSneakMode(bool isSneakMode);
		void SetThirdCameraDistance(int distance);
		void ShowParticles();
		void Stop();
		void StopBubblesParticle();
		void StopDieAnimation();
		void StopFlying();
		void ThrowAnimation();
		void TryToLaunchArrow();
		void TwitchCamera();
		void UpdateArmor();
		void UpdateCamera();
		void UpdateNauseaEffect();
		void UpdateSkin();
		/// <summary>
		/// Takes the server's status effects and returns a list of effect types.
		/// </summary>
		List<pStatusEffectType> UpdateStatusEffects(List<pStatusEffect> statusEffects);
		void PlayRangeWeaponShot();
	}
}
