using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.UserInput;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Controller.Game
{
	/// <summary>
	/// Block interaction controller. Control change block area and view matrix.
	/// </summary>
	public interface IBlockInteractionController : Zenjector.Interface.IReleasable
	{
		/// <summary>
		/// Occurs when block removed.
		/// </summary>
		event System.Action<byte> BlockDestroyed;

		/// <summary>
		/// Occurs when chunk built on.
		/// </summary>
		event System.Action<IChunk> BuiltOnChunk;
		/// <summary>
		/// Occurs when block dig finished.
		/// </summary>
		event System.Action<float> DigFinished;
		/// <summary>
		/// Occurs when block dig started.
		/// </summary>
		event System.Action<IChunk, byte> DigStarted;
		/// <summary>
		/// Occurs when block entity opened.
		/// </summary>
		event System.Action<Block, Vector3i> OpenEntity;

		/// <summary>
		/// Occurs when block highlighted
		/// </summary>
		event System.Action<bool> Selected;

		/// <summary>
		/// Builds the current block.
		/// </summary>
		ProcessBlockResult Build(Vector2 fingerPosition, out long? renterId);
		/// <summary>
		/// Start dig.
		/// </summary>
		/// <param name="fingerPosition">Finger position on screen.</param>
		void DigStart(Vector2 fingerPosition);
		/// <summary>
		/// Stop dig.
		/// </summary>
		void DigStop();
		/// <summary>
		/// Start eating.
		/// </summary>
		/// <param name="eatTime">eatTime Time to eat calculated from current food</param>
		void EatingStart(float eatTime);
		/// <summary>
		/// Stop eating.
		/// </summary>
		void EatingStop();
		/// <summary>
		/// Gets the block chunk rent status.
		/// </summary>
		/// <returns>The block chunk rent status.</returns>
		/// <param name="fingerPosition">Screen point for detect block.</param>
		ProcessBlockResult GetChunkRentStatus(Vector2 fingerPosition, out long? renterId);

		/// <summary>
		/// Turns highlighting of the block under the screen point on or off. The matching state is
		/// reported through the Selected event.
		/// </summary>
		void HighlightBlock(bool state, Vector2 fingerPosition);
		/// <summary>
		/// Launchs a projectile.
		/// </summary>
		void LaunchProjectile(float strength);
		/// <summary>
		/// Targets a block by its world block position, unlike Build, DigStart and TryRemoveBlock,
		/// which take a screen point.
		/// </summary>
		void PutBlockText(string text, Vector3i position);
		/// <summary>
		/// Cast rod hook.
		/// </summary>
		void TryCastHook();
		/// <summary>
		/// Destroys the target block or entity.
		/// </summary>
		ProcessBlockResult TryRemoveBlock(Vector2 fingerPosition, DigEventArgs digEventArgs);
		/// <summary>
		/// Eat or drink food
		/// </summary>
		void TryToEatFood(DigEventArgs eatEventArgs);
		/// <summary>
		/// Drop current user item.
		/// </summary>
		void TryToThrowItem();

		/// <summary>
		/// Receives the positions of blocks touching the player. Because it takes IList, both
		/// arrays and List instances can be passed.
		/// </summary>
		void UpdateCollidedBlocksWithPlayer(System.Collections.Generic.IList<Vector3i> collidedBlocksPos);
	}

	/// <summary>
	/// Outcome of a block action. Build and GetChunkRentStatus also hand back a nullable renterId.
	/// Two members are named as successes, so a check against Success alone misses
	/// SuccessInMyChunk.
	/// </summary>
	public enum ProcessBlockResult
	{
		/// <summary>
		/// Values are explicit; keep them unchanged wherever results are stored or compared as
		/// integers.
		/// </summary>
		Success = 0,
		SpawnZone = 1,
		Failed = 2,
		RentedChunk = 3,
		SuccessInMyChunk = 4,
		DigTvBlockInBattleMode = 5,
		NeighborChunkAbsent = 6,
		ModifyBorderMap = 7,
		EditMapForbidden = 8,
		EditMapAllowedOnlyForFriends = 9,
		HomePoint = 10
	}
}
