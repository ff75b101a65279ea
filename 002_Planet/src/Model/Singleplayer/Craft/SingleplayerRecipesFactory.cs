/*
 * Builds the fixed table of crafting and furnace recipes for singleplayer, filling two public
 * lists once in the constructor. Each crafting entry goes through AddCraftRecipe, which creates
 * the protocol recipe, numbers it by its position in CraftRecipes and derives its metadata-check
 * flag from the ingredients. It then returns the recipe so chained calls can adjust it further.
 * Furnace entries go through AddFurnaceRecipe, which pairs one input item with one output item.
 * The order of the calls fixes each crafting recipe's id, so inserting or moving a call renumbers
 * every crafting recipe after it.
 */
using System.Collections.Generic;
using protocol;
using pCraftingRecipeCategory = protocol.pCraftingRecipe.pCraftingRecipeCategory;
using UnityEngine;

namespace Planet.Model.Singleplayer.Craft {
    /// <summary>
    /// All recipes are created in the constructor, and no shown method adds or removes any later.
    /// Subclasses can call the protected helpers or reassign the lists through their protected
    /// setters.
    /// </summary>
    public class SingleplayerRecipesFactory : ISingleplayerRecipesFactory {
        /// <summary>
        /// Describes one item requirement or output as item type, metadata and stack size.
        /// AddCraftRecipe turns it into a protocol item stack. AddFurnaceRecipe uses only its Id
        /// and Metadata.
        /// </summary>
        protected struct CraftIngredient {
            public int Id;
            public int Metadata;
            public int Size;

            /// <summary>
            /// The constructor's parameter order is id, size, metadata, which differs from both the
            /// field order and CreatePItemStack's (id, metadata, size). So CraftIngredient(351, 1,
            /// 4) means one item 351 with metadata 4, and CraftIngredient(12, 4, 1) means four of
            /// item 12 with metadata 1. A default-constructed struct would have Size 0; only this
            /// constructor supplies the size of 1.
            /// </summary>
            public CraftIngredient(int id, int size = 1, int metadata = 0) {
                this.Id = id;
                this.Size = size;
                this.Metadata = metadata;
            }
        }

        #pragma warning disable
        /// <summary>
        /// Loops below run from 0 to this value inclusive, giving 16 metadata values. The mirrored
        /// loops use ColorCountLastIndex minus the loop index, so index 0 pairs with 15 and index
        /// 15 pairs with 0.
        /// </summary>
        private const int ColorCountLastIndex = 15;
        #pragma warning restore
        /// <summary>
        /// Holds every crafting recipe in creation order. Each recipe's id equals its index here,
        /// because AddCraftRecipe assigns the count before appending.
        /// </summary>
        public List<pCraftingRecipe> CraftRecipes { get; protected set; }
        /// <summary>
        /// Holds furnace recipes in creation order. These carry no id, unlike the crafting recipes.
        /// </summary>
        public List<pFurnaceRecipe> FurnaceRecipes { get; protected set; }

