/*
 * Holds the gameplay and connection limits sent by the server and copies them from one
 * pProtocolSettings message in Initialize. Along the way it turns second-based timeouts into
 * milliseconds, and for several fields it swaps a zero value for a built-in default or caps it at
 * a maximum. List fields keep the message's own list objects, not copies. Inapps can also be
 * replaced later through UpdateProducts.
 */
using System.Collections.Generic;
using protocol;
using Planet.Enums;
using UnityEngine;
using Planet.Model.Entity;
using Planet.Model.Singleplayer.Craft;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Model.Options {
    // This class holds all the settings depending on the server. These settings are necessary to enter game.
    public class SetupProtocolSettings : IInitializableSetupProtocolSettings {
        /// <summary>
        /// Backing list for Inapps, created lazily when first read while unset.
        /// </summary>
        private List<pInapp> _inapps;
        private string _marketUrl;

        #region IInitializableSetupProtocolSettings
        #pragma warning disable 1591
        #region ISetupProtocolSettings

        public List<pCraftingRecipe> CraftRecipes {
            get;
            private set;
        }

        public int DailyBonusShopId { get; private set; }

        public
        float EatingTime {
            get;
            private set;
        }

        public
        string FacebookAppId {
            get;
            private set;
        }

        public
        List<pFurnaceRecipe> FurnaceRecipes {
            get;
            private set;
        }

        public
        float GravityAcceleration {
            get;
            private set;
        }

        /// <summary>
        /// The getter never returns null: a null list, whether never set or set to null, is
        /// replaced by a new empty list the first time it is read.
        /// </summary>
        public
        List<pInapp> Inapps {
            get {
                return _inapps ?? (_inapps = new List<pInapp>());
            }
            set {
                _inapps = value;
            }
        }

        /// <summary>
        /// Has no setting of its own and always equals MaxPutBlockDistance.
        /// </summary>
        public
        float InteractionDistance {
            get {
                return MaxPutBlockDistance;
            }
        }

        public
        long KeepAliveTimeoutInMilliseconds {
            get;
            private set;
        }

        /// <summary>
        /// Map templates for which the player is eligible to create a rented room
        /// </summary>
        public List<pMapTemplate> MapTemplateIds { get; set; }

        public
        int MaxChatMessageLength {
            get;
            private set;
        }

		public
		int MaxChunkRentDays
		{
			get;
			private set;
		}

		public
		int MaxChunksPerRentAction
		{
			get;
			private set;
		}

		public
        float MaxHitDistance {
            get;
            private set;
        }

        public
        long MaxIdleTimeInMilliseconds {
            get;
            private set;
        }

        public
        int MaxNicknameLength {
            get;
            private set;
        }
        public
        float MaxPutBlockDistance {
            get;
            private set;
        }

        public
        int MaxSubscribedChunk {
            get;
            private set;
        }

        public
        int MinNicknameLength {
            get;
            private set;
        }

        public
        int MinTicksBetweenHits {
            get;
            private set;
        }

        public
        int MoveActionIntervalMilliseconds {
            get;
            private set;
        }
        public
        int EntityMovesIntervalMilliseconds {
            get;
            private set;
        }

        public
        float PickUpRadius {
            get;
            private set;
        }

        /// <summary>
        /// Cached square of PickUpRadius, set together with it in Initialize, so distance checks
        /// can compare squared lengths: a radius of 2.5 gives 6.25.
        /// </summary>
        public
        float PickUpRadiusSqr {
            get;
            private set;
        }

        public
        long PingIntervalInMilliseconds {
            get;
            private set;
        }

        /// <summary>
        /// Purchase validation retry interval in seconds
        /// </summary>
        /// <value>Time in seconds</value>
        public
        long PurchaseValidationRetryInterval {
            get;
            private set;
        }

        public
        bool RemoveAdsWithAnyPurchase {
            get;
            private set;
        }

        public
        float SafeHeightToFall {
            get;
            private set;
        }
   
        public
        bool SpawnZoneVisualBorderEnabled { get; private set; }

        public
        List<int> ValidBlockTypes {
            get;
            private set;
        }

        public
        List<int> ValidItemTypes {
            get;
            private set;
        }
        #endregion
        #pragma warning restore 1591
        #endregion

        #region IInitializableSetupProtocolSettings
        /// <summary>
        /// Overwrites every field from the message each time it is called, so calling it again
        /// fully replaces the earlier server values. The message's lists must be populated first,
        /// because they are stored by reference.
        /// </summary>
        public
        virtual void Initialize(pProtocolSettings protocolSettings) {
            SLogger.Log(SLogger.LogComponents.Tools, () => string.Format("{0} Initialized with new setup protocol settings", GetType()));

            #region Gets

            // Going through the Inapps setter means a null inapps list reads back as an empty
            // list.
            Inapps = protocolSettings.inapps;

            // The server sends seconds; each of these three values is multiplied by
            // Constants.MillisecondsInOneSecond so the properties hold milliseconds.
            KeepAliveTimeoutInMilliseconds = protocolSettings.keep_alive_timeout_sec * Constants.MillisecondsInOneSecond;
            MaxIdleTimeInMilliseconds = protocolSettings.idle_timeout_sec * Constants.MillisecondsInOneSecond;
            PingIntervalInMilliseconds = protocolSettings.ping_interval_sec * Constants.MillisecondsInOneSecond;

            MaxChatMessageLength = protocolSettings.max_chat_message_length;
            MinNicknameLength = protocolSettings.min_nickname_length;
            MaxNicknameLength = protocolSettings.max_nickname_length;
          
            MaxSubscribedChunk = protocolSettings.max_subscribed_chunks;

            MinTicksBetweenHits = protocolSettings.minTicksBetweenHits;

            MoveActionIntervalMilliseconds = protocolSettings.move_actions_interval_ms;
            EntityMovesIntervalMilliseconds = protocolSettings.entity_moves_interval_ms;

            // A zero value, within 1e-6, means unset and becomes 3. Any other value is capped at
            // 20. Example: 25 gives 20 and logs the error below, and 5 stays 5.
            MaxHitDistance = MathU.Approximately(protocolSettings.max_hit_distance, 0.0f, 1e-6f) ? 3.0f : MathU.Min(protocolSettings.max_hit_distance, 20.0f);
            if (protocolSettings.max_hit_distance > 20.0f) {
                SLogger.LogError("max_hit_distance has too large value: " + protocolSettings.max_hit_distance +" max value: 20");
            }
      
            // Same rule with a default of 10: 0 gives 10, 30 gives 20 with an error logged.
            MaxPutBlockDistance = MathU.Approximately(protocolSettings.max_put_block_distance, 0.0f, 1e-6f) ? 10.0f : MathU.Min(protocolSettings.max_put_block_distance, 20.0f);
            if (protocolSettings.max_put_block_distance > 20.0f) {
                SLogger.LogError("max_put_block_distance has too large value: " + protocolSettings.max_put_block_distance + " max value: 20");
            }
            // Zero gives 2, and there is no upper cap, unlike the two distances above.
            PickUpRadius = MathU.Approximately(protocolSettings.pick_up_radius, 0.0f, 1e-6f) ? 2.0f : protocolSettings.pick_up_radius;
            PickUpRadiusSqr = PickUpRadius * PickUpRadius;
            // Zero gives 3, with no cap.
            SafeHeightToFall = MathU.Approximately(protocolSettings.safe_height_to_fall, 0.0f, 1e-6f) ? 3.0f : protocolSettings.safe_height_to_fall;
            // Fixed at 2 seconds whatever the server sends.
            EatingTime = 2.0f;
            FacebookAppId = protocolSettings.facebook_app_id;
            // The recipe and valid-type lists are the message's own objects, so later changes to
            // the message lists show here.
            CraftRecipes = protocolSettings.craft_recipes;
            FurnaceRecipes = protocolSettings.furnace_recipes;
            PurchaseValidationRetryInterval = protocolSettings.inapp_retry_interval;
            RemoveAdsWithAnyPurchase = protocolSettings.inapp_removes_ads;
            ValidBlockTypes = protocolSettings.valid_block_types;
            ValidItemTypes = protocolSettings.valid_item_types;

            // Integer fields pass through the same near-zero test, so only an exact 0 picks the
            // defaults of 30 days and 10000 chunks.
            MaxChunkRentDays = MathU.Approximately(protocolSettings.max_chunk_rent_days, 0.0f, 1e-6f) ? 30 : protocolSettings.max_chunk_rent_days;
            MaxChunksPerRentAction = MathU.Approximately(protocolSettings.max_chunks_per_rent_action, 0.0f, 1e-6f) ? 10000 : protocolSettings.max_chunks_per_rent_action;
            GravityAcceleration = protocolSettings.gravity_acceleration;
            SpawnZoneVisualBorderEnabled = protocolSettings.show_spawn_zone_border;
            DailyBonusShopId = protocolSettings.dailyBonusShopId;
            MapTemplateIds = protocolSettings.owned_room_templates;

            // The market URL is not kept here; it goes straight to Constants.
            Constants.SetMarketURLFromProtocolSettings(protocolSettings.market_url);
            #endregion
        }
        #endregion

        /// <summary>
        /// Returns null, meaning there are no releasable items to hand back.
        /// </summary>
        public IList<IReleasable> Release() {
            return null;
        }

        /// <summary>
        /// Replaces the product list outside a full Initialize, leaving all other settings alone.
        /// </summary>
        public void UpdateProducts(List<pInapp> pProducts) {
            Inapps = pProducts;
        }
    }
}
