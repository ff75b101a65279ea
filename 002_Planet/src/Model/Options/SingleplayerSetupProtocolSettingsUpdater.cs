/*
 * Adjusts a settings message for single-player play before the base updater applies it. It
 * overwrites physics and interaction limits with fixed values, fills the valid block and item type
 * lists, swaps in recipes from the local factory, and keeps already-known in-app products when the
 * message has none. It changes the caller's message object in place.
 */
using Planet.Model.Entity;
using Planet.Model.Singleplayer;
using Planet.Model.Singleplayer.Craft;
using Planet.Tools;
using protocol;

namespace Planet.Model.Options {
    public class SingleplayerSetupProtocolSettingsUpdater : SetupProtocolSettingsUpdater {
        private readonly ISingleplayerRecipesFactory _singleplayerRecipesFactory;
        private const int MaxValidItems = 500;

        public SingleplayerSetupProtocolSettingsUpdater(IInitializableSetupProtocolSettings protocolSettings, ISingleplayerRecipesFactory singleplayerRecipesFactory) : base(protocolSettings) {
            _singleplayerRecipesFactory = singleplayerRecipesFactory;
        }

        public override string ToString() {
            return "Singleplayer protocol settings updater";
        }
        public override void Update(pProtocolSettings protocolSettings) {
            // These fixed values pass Initialize's checks unchanged: 4 and 6 are nonzero and below
            // the cap of 20, and a pick-up radius of 2.5 gives PickUpRadiusSqr 6.25.
            protocolSettings.safe_height_to_fall = 3f;
            protocolSettings.max_subscribed_chunks = 169;
            protocolSettings.max_hit_distance = 4f;
            protocolSettings.max_put_block_distance = 6f;
            protocolSettings.pick_up_radius = 2.5f;
            protocolSettings.minTicksBetweenHits = 5;
            protocolSettings.gravity_acceleration = MovingProjectileEntityComponent.GravityAcceleration.y;
            protocolSettings.move_actions_interval_ms = 200;
            protocolSettings.entity_moves_interval_ms = 200;

            // Clear assumes the message's lists are not null.
            protocolSettings.valid_block_types.Clear();
            // The loop stops before byte.MaxValue, so block types 0 through 254 are added, 255
            // entries. Item types below run from 0 through 499.
            for (var i = 0; i < byte.MaxValue; ++i) {
                protocolSettings.valid_block_types.Add(i);
            }
            protocolSettings.valid_item_types.Clear();
            for (var i = 0; i < MaxValidItems; ++i) {
                protocolSettings.valid_item_types.Add(i);
            }
            protocolSettings.craft_recipes.Clear();
            protocolSettings.furnace_recipes.Clear();
            protocolSettings.craft_recipes.AddRange(_singleplayerRecipesFactory.CraftRecipes);
            protocolSettings.furnace_recipes.AddRange(_singleplayerRecipesFactory.FurnaceRecipes);

            // Without this step Initialize would replace a known product list with the message's
            // empty one; products are copied in only when the settings have some and the message
            // has none.
            if (ProtocolSettings.Inapps.Count > 0 && protocolSettings.inapps.Count == 0) {
                protocolSettings.inapps.AddRange(ProtocolSettings.Inapps);
            }

            // Must run last, so that Initialize sees every change made above.
            base.Update(protocolSettings);
        }
    }
}
