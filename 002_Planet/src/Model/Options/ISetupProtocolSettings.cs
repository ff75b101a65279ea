/*
 * Read access to server-provided game settings. It covers crafting and furnace recipes, in-app
 * products, physics and reach limits, nickname and chat length limits, chunk rent limits, and
 * timing intervals for keep-alive, ping, movement and purchase validation. It also lists valid
 * block and item types. MapTemplateIds is settable, and UpdateProducts accepts a new in-app
 * product list after setup.
 */
using System.Collections.Generic;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Options
{
	public interface ISetupProtocolSettings : IReleasable
	{
		List<pCraftingRecipe> CraftRecipes { get; }

		int DailyBonusShopId { get; }

		float EatingTime { get; }

		string FacebookAppId { get; }

		List<pFurnaceRecipe> FurnaceRecipes { get; }

		float GravityAcceleration { get; }

		List<pInapp> Inapps { get; }

		float InteractionDistance { get; }

		long KeepAliveTimeoutInMilliseconds { get; }

		List<pMapTemplate> MapTemplateIds { get; set; }

		int MaxChatMessageLength { get; }

		int MaxChunkRentDays { get; }

		int MaxChunksPerRentAction { get; }

		float MaxHitDistance { get; }

		long MaxIdleTimeInMilliseconds { get; }

		int MaxNicknameLength { get; }

		/// <summary>
		/// Максимальная дистанция установки блока относительно позиции игрока
		/// </summary>
		float MaxPutBlockDistance { get; }

		int MaxSubscribedChunk { get; }

		int MinNicknameLength { get; }

		int MinTicksBetweenHits { get; }

		int MoveActionIntervalMilliseconds { get; }
		
		int EntityMovesIntervalMilliseconds { get; }

		float PickUpRadius { get; }

		/// <summary>
		/// Squared form of the pick-up radius, so it can be compared with squared distances without
		/// taking a square root; for example, a radius of 1.5 gives 2.25.
		/// </summary>
		float PickUpRadiusSqr { get; }

		long PingIntervalInMilliseconds { get; }

		long PurchaseValidationRetryInterval { get; }

		bool RemoveAdsWithAnyPurchase { get; }

		float SafeHeightToFall { get; }

		bool SpawnZoneVisualBorderEnabled { get; }

		List<int> ValidBlockTypes { get; }
		List<int> ValidItemTypes { get; }

		void UpdateProducts(List<pInapp> pProducts);
	}
}