        /// <summary>
        /// Both lists must exist before the first AddCraftRecipe call, since that method reads
        /// CraftRecipes.Count for the new id and would throw on a null list.
        /// </summary>
        public SingleplayerRecipesFactory() {
            this.CraftRecipes = new List<pCraftingRecipe>();
            this.FurnaceRecipes = new List<pFurnaceRecipe>();

            // Each call here passes only an item id and ingredients, so it binds to the
            // two-argument overload and the result has metadata 0. Recipes that chain no Category
            // call keep the BLOCK category that AddCraftRecipe assigns.
            AddCraftRecipe(54, new CraftIngredient(5, 8));
            AddCraftRecipe(82, new CraftIngredient(337, 4));
            AddCraftRecipe(58, new CraftIngredient(5, 4)).Inventory();
            AddCraftRecipe(85, new CraftIngredient(5, 4), new CraftIngredient(280, 2)).ResultSize(3);
            // The planks ingredient carries metadata 1, so AddCraftRecipe sets check_metadata on
            // this recipe automatically. The item-id-only version above, with metadata 0, leaves
            // it false.
            AddCraftRecipe(188, new CraftIngredient(5, 4, metadata: 1), new CraftIngredient(280, 2)).ResultSize(3);
            AddCraftRecipe(189, new CraftIngredient(5, 4, metadata: 2), new CraftIngredient(280, 2)).ResultSize(3);
            AddCraftRecipe(190, new CraftIngredient(5, 4, metadata: 3), new CraftIngredient(280, 2)).ResultSize(3);
            AddCraftRecipe(107, new CraftIngredient(5, 2), new CraftIngredient(280, 4));
            AddCraftRecipe(183, new CraftIngredient(5, 2, metadata: 1), new CraftIngredient(280, 4));
            AddCraftRecipe(184, new CraftIngredient(5, 2, metadata: 2), new CraftIngredient(280, 4));
            AddCraftRecipe(185, new CraftIngredient(5, 2, metadata: 3), new CraftIngredient(280, 4));
            AddCraftRecipe(96, new CraftIngredient(5, 6)).ResultSize(2);
            AddCraftRecipe(324, new CraftIngredient(5, 6)).ResultSize(3);
            AddCraftRecipe(427, new CraftIngredient(5, 6, metadata: 1)).ResultSize(3);
            AddCraftRecipe(428, new CraftIngredient(5, 6, metadata: 2)).ResultSize(3);
            AddCraftRecipe(429, new CraftIngredient(5, 6, metadata: 3)).ResultSize(3);
            AddCraftRecipe(330, new CraftIngredient(265, 6)).ResultSize(3);
            // Passing the int constant as the second argument selects the overload with result
            // metadata, since a CraftIngredient cannot be made from an int. This recipe yields
            // three of item 351 with metadata 15.
            AddCraftRecipe(351, ColorCountLastIndex, new CraftIngredient(352)).ResultSize(3).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(280, new CraftIngredient(5, 2)).ResultSize(4).Inventory();
            AddCraftRecipe(65, new CraftIngredient(280, 7)).ResultSize(3);
            AddCraftRecipe(61, new CraftIngredient(4, 8));
            AddCraftRecipe(102, new CraftIngredient(20, 6)).ResultSize(16);
            // Builds 16 recipes for item 95, with the result metadata mirroring the dye metadata.
            // For example, itemMetadata 0 gives dye metadata 0 and result metadata 15, while
            // itemMetadata 15 gives dye metadata 15 and result metadata 0. On the first pass every
            // ingredient has metadata 0, so the flag derived in AddCraftRecipe is false there;
            // CheckMetadata is chained after it on every pass.
            for (int itemMetadata = 0; itemMetadata <= ColorCountLastIndex; itemMetadata++) {
                AddCraftRecipe(95, ColorCountLastIndex - itemMetadata, new CraftIngredient(20, 8), new CraftIngredient(351, 1, itemMetadata)).ResultSize(8).CheckMetadata();
            }
            // Builds 16 recipes for item 160, one per metadata value, each taking six of item 95
            // with the same metadata and yielding 16.
            for (int itemMetadata = 0; itemMetadata <= ColorCountLastIndex; itemMetadata++) {
                AddCraftRecipe(160, itemMetadata, new CraftIngredient(95, 6, itemMetadata)).ResultSize(16).CheckMetadata();
            }
            // Runs for metadata 0 to 3 and adds two recipes per pass, eight in total. The first
            // turns one item 17 into four item 5 of the same metadata; the second turns three item
            // 5 into six item 126 of the same metadata.
            for (int itemMetadata = 0; itemMetadata < 4; itemMetadata++) {
                AddCraftRecipe(5, itemMetadata, new CraftIngredient(17, 1, itemMetadata)).ResultSize(4).Inventory().CheckMetadata();
                AddCraftRecipe(126, itemMetadata, new CraftIngredient(5, 3, itemMetadata)).ResultSize(6).CheckMetadata();
            }
            // Starts at 1, so this gives 15 recipes, and none has result metadata 0 paired with
            // dye metadata 15. For itemMetadata 1 the dye has metadata 14; for itemMetadata 15 it
            // has metadata 0. The item 35 ingredient always has metadata 0.
            for (int itemMetadata = 1; itemMetadata <= ColorCountLastIndex; itemMetadata++) {
                AddCraftRecipe(35, itemMetadata, new CraftIngredient(35), new CraftIngredient(351, 1, ColorCountLastIndex - itemMetadata)).CheckMetadata();
            }
            // Builds 16 recipes for item 171, each taking two item 35 of the matching metadata and
            // yielding three.
            for (int itemMetadata = 0; itemMetadata <= ColorCountLastIndex; itemMetadata++) {
                AddCraftRecipe(171, itemMetadata, new CraftIngredient(35, 2, itemMetadata)).ResultSize(3).CheckMetadata();
            }
            // This recipe and the next form a 9-to-1 and 1-to-9 pair between item 216 and item 351
            // with metadata 15. Similar pairs follow further down for other items.
            AddCraftRecipe(216, new CraftIngredient(351, 9, ColorCountLastIndex)).CheckMetadata();
            AddCraftRecipe(351, ColorCountLastIndex, new CraftIngredient(216)).ResultSize(9).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            // Several recipes below share a result item and metadata, for example three that yield
            // item 351 with metadata 7. Nothing merges them; each gets its own id and list entry.
            AddCraftRecipe(351, 1, new CraftIngredient(38, metadata: 4)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            // The only ingredient here has metadata 0, so check_metadata stays false. The previous
            // recipe, whose ingredient has metadata 4, gets true.
            AddCraftRecipe(351, 1, new CraftIngredient(38)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 11, new CraftIngredient(37)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 13, new CraftIngredient(38, metadata: 2)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 12, new CraftIngredient(38, metadata: 1)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 7, new CraftIngredient(38, metadata: 6)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 7, new CraftIngredient(38, metadata: 8)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 7, new CraftIngredient(38, metadata: 3)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 7, new CraftIngredient(351, 1, 8), new CraftIngredient(351, 1, ColorCountLastIndex)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 7, new CraftIngredient(351), new CraftIngredient(351, 2, ColorCountLastIndex)).ResultSize(3).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 9, new CraftIngredient(38, metadata: 7)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 14, new CraftIngredient(38, metadata: 5)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 14, new CraftIngredient(351, 1, 1), new CraftIngredient(351, 1, 11)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 5, new CraftIngredient(351, 1, 1), new CraftIngredient(351, 1, 4)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 6, new CraftIngredient(351, 1, 2), new CraftIngredient(351, 1, 4)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 8, new CraftIngredient(351), new CraftIngredient(351, 1, ColorCountLastIndex)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 10, new CraftIngredient(351, 1, 2), new CraftIngredient(351, 1, ColorCountLastIndex)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 9, new CraftIngredient(351, 1, 1), new CraftIngredient(351, 1, ColorCountLastIndex)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 12, new CraftIngredient(351, 1, 4), new CraftIngredient(351, 1, ColorCountLastIndex)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 13, new CraftIngredient(351, 1, 9), new CraftIngredient(351, 1, 5)).ResultSize(2).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            // The ingredients add up to 1 + 1 + 2 = 4, matching ResultSize(4). The next recipe's
            // three single ingredients match ResultSize(3).
            AddCraftRecipe(351, 13, new CraftIngredient(351, 1, 4), new CraftIngredient(351, 1, ColorCountLastIndex), new CraftIngredient(351, 2, 1)).ResultSize(4).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(351, 13, new CraftIngredient(351, 1, 4), new CraftIngredient(351, 1, 9), new CraftIngredient(351, 1, 1)).ResultSize(3).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            // This ingredient has metadata 0, so the flag computed in AddCraftRecipe is false
            // before CheckMetadata is chained. The next three recipes, with metadata 1 to 3, get
            // the flag from their ingredients without that call.
            AddCraftRecipe(53, new CraftIngredient(5, 6)).CheckMetadata();
            AddCraftRecipe(134, new CraftIngredient(5, 6, metadata: 1));
            AddCraftRecipe(135, new CraftIngredient(5, 6, metadata: 2));
            AddCraftRecipe(136, new CraftIngredient(5, 6, metadata: 3));
            AddCraftRecipe(114, new CraftIngredient(112, 6));
            AddCraftRecipe(35, new CraftIngredient(287, 4));
            AddCraftRecipe(91, new CraftIngredient(86), new CraftIngredient(50));
            AddCraftRecipe(24, new CraftIngredient(12, 4)).Inventory();
            AddCraftRecipe(69, new CraftIngredient(4), new CraftIngredient(280)).Inventory();
            AddCraftRecipe(70, new CraftIngredient(1, 2)).Inventory();
            AddCraftRecipe(72, new CraftIngredient(5, 2)).Inventory();
            AddCraftRecipe(131, new CraftIngredient(265), new CraftIngredient(280), new CraftIngredient(5)).ResultSize(2);
            AddCraftRecipe(77, new CraftIngredient(1)).Inventory();
            AddCraftRecipe(143, new CraftIngredient(5)).Inventory();
            AddCraftRecipe(48, new CraftIngredient(4), new CraftIngredient(106));
            // This recipe and the next two each produce item 98, with result metadata 0, 1 and 3.
            AddCraftRecipe(98, new CraftIngredient(1, 4)).ResultSize(4).CheckMetadata();
            // Result metadata does not feed the automatic flag. Both ingredients have metadata 0,
            // so check_metadata stays false even though the result has metadata 1.
            AddCraftRecipe(98, 1, new CraftIngredient(98), new CraftIngredient(106));
            // The named argument gives two of item 44 with metadata 5, which sets check_metadata
            // through the ingredient.
            AddCraftRecipe(98, 3, new CraftIngredient(44, 2, metadata: 5));
            AddCraftRecipe(139, new CraftIngredient(4, 6)).ResultSize(6);
            AddCraftRecipe(139, 1, new CraftIngredient(48, 6)).ResultSize(6);
            AddCraftRecipe(128, new CraftIngredient(24, 6));
            AddCraftRecipe(67, new CraftIngredient(4, 6));
            AddCraftRecipe(108, new CraftIngredient(45, 6));
            AddCraftRecipe(109, new CraftIngredient(98, 6));
            AddCraftRecipe(156, new CraftIngredient(155, 6));
            // The explicit 0 selects the metadata overload but produces the same result as the
            // two-argument form. The recipes for item 44 that follow use metadata 1, 3, 4 and 5.
            AddCraftRecipe(44, 0, new CraftIngredient(1, 3)).ResultSize(6);
            AddCraftRecipe(44, 1, new CraftIngredient(12, 3)).ResultSize(6);
            AddCraftRecipe(44, 3, new CraftIngredient(4, 3)).ResultSize(6);
            AddCraftRecipe(44, 4, new CraftIngredient(45, 3)).ResultSize(6);
            AddCraftRecipe(44, 5, new CraftIngredient(98, 3)).ResultSize(6);
            AddCraftRecipe(182, new CraftIngredient(179, 3)).ResultSize(6);
            AddCraftRecipe(101, new CraftIngredient(265, 6)).ResultSize(16);
            AddCraftRecipe(380, new CraftIngredient(265, 7));
            AddCraftRecipe(158, new CraftIngredient(4, 7), new CraftIngredient(331, 1));
            AddCraftRecipe(23, new CraftIngredient(4, 7), new CraftIngredient(331, 1), new CraftIngredient(261, 1));
            AddCraftRecipe(80, new CraftIngredient(332, 4)).Inventory();
            AddCraftRecipe(385, new CraftIngredient(377, 1), new CraftIngredient(263, 1), new CraftIngredient(289, 1)).ResultSize(3).Inventory();
            AddCraftRecipe(3, 1, new CraftIngredient(3, 2), new CraftIngredient(13, 2)).ResultSize(4).Inventory();
            // The third positional argument is metadata, so this takes four of item 12 with
            // metadata 1, which sets check_metadata.
            AddCraftRecipe(179, new CraftIngredient(12, 4, 1)).Inventory();
            AddCraftRecipe(46, new CraftIngredient(289, 5), new CraftIngredient(12, 4));
            AddCraftRecipe(355, new CraftIngredient(35, 3), new CraftIngredient(5, 3));
            AddCraftRecipe(323, new CraftIngredient(5, 6), new CraftIngredient(280)).ResultSize(3);
            // From here the recipes chain Category to replace the BLOCK category assigned in
            // AddCraftRecipe.
            AddCraftRecipe(271, new CraftIngredient(280, 2), new CraftIngredient(5, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(290, new CraftIngredient(280, 2), new CraftIngredient(5, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(269, new CraftIngredient(280, 2), new CraftIngredient(5)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(270, new CraftIngredient(280, 2), new CraftIngredient(5, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(268, new CraftIngredient(280), new CraftIngredient(5, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(50, new CraftIngredient(280), new CraftIngredient(263)).ResultSize(4).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(76, new CraftIngredient(280), new CraftIngredient(331)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(275, new CraftIngredient(280, 2), new CraftIngredient(4, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(291, new CraftIngredient(280, 2), new CraftIngredient(4, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(273, new CraftIngredient(280, 2), new CraftIngredient(4)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(274, new CraftIngredient(280, 2), new CraftIngredient(4, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(272, new CraftIngredient(280), new CraftIngredient(4, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(259, new CraftIngredient(265), new CraftIngredient(318)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(258, new CraftIngredient(280, 2), new CraftIngredient(265, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(292, new CraftIngredient(280, 2), new CraftIngredient(265, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(256, new CraftIngredient(280, 2), new CraftIngredient(265)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(257, new CraftIngredient(280, 2), new CraftIngredient(265, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(267, new CraftIngredient(280), new CraftIngredient(265, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(359, new CraftIngredient(265, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(325, new CraftIngredient(265, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(286, new CraftIngredient(280, 2), new CraftIngredient(266, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(294, new CraftIngredient(280, 2), new CraftIngredient(266, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(284, new CraftIngredient(280, 2), new CraftIngredient(266)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(285, new CraftIngredient(280, 2), new CraftIngredient(266, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(283, new CraftIngredient(280), new CraftIngredient(266, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(279, new CraftIngredient(280, 2), new CraftIngredient(264, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(293, new CraftIngredient(280, 2), new CraftIngredient(264, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(277, new CraftIngredient(280, 2), new CraftIngredient(264)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(278, new CraftIngredient(280, 2), new CraftIngredient(264, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(276, new CraftIngredient(280), new CraftIngredient(264, 2)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(261, new CraftIngredient(280, 3), new CraftIngredient(287, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(471, new CraftIngredient(280, 3), new CraftIngredient(287, 2), new CraftIngredient(265), new CraftIngredient(131)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(262, new CraftIngredient(318), new CraftIngredient(280), new CraftIngredient(288)).ResultSize(4).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            // These recipes switch to the FOOD category. Later groups use MISCELLANEOUS and then
            // TOOLS.
            AddCraftRecipe(281, new CraftIngredient(5)).ResultSize(4).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(297, new CraftIngredient(296, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(282, new CraftIngredient(281), new CraftIngredient(40), new CraftIngredient(39)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(353, new CraftIngredient(338)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(436, new CraftIngredient(281), new CraftIngredient(434, 6)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(322, new CraftIngredient(266, 8), new CraftIngredient(260)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(322, 1, new CraftIngredient(41, 8), new CraftIngredient(260)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(354, 1, new CraftIngredient(335, 3), new CraftIngredient(353, 2), new CraftIngredient(344), new CraftIngredient(296, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(357, new CraftIngredient(351, 1, 3), new CraftIngredient(296, 2)).ResultSize(8).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_FOOD);
            AddCraftRecipe(379, new CraftIngredient(369), new CraftIngredient(4, 3)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(374, new CraftIngredient(20, 3)).ResultSize(3).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(377, new CraftIngredient(369)).ResultSize(2).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(396, new CraftIngredient(391), new CraftIngredient(371, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(105, new CraftIngredient(360), new CraftIngredient(371, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(378, new CraftIngredient(377), new CraftIngredient(341)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(376, new CraftIngredient(353), new CraftIngredient(375), new CraftIngredient(39)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            // Compression pairs follow: nine of one item make one of another, and a matching
            // recipe reverses it with ResultSize(9). Item 266 is the result of two separate
            // recipes here, one from 371 and one from 41.
            AddCraftRecipe(170, new CraftIngredient(296, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(296, new CraftIngredient(170)).ResultSize(9).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(266, new CraftIngredient(371, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(371, new CraftIngredient(266)).ResultSize(9).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(334, new CraftIngredient(415, 4)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(264, new CraftIngredient(57)).ResultSize(9).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(42, new CraftIngredient(265, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(265, new CraftIngredient(42)).ResultSize(9).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(266, new CraftIngredient(41)).ResultSize(9).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(331, new CraftIngredient(152)).ResultSize(9).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(152, new CraftIngredient(331, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(89, new CraftIngredient(348, 4)).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(41, new CraftIngredient(266, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(57, new CraftIngredient(264, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(165, new CraftIngredient(341, 9)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(341, new CraftIngredient(165)).ResultSize(9).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            // This pair converts between item 22 and nine of item 351 with metadata 4. The
            // metadata on the ingredient of the second recipe turns on check_metadata.
            AddCraftRecipe(351, 4, new CraftIngredient(22)).ResultSize(9).Inventory().Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            AddCraftRecipe(22, new CraftIngredient(351, 9, 4)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_MISCELLANEOUS);
            // Each material gets four TOOLS recipes that differ only in the ingredient count: 4,
            // 8, 5 and 6.
            AddCraftRecipe(301, new CraftIngredient(334, 4)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(299, new CraftIngredient(334, 8)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(298, new CraftIngredient(334, 5)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(300, new CraftIngredient(334, 6)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(309, new CraftIngredient(265, 4)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(307, new CraftIngredient(265, 8)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(306, new CraftIngredient(265, 5)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(308, new CraftIngredient(265, 6)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(317, new CraftIngredient(266, 4)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(315, new CraftIngredient(266, 8)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(314, new CraftIngredient(266, 5)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(316, new CraftIngredient(266, 6)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(313, new CraftIngredient(264, 4)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(311, new CraftIngredient(264, 8)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(310, new CraftIngredient(264, 5)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            AddCraftRecipe(312, new CraftIngredient(264, 6)).Category(pCraftingRecipeCategory.RECIPE_CATEGORY_TOOLS);
            // Furnace recipes take no stack size. Each one maps a single ingredient type and
            // metadata to a single result type and metadata, and the return value is not used
            // here.
            AddFurnaceRecipe(new CraftIngredient(319), new CraftIngredient(320));
            AddFurnaceRecipe(new CraftIngredient(363), new CraftIngredient(364));
            AddFurnaceRecipe(new CraftIngredient(365), new CraftIngredient(366));
            AddFurnaceRecipe(new CraftIngredient(411), new CraftIngredient(412));
            AddFurnaceRecipe(new CraftIngredient(392), new CraftIngredient(393));
            AddFurnaceRecipe(new CraftIngredient(423), new CraftIngredient(424));
            AddFurnaceRecipe(new CraftIngredient(ColorCountLastIndex), new CraftIngredient(265));
            AddFurnaceRecipe(new CraftIngredient(14), new CraftIngredient(266));
            AddFurnaceRecipe(new CraftIngredient(12), new CraftIngredient(20));
            AddFurnaceRecipe(new CraftIngredient(4), new CraftIngredient(1));
            AddFurnaceRecipe(new CraftIngredient(337), new CraftIngredient(336));
            AddFurnaceRecipe(new CraftIngredient(82), new CraftIngredient(172));
            // The metadata check is passed explicitly for furnace recipes rather than derived.
            // Here the ingredient has metadata 0 and only the result has metadata 2.
            AddFurnaceRecipe(new CraftIngredient(98), new CraftIngredient(98, metadata: 2), true);
            AddFurnaceRecipe(new CraftIngredient(56), new CraftIngredient(264));
            AddFurnaceRecipe(new CraftIngredient(16), new CraftIngredient(263));
            AddFurnaceRecipe(new CraftIngredient(17), new CraftIngredient(263));
            AddFurnaceRecipe(new CraftIngredient(21), new CraftIngredient(351, 1, 4), true);
            AddFurnaceRecipe(new CraftIngredient(81), new CraftIngredient(351, 1, 2), true);
            // Two furnace recipes share ingredient type 349 and differ only in metadata. Both set
            // ingredient_requires_metadata, so the entry with metadata 0 and the one with metadata
            // 1 can be told apart.
            AddFurnaceRecipe(new CraftIngredient(349), new CraftIngredient(350), true);
            AddFurnaceRecipe(new CraftIngredient(349, metadata: 1), new CraftIngredient(350, 1, 1), true);
            AddFurnaceRecipe(new CraftIngredient(73), new CraftIngredient(331));
        }

        /// <summary>
        /// Creates a crafting recipe, appends it to CraftRecipes and returns it for chained
        /// adjustments. The result stack is created with a size of one item, which a chained
        /// ResultSize replaces.
        /// </summary>
        protected pCraftingRecipe AddCraftRecipe(short id, int metadata, params CraftIngredient[] ingredients) {
            // CreatePItemStack takes id, metadata and count, in that order. The ingredient loop
            // below uses the same order with each ingredient's Size as the count.
            pItemStack result = EventServiceFactory.CreatePItemStack(id, metadata, 1);
            // The id is the list count before the Add below, so the first recipe gets 0, the next
            // gets 1, and so on. Every recipe starts with the BLOCK category and
            // requires_workbench set to true; chained calls on the returned object may change
            // these.
            pCraftingRecipe recipe = new pCraftingRecipe() { id = this.CraftRecipes.Count, category = pCraftingRecipeCategory.RECIPE_CATEGORY_BLOCK, result = result, requires_workbench = true };

            // If no ingredients are passed, params yields an empty array, the loop is skipped, and
            // the recipe is stored with no ingredients and check_metadata false.
            var check_metadata = false;
            foreach (var i in ingredients) {
                // A single nonzero ingredient metadata is enough, and the flag is never reset
                // within the loop. For example, ingredients of item 351 with metadata 0 and
                // metadata 15 give true. The result's own metadata is not considered.
                if (i.Metadata != 0) {
                    check_metadata = true;
                }

                // Ingredients are appended in argument order, with each ingredient's Size as the
                // stack count.
                recipe.ingredients.Add(EventServiceFactory.CreatePItemStack(i.Id, i.Metadata, i.Size));
            }

            // The flag is set before the recipe is returned, so a chained call on the returned
            // recipe runs after it.
            recipe.check_metadata = check_metadata;
            // Appending comes after the id was taken from Count, which keeps each id equal to the
            // recipe's index in CraftRecipes.
            CraftRecipes.Add(recipe);
            return recipe;
        }

        /// <summary>
        /// Forwards with result metadata 0. An integer literal item id converts to short only if it
        /// fits in that range, so this overload and the one above accept ids up to 32767.
        /// </summary>
        protected pCraftingRecipe AddCraftRecipe(short id, params CraftIngredient[] ingredients) {
            return this.AddCraftRecipe(id, 0, ingredients);
        }

        /// <summary>
        /// Unlike AddCraftRecipe, this neither assigns an id nor derives the metadata flag. The
        /// flag defaults to false unless the caller passes true.
        /// </summary>
        protected pFurnaceRecipe AddFurnaceRecipe(CraftIngredient ingredient, CraftIngredient resultFurnace, bool checkMetadata = false) {
            // Only Id and Metadata are copied into each pItem, so any Size on either
            // CraftIngredient is ignored.
            var recipe = new pFurnaceRecipe() {
                result = new pItem() { type = resultFurnace.Id, metadata = resultFurnace.Metadata },
                ingredient = new pItem() { type = ingredient.Id, metadata = ingredient.Metadata },
                ingredient_requires_metadata = checkMetadata
            };
          
            // Recipes are appended in call order. Duplicate ingredients are not checked, so two
            // recipes can share an input, as item types 16 and 17 both share result 263.
            FurnaceRecipes.Add(recipe);
            return recipe;
        }
    }
}
