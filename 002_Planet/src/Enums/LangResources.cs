/*
 * Gives UI code named access to localised text, each name tied to a fixed sheet key and sheet
 * title that LanguageWrapper resolves in the current language. Most nested classes stand for one
 * sheet and expose get-only properties whose getters call LanguageWrapper.Get on every read.
 * Nothing is cached here, so text follows the language set through SwitchLanguage without any
 * refresh step. Blocks, Items and Potions differ: their fields hold untranslated keys, and a
 * caller must hand one, with a sheet name, to Get or TryGet to obtain text. The outer static
 * methods forward to LanguageWrapper unchanged, and the reward-type method maps an enum value onto
 * a Store property.
 */
using Planet.Enums.Store;

using System;

using Planet.Tools;

namespace Planet.Enums
{
	/// <summary>
	/// Every field, property and method declared at this level is static, and the nested classes
	/// only group keys by sheet, so the class is used through its type name and never needs an
	/// instance. No state lives here beyond key strings and sheet names; the current language is
	/// always read from LanguageWrapper.
	/// </summary>
	public class LangResources
	{
		/// <summary>
		/// The sheet the mob names are read from.
		/// </summary>
		public const string SheetMobs = Constants.SheetNames.Mobs;
		/// <summary>
		/// Read-through property: each access asks LanguageWrapper again instead of keeping a copy,
		/// so the value reported right after SwitchLanguage is the new language. There is no setter
		/// here; the only way to change the language from this class is SwitchLanguage.
		/// </summary>
		public static string CurrentLanguage
		{
			get{ return LanguageWrapper.CurrentLanguage; }
		}

		/// <summary>
		/// Lookup for keys that have no named property, chiefly the raw keys in Blocks and Items.
		/// For example, Get(Blocks.Dirt, Blocks.FileName) passes the key DIRT and the block sheet
		/// name straight through. The result, including what comes back for an unknown key, is
		/// whatever LanguageWrapper.Get returns; nothing here checks or substitutes it.
		/// </summary>
		public static string Get(string key, string sheetTitles)
		{
			return LanguageWrapper.Get(key, sheetTitles);
		}

		/// <summary>
		/// Only forwards the language string. Because the properties below fetch text on each read,
		/// screens pick up the switch the next time they read a property. A string that a caller
		/// fetched earlier and stored keeps the old language until it is read again through the
		/// property.
		/// </summary>
		public static void SwitchLanguage(string language)
		{
			LanguageWrapper.SwitchLanguage(language);
		}

		/// <summary>
		/// Checked form of Get: the returned bool reports whether the lookup succeeded, and value
		/// carries the text. Unlike Get, the out parameter comes first, before the key. The warning
		/// flag defaults to false, so a call that omits it passes false through to
		/// LanguageWrapper.TryGet.
		/// </summary>
		public static bool TryGet(out string value, string key, string sheetTitle, bool warning = false)
		{
			return LanguageWrapper.TryGet(out value, key, sheetTitle, warning);
		}

		/// <summary>
		/// Maps a reward type to its caption by returning the matching Store property, so the
		/// caption is fetched in the current language at call time and is never stored. Each case
		/// returns immediately. Control only falls out of the switch for a value that none of the
		/// seven cases names, such as an integer cast to RewardStoreItemType that matches no listed
		/// value.
		/// </summary>
		public static string GetResourceByRewardStoreItemType(RewardStoreItemType type)
		{
			switch (type)
			{
			case RewardStoreItemType.RewardedVideo:
				return LangResources.Store.RewardedVideo;
			case RewardStoreItemType.TwitterPost:
				return LangResources.Store.TwitterPost;
			// The caption for this case comes from the sheet key FollowTwitter, whose word order
			// differs from both the enum member and the Store property name, so FollowTwitter is
			// the row to look for in the sheet.
			case RewardStoreItemType.TwitterFollow:
				return LangResources.Store.TwitterFollow;
			case RewardStoreItemType.FacebookPost:
				return LangResources.Store.FacebookPost;
			case RewardStoreItemType.FacebookLike:
				return LangResources.Store.FacebookLike;
			case RewardStoreItemType.YoutubeSubscribe:
				return LangResources.Store.YoutubeSubscribe;
			case RewardStoreItemType.CommunitySiteVisit:
				return LangResources.Store.CommunitySiteVisit;
			}
			// Reached only for an unmatched value. The exception object is created to carry the
			// parameter name and the offending value into the log, and it is not thrown. The
			// caller therefore never sees an exception and simply receives the empty string below.
			// A RewardStoreItemType member with no case in the switch above ends up on this path.
			SLogger.LogException(new ArgumentOutOfRangeException(nameof(type), type, null), false);
			// Returns an empty string rather than null, so callers that concatenate the result or
			// assign it to a label need no null check. A blank caption is the visible result of a
			// reward type the switch does not handle.
			return String.Empty;
		}

		/// <summary>
		/// Captions from the Achievements sheet. The sheet title sits in a private constant, so
		/// every getter here follows a change to that one value. Classes that repeat the sheet
		/// literal inside each getter don't have this property.
		/// </summary>
		public static class Achievements
		{
			/// <summary>
			/// Being const, the title is written into each getter at compile time and is private to
			/// this class. Other classes can't read it to build their own lookups, and each keeps
			/// its own copy of its sheet name.
			/// </summary>
			private const string SheetTitle = "Achievements";
			/// <summary>
			/// Every getter in these classes is computed, not stored. Reading AchievementsInfo
			/// twice makes two LanguageWrapper.Get calls, and each returns the text for whatever
			/// language is current at that moment. A caller that needs one fixed value across a
			/// language switch has to keep its own copy.
			/// </summary>
			public static string AchievementsInfo
			{
				get { return LanguageWrapper.Get("AchievementsInfo", SheetTitle); }
			}
			public static string AchievementsLabel
			{
				get { return LanguageWrapper.Get("AchievementsLabel", SheetTitle); }
			}
			public static string AllAchievements
			{
				get { return LanguageWrapper.Get("AllAchievements", SheetTitle); }
			}
			public static string ByCompletingAchievement
			{
				get { return LanguageWrapper.Get("ByCompletingAchievement", SheetTitle); }
			}
			/// <summary>
			/// Achievements.Done and Common.Done pass the same key to different sheets, so they are
			/// distinct rows that can hold different wording. Choose the class whose sheet matches
			/// the screen being built.
			/// </summary>
			public static string Done
			{
				get { return LanguageWrapper.Get("Done", SheetTitle); }
			}
			public static string Open
			{
				get { return LanguageWrapper.Get("Open", SheetTitle); }
			}
			/// <summary>
			/// The property name and the sheet key differ: this getter reads OpenLockedError, so
			/// that is the row to edit when changing the text shown for OpenLockedAchievement.
			/// </summary>
			public static string OpenLockedAchievement
			{
				get { return LanguageWrapper.Get("OpenLockedError", SheetTitle); }
			}
			public static string TaskStateComplete
			{
				get { return LanguageWrapper.Get("TaskStateComplete", SheetTitle); }
			}
			public static string TaskStateUpdate
			{
				get { return LanguageWrapper.Get("TaskStateUpdate", SheetTitle); }
			}
			public static string UnlockCategory
			{
				get { return LanguageWrapper.Get("UnlockCategory", SheetTitle); }
			}
			public static string YouWillGet
			{
				get { return LanguageWrapper.Get("YouWillGet", SheetTitle); }
			}
			public static string Congratulations
			{
				get { return LanguageWrapper.Get("Congratulations", SheetTitle); }
			}
		}

		/// <summary>
		/// Error captions read from the ActionErrors sheet. Here the sheet literal is repeated in
		/// every getter instead of a shared constant, so changing the sheet name means touching
		/// each getter. In this class every key matches its property name exactly, which makes it
		/// easy to trace a property to its row.
		/// </summary>
		public class ActionErrors
		{
			/// <summary>
			/// Like every getter in this class, it returns the result of LanguageWrapper.Get
			/// directly. What a missing row produces is decided entirely inside LanguageWrapper,
			/// and this class neither checks nor replaces it.
			/// </summary>
			public static String BadCredentials
			{
				get { return LanguageWrapper.Get("BadCredentials", "ActionErrors"); }
			}
			public static String BannedUser
			{
				get { return LanguageWrapper.Get("BannedUser", "ActionErrors"); }
			}
			public static String BasementNotSpecified
			{
				get { return LanguageWrapper.Get("BasementNotSpecified", "ActionErrors"); }
			}
			public static String BlockReplacement
			{
				get { return LanguageWrapper.Get("BlockReplacement", "ActionErrors"); }
			}
			public static String CantLeaveMapInBattle
			{
				get { return LanguageWrapper.Get("CantLeaveMapInBattle", "ActionErrors"); }
			}
			public static String CantShowStoreInBattle
			{
				get { return LanguageWrapper.Get("CantShowStoreInBattle", "ActionErrors"); }
			}
			public static String ChunkTitleTooLong
			{
				get { return LanguageWrapper.Get("ChunkTitleTooLong", "ActionErrors"); }
			}
			public static String DeviceBanned
			{
				get { return LanguageWrapper.Get("DeviceBanned", "ActionErrors"); }
			}
			public static String DoubleLogin
			{
				get { return LanguageWrapper.Get("DoubleLogin", "ActionErrors"); }
			}
			public static String EmailAlreadyRegister
			{
				get { return LanguageWrapper.Get("EmailAlreadyRegister", "ActionErrors"); }
			}
			public static String EmailNotConfirmed
			{
				get { return LanguageWrapper.Get("EmailNotConfirmed", "ActionErrors"); }
			}
			public static String ForbiddenRentZone
			{
				get { return LanguageWrapper.Get("ForbiddenRentZone", "ActionErrors"); }
			}
			public static String HomePointInSpawnZone
			{
				get { return LanguageWrapper.Get("HomePointInSpawnZone", "ActionErrors"); }
			}
			public static String IllegalBasement
			{
				get { return LanguageWrapper.Get("IllegalBasement", "ActionErrors"); }
			}
			public static String IllegalBlockPosition
			{
				get { return LanguageWrapper.Get("IllegalBlockPosition", "ActionErrors"); }
			}
			public static String ImmutableBlock
			{
				get { return LanguageWrapper.Get("ImmutableBlock", "ActionErrors"); }
			}
			public static String InBattleRestriction
			{
				get { return LanguageWrapper.Get("InBattleRestriction", "ActionErrors"); }
			}
			/// <summary>
			/// Store.InsufficientFunds reads the same key, InsufficientFunds, from the Store sheet
			/// instead. The two resolve to separate rows and may carry different text.
			/// </summary>
			public static String InsufficientFunds
			{
				get { return LanguageWrapper.Get("InsufficientFunds", "ActionErrors"); }
			}
			public static String InternalServer
			{
				get { return LanguageWrapper.Get("InternalServer", "ActionErrors"); }
			}
			public static String InternalServerOnMoveInventoryAction
			{
				get { return LanguageWrapper.Get("InternalServerOnMoveInventoryAction", "ActionErrors"); }
			}
			public static String InvalidBlockData
			{
				get { return LanguageWrapper.Get("InvalidBlockData", "ActionErrors"); }
			}
			public static String InvalidBlockIndex
			{
				get { return LanguageWrapper.Get("InvalidBlockIndex", "ActionErrors"); }
			}
			public static String InvalidBlockType
			{
				get { return LanguageWrapper.Get("InvalidBlockType", "ActionErrors"); }
			}
			public static String InvalidDeviceId
			{
				get { return LanguageWrapper.Get("InvalidDeviceId", "ActionErrors"); }
			}
			public static String InvalidPlayerPosition
			{
				get { return LanguageWrapper.Get("InvalidPlayerPosition", "ActionErrors"); }
			}
			public static String InvalidRequest
			{
				get { return LanguageWrapper.Get("InvalidRequest", "ActionErrors"); }
			}
			public static String InvalidRoomName
			{
				get { return LanguageWrapper.Get("InvalidRoomName", "ActionErrors"); }
			}
			public static String InvalidTeleportPosition
			{
				get { return LanguageWrapper.Get("InvalidTeleportPosition", "ActionErrors"); }
			}
			public static String InvalidUsername
			{
				get { return LanguageWrapper.Get("InvalidUsername", "ActionErrors"); }
			}
			public static String InvalidUsernameLength
			{
				get { return LanguageWrapper.Get("InvalidUsernameLength", "ActionErrors"); }
			}
			public static String InventoryConstraintViolation
			{
				get { return LanguageWrapper.Get("InventoryConstraintViolation", "ActionErrors"); }
			}
			public static String NonRentableRentRestriction
			{
				get { return LanguageWrapper.Get("NonRentableRentRestriction", "ActionErrors"); }
			}
			public static String NonsubscribedChunk
			{
				get { return LanguageWrapper.Get("NonsubscribedChunk", "ActionErrors"); }
			}
			/// <summary>
			/// Store.NotEnoughInventorySpace uses this same key against the Store sheet, so the two
			/// are separate rows despite sharing a name.
			/// </summary>
			public static String NotEnoughInventorySpace
			{
				get { return LanguageWrapper.Get("NotEnoughInventorySpace", "ActionErrors"); }
			}
			public static String OutOfArrows
			{
				get { return LanguageWrapper.Get("OutOfArrows", "ActionErrors"); }
			}
			/// <summary>
			/// ParentalControl.PasswordsMismatch reads the same key from the ParentalControl sheet,
			/// so changing this row leaves that one as it is.
			/// </summary>
			public static String PasswordsMismatch
			{
				get { return LanguageWrapper.Get("PasswordsMismatch", "ActionErrors"); }
			}
			public static String PermanentlyBannedUser
			{
				get { return LanguageWrapper.Get("PermanentlyBannedUser", "ActionErrors"); }
			}
			public static String PrivateChunkPutBlockRestriction
			{
				get { return LanguageWrapper.Get("PrivateChunkPutBlockRestriction", "ActionErrors"); }
			}
			public static String PrivateChunkRestriction
			{
				get { return LanguageWrapper.Get("PrivateChunkRestriction", "ActionErrors"); }
			}
			public static String PutBlockDistanceExceeded
			{
				get { return LanguageWrapper.Get("PutBlockDistanceExceeded", "ActionErrors"); }
			}
			public static String PutBlockFailed
			{
				get { return LanguageWrapper.Get("PutBlockFailed", "ActionErrors"); }
			}
			public static String RestoreSessionFailed
			{
				get { return LanguageWrapper.Get("RestoreSessionFailed", "ActionErrors"); }
			}
			public static String RoomLimitExceeded
			{
				get { return LanguageWrapper.Get("RoomLimitExceeded", "ActionErrors"); }
			}
			public static String SpawnZoneRentRestriction
			{
				get { return LanguageWrapper.Get("SpawnZoneRentRestriction", "ActionErrors"); }
			}
			public static String SpawnZoneRestriction
			{
				get { return LanguageWrapper.Get("SpawnZoneRestriction", "ActionErrors"); }
			}
			public static String SubscribedChunksLimitReached
			{
				get { return LanguageWrapper.Get("SubscribedChunksLimitReached", "ActionErrors"); }
			}
			public static String SuccessfulChangePasswordLabel
			{
				get { return LanguageWrapper.Get("SuccessfulChangePasswordLabel", "ActionErrors"); }
			}
			public static String SuccessfulChangePasswordMessage
			{
				get { return LanguageWrapper.Get("SuccessfulChangePasswordMessage", "ActionErrors"); }
			}
			public static String TooManyTeleportRequests
			{
				get { return LanguageWrapper.Get("TooManyTeleportRequests", "ActionErrors"); }
			}
			public static String UseBlockFailed
			{
				get { return LanguageWrapper.Get("UseBlockFailed", "ActionErrors"); }
			}
			public static String UsernameExists
			{
				get { return LanguageWrapper.Get("UsernameExists", "ActionErrors"); }
			}
			public static String UserNotLoggedIn
			{
				get { return LanguageWrapper.Get("UserNotLoggedIn", "ActionErrors"); }
			}
			public static String UserRemoved
			{
				get { return LanguageWrapper.Get("UserRemoved", "ActionErrors"); }
			}
		}
		/// <summary>
		/// Holds block keys, not translated text. Reading Blocks.Dirt yields the key DIRT, and a
		/// caller passes it with FileName to Get or TryGet to show the block's localised name. Keys
		/// mix UPPER_SNAKE and PascalCase and often differ from the field names, so a lookup must
		/// use the field's value, not its name.
		/// </summary>
		public class Blocks
		{
			/// <summary>
			/// The sheet the block names are read from.
			/// </summary>
			public const string FileName = Constants.SheetNames.Blocks;
			/// <summary>
			///     Дерево акации
			/// </summary>
			public static String AcaciaLeaves               = "ACACIA_LEAVES";
			/// <summary>
			/// These are ordinary static fields, not const, so they can't be used as switch case
			/// labels or attribute arguments; compare against them with string equality at run
			/// time. AcaciaSapling is stored in PascalCase while AcaciaLeaves above is
			/// ACACIA_LEAVES, so both styles sit side by side even within one wood type.
			/// </summary>
			public static String AcaciaSapling              = "AcaciaSapling";
			public static String AcaciaWoodSlab             = "AcaciaWoodSlab";
			public static String Allium                     = "Allium";
			public static String Andesite                   = "Andesite";
			/// <summary>
			///     Наковальня
			/// </summary>
			public static String Anvil                      = "ANVIL";
			public static String Asphalt                    = "Asphalt";
			public static String AzureBluet                 = "AzureBluet";
			/// <summary>
			///     Барьер
			/// </summary>
			public static String Barrier                    = "BARRIER";
			/// <summary>
			///     Маяк
			/// </summary>
			public static String Beacon                     = "BEACON";
			/// <summary>
			///     Кровать
			/// </summary>
			public static String Bed                        = "BED";
			/// <summary>
			/// The field splits Bed and Rock, but the key is one word, BEDROCK. The same holds for
			/// BookShelf, JukeBox, NoteBlock and WorkBench below, so a key can't be derived by
			/// putting underscores between a field's words.
			/// </summary>
			public static String BedRock                    = "BEDROCK";
			public static String BeetrootCrops              = "BEETROOT_CROPS";
			public static String BigBricks                  = "BigBricks";
			public static String BigStoneBricks             = "BigStoneBricks";
			public static String BirchDoor                  = "BIRCH_DOOR";
			public static String BirchFence                 = "BIRCH_FENCE";
			public static String BirchFenceGate             = "BIRCH_FENCE_GATE";
			public static String BirchLeaves                = "BIRCH_LEAVES";
			public static String BirchWoodSlab              = "BirchWoodSlab";
			public static String BirchWoodStairs            = "BIRCH_WOOD_STAIRS";
			public static String BlackBricks                = "BlackBricks";
			public static String BlackRock                  = "BLACK_ROCK";
			public static String BlueOrchid                 = "BlueOrchid";
			public static String BoneBlock                  = "BONE_BLOCK";
			public static String BookShelf                  = "BOOKSHELF";
			public static String BrewingStand               = "BREWING_STAND";
			/// <summary>
			///     Кирпичи
			/// </summary>
			public static String BrickBlock                 = "BRICKS";
			/// <summary>
			/// Material slab keys use PascalCase, as BricksSlab does here, while the neighbouring
			/// stairs key is BRICK_STAIRS. The two families follow different spelling rules within
			/// the same sheet.
			/// </summary>
			public static String BricksSlab                 = "BricksSlab";
			public static String BrickStairs                = "BRICK_STAIRS";
			public static String BronzePlate                = "BronzePlate";
			public static String BrownMushroom              = "BROWN_MUSHROOM";
			public static String Cactus                     = "CACTUS";
			public static String Cake                       = "CAKE";
			/// <summary>
			/// Carpet keys are CARPET_ followed by the colour in upper case, with GRAY spelt with
			/// an A. The stained clay and wool keys further down spell the same colour GREY, so
			/// colour strings can't be shared across these families.
			/// </summary>
			public static String CarpetBlack                = "CARPET_BLACK";
			public static String CarpetBlue                 = "CARPET_BLUE";
			public static String CarpetBrown                = "CARPET_BROWN";
			public static String CarpetCyan                 = "CARPET_CYAN";
			public static String CarpetGray                 = "CARPET_GRAY";
			public static String CarpetGreen                = "CARPET_GREEN";
			public static String CarpetLightBlue            = "CARPET_LIGHT_BLUE";
			public static String CarpetLightGray            = "CARPET_LIGHT_GRAY";
			public static String CarpetLime                 = "CARPET_LIME";
			public static String CarpetMagenta              = "CARPET_MAGENTA";
			public static String CarpetOrange               = "CARPET_ORANGE";
			public static String CarpetPink                 = "CARPET_PINK";
			public static String CarpetPurple               = "CARPET_PURPLE";
			public static String CarpetRed                  = "CARPET_RED";
			public static String CarpetWhite                = "CARPET_WHITE";
			public static String CarpetYellow               = "CARPET_YELLOW";
			public static String Carrot                     = "CARROT";
			public static String Cauldron                   = "CAULDRON";
			public static String Chest                      = "CHEST";
			public static String ChiseledQuartz             = "CHISELED_QUARTZ";
			public static String ChiseledSandstone          = "CHISELED_SANDSTONE";
			public static String ChiseledStoneBrick         = "CHISELED_STONE_BRICK";
			/// <summary>
			/// Monster egg keys append _MONSTER_EGG to the base block's key: CHISELED_STONE_BRICK
			/// gives CHISELED_STONE_BRICK_MONSTER_EGG. The stone, cobblestone, stone brick and
			/// cracked stone brick eggs are formed the same way.
			/// </summary>
			public static String ChiseledStoneBrickMonsterEgg = "CHISELED_STONE_BRICK_MONSTER_EGG";
			/// <summary>
			///     Глина
			/// </summary>
			public static String Clay                       = "CLAY";
			public static String Coal                       = "COAL";
			public static String CoarseDirt                 = "COARSE_DIRT";
			public static String CobbleStone                = "COBBLESTONE";
			public static String CobblestoneMonsterEgg      = "COBBLESTONE_MONSTER_EGG";
			public static String CobblestoneSlab            = "CobblestoneSlab";
			public static String CobbleStoneWall            = "COBBLESTONE_WALL";
			public static String Cobweb                     = "COBWEB";
			public static String CrackedStoneBrick          = "CRACKED_STONE_BRICK";
			public static String CrackedStoneBrickMonsterEgg= "CRACKED_STONE_BRICK_MONSTER_EGG";
			public static String Crops                      = "CROPS";
			public static String DalleRed                   = "DALLE_RED";
			public static String Dandelion                  = "Dandelion";
			public static String DarkBricks                 = "DarkBricks";
			public static String DarkOakLeaves              = "DARK_OAK_LEAVES";
			public static String DarkOakSapling             = "DarkOakSapling";
			public static String DarkOakWoodSlab            = "DarkOakWoodSlab";
			public static String DeadBush                   = "DeadBush";
			public static String DecoratedStone             = "DecoratedStone";
			/// <summary>
			///     Блок алмаза
			/// </summary>
			public static String DiamondBlock               = "BLOCK_OF_DIAMOND";
			/// <summary>
			///     Алмазная руда
			/// </summary>
			public static String DiamondOre                 = "DIAMOND_ORE";
			public static String Diorite                    = "Diorite";
			public static String Dirt                       = "DIRT";
			/// <summary>
			///     Дорога прочерченная колесами повозки
			/// </summary>
			public static String DirtRoad                   = "DirtRoad";
			/// <summary>
			///     Дерн
			/// </summary>
			public static String DirtWithGrassBlock         = "DIRT_WITH_GRASS";
			/// <summary>
			///     Раздатчик
			/// </summary>
			public static String Dispenser                  = "DISPENSER";
			/// <summary>
			/// Each slab material can appear three times, as a plain, a Double and an Upper key,
			/// for example OakWoodSlab, DoubleOakWoodSlab and UpperOakWoodSlab. These are separate
			/// rows, so a material used in all three forms needs three rows in the sheet.
			/// </summary>
			public static String DoubleAcaciaWoodSlab       = "DoubleAcaciaWoodSlab";
			public static String DoubleBirchWoodSlab        = "DoubleBirchWoodSlab";
			public static String DoubleBricksSlab           = "DoubleBricksSlab";
			public static String DoubleCobblestoneSlab      = "DoubleCobblestoneSlab";
			public static String DoubleDarkOakWoodSlab      = "DoubleDarkOakWoodSlab";
			public static String DoubleJungleWoodSlab       = "DoubleJungleWoodSlab";
			public static String DoubleNetherBrickSlab      = "DoubleNetherBrickSlab";
			public static String DoubleOakWoodSlab          = "DoubleOakWoodSlab";
			public static String DoubleQuartzSlab           = "DoubleQuartzSlab";
			public static String DoubleRedSandstoneSlab     = "DoubleRedSandstoneSlab";
			public static String DoubleSandstoneSlab        = "DoubleSandstoneSlab";
			/// <summary>
			/// DOUBLE_SLAB, and SLAB further down, are in the upper-case style, unlike the
			/// material-specific slab keys. They are separate rows from DoubleStoneSlab and
			/// StoneSlab.
			/// </summary>
			public static String DoubleSlab                 = "DOUBLE_SLAB";
			public static String DoubleSpruceWoodSlab       = "DoubleSpruceWoodSlab";
			public static String DoubleStoneBrickSlab       = "DoubleStoneBrickSlab";
			public static String DoubleStoneSlab            = "DoubleStoneSlab";
			public static String DoubleStoneWoodenSlab      = "DoubleStoneWoodenSlab";
			public static String DoubleTallgrass            = "DoubleTallgrass";
			/// <summary>
			///     Выбрасыватель
			/// </summary>
			public static String Dropper                    = "DROPPER";
			public static String Emerald                    = "EMERALD";
			public static String EmeraldBlock               = "EMERALD";
			/// <summary>
			///     Плиты с ребром
			/// </summary>
			public static String ExtrudedBricks             = "ExtrudedBricks";
			/// <summary>
			///     Вспаханная земля
			/// </summary>
			public static String Farmland                   = "FARMLAND";
			/// <summary>
			///     Забор
			/// </summary>
			public static String Fence                      = "FENCE";
			public static String FenceGate                  = "FENCE_GATE";
			public static String Fern                       = "Fern";
			/// <summary>
			///     Огонь
			/// </summary>
			public static String Fire                       = "FIRE";
			public static String FlowerPot                  = "FLOWER_POT";
			/// <summary>
			///     Печка
			/// </summary>
			public static String Furnace                    = "FURNACE";
			/// <summary>
			///     Печка горит
			/// </summary>
			public static String FurnaceActive              = "FURNACE_ACTIVE";
			public static String Glass                      = "GLASS";
			public static String GlassPane                  = "GLASS_PANE";
			/// <summary>
			///     Светокамень
			/// </summary>
			public static String GlowStone                  = "GLOW_STONE";
			/// <summary>
			///     Самородок
			/// </summary>
			public static String Gold                       = "GOLD";
			/// <summary>
			///     Блок золота
			/// </summary>
			public static String GoldBlock                  = "BLOCK_OF_GOLD";
			public static String Granite                    = "Granite";
			/// <summary>
			///     Тропинка
			/// </summary>
			public static String GrassPath                  = "GRASS_PATH";
			public static String Gravel                     = "GRAVEL";
			public static String HardenedClay               = "HARDENED_CLAY";
			public static String HayBale                    = "HAY_BALE";
			public static String HugeBrownMushroom          = "HugeBrownMushroom";
			public static String HugeRedMushroom            = "HugeRedMushroom";
			public static String Ice                        = "ICE";
			public static String InlaidBrick                = "INLAID_BRICK";
			public static String InlaidMarble               = "INLAID_MARBLE";
			public static String Iron                       = "IRON";
			public static String IronBars                   = "IRON_BARS";
			/// <summary>
			/// Metal storage blocks are keyed BLOCK_OF_ plus the metal, as BLOCK_OF_IRON here and
			/// BLOCK_OF_DIAMOND and BLOCK_OF_GOLD above. The field name puts Block last while the
			/// key puts it first, and the field Iron holds the bare key IRON.
			/// </summary>
			public static String IronBlock                  = "BLOCK_OF_IRON";
			public static String IronDoor                   = "IRON_DOOR";
			/// <summary>
			/// Open and closed doors are separate keys, IRON_DOOR and IRON_DOOR_OPEN, so each state
			/// is looked up on its own row. The same pair exists for WOODEN_DOOR and
			/// WOODEN_DOOR_OPEN.
			/// </summary>
			public static String IronDoorOpen               = "IRON_DOOR_OPEN";
			public static String IronTrapDoor               = "IRON_TRAP_DOOR";
			public static String JukeBox                    = "JUKEBOX";
			public static String JungleDoor                 = "JUNGLE_DOOR";
			public static String JungleFence                = "JUNGLE_FENCE";
			public static String JungleFenceGate            = "JUNGLE_FENCE_GATE";
			public static String JungleLeaves               = "JUNGLE_LEAVES";
			public static String JungleWoodSlab             = "JungleWoodSlab";
			public static String JungleWoodStairs           = "JUNGLE_WOOD_STAIRS";
			public static String Ladder                     = "LADDER";
			public static String LanternPumpkin             = "LANTERN_PUMPKIN";
			/// <summary>
			///     Блок с лазуритом
			/// </summary>
			public static String LapisBlock                 = "LAPISBLOCK";
			/// <summary>
			///     Лазурит
			/// </summary>
			public static String LapisOre                   = "LAPISORE";
			public static String LargeFern                  = "LargeFern";
			/// <summary>
			/// LAVA and STILL_LAVA are distinct keys, as are WATER and STILL_WATER further down, so
			/// flowing and still forms each need their own row.
			/// </summary>
			public static String Lava                       = "LAVA";
			public static String Lever                      = "LEVER";
			public static String LightGrayBricks            = "LightGrayBricks";
			public static String Lilac                      = "Lilac";
			public static String LilyPad                    = "LILY_PAD";
			/// <summary>
			///     Специальный лаки блок *
			/// </summary>
			public static String Lucky                      = "Lucky";
			public static String MalachiteBlock             = "MalachiteBlock";
			/// <summary>
			///     Мрамор
			/// </summary>
			public static String Marble                     = "MARBLE";
			/// <summary>
			///     Арбуз
			/// </summary>
			public static String MelonBlock                 = "MELON";
			public static String MelonStem                  = "MELON_STEM";
			public static String MetalContainer             = "MetalContainer";
			public static String MobSpawner                 = "MOB_SPAWNER";
			public static String MossStone                  = "MOSSSTONE";
			public static String MossStone2                 = "MOSSSTONE2";
			public static String MossyBrick                 = "MOSSY_BRICK";
			public static String MossyCobbleStoneWall       = "MOSSY_COBBLESTONE_WALL";
			public static String MossyStoneBrick            = "STONEBRICKMOSSY";
			public static String MossyStoneBrickMonsterEgg  = "MOSSY_STONE_BRICK_MONSTER_EGG";
			public static String MyceliumBlock              = "MYCELIUM_BLOCK";
			public static String NetherBrick                = "NETHER_BRICK";
			public static String NetherBrickSlab            = "NetherBrickSlab";
			public static String NetherBrickStairs          = "NETHER_BRICK_STAIRS";
			public static String NetherRack                 = "NETHERRACK";
			public static String NoteBlock                  = "NOTEBLOCK";
			/// <summary>
			///     Блок с дубовой листвой
			/// </summary>
			public static String OakLeaves                  = "LEAVES";
			public static String OakWoodSlab                = "OakWoodSlab";
			public static String Obsidian                   = "OBSIDIAN";
			public static String Obsidian2                  = "OBSIDIAN2";
			public static String Onyx                       = "Onyx";
			public static String OrangeTulip                = "OrangeTulip";
			public static String OxeyeDaisy                 = "OxeyeDaisy";
			/// <summary>
			///     Мостовая
			/// </summary>
			public static String PavingStone                = "PAVING_STONE";
			public static String Peony                      = "Peony";
			public static String PillarQuartz               = "PILLAR_QUARTZ";
			public static String PinkTulip                  = "PinkTulip";
			public static String Podzol                     = "PODZOL";
			public static String PolishedAndesite           = "PolishedAndesite";
			public static String PolishedDiorite            = "PolishedDiorite";
			public static String PolishedGranite            = "PolishedGranite";
			public static String Poppy                      = "POPPY";
			/// <summary>
			///     Портал
			/// </summary>
			public static String Portal                     = "PORTAL";
			public static String Potato                     = "POTATO";
			public static String Prismarine                 = "PRISMARINE";
			public static String PrismarineBricks           = "PRISMARINE_BRICKS";
			public static String PrismarineDark             = "PRISMARINE_DARK";
			public static String PrivateChest               = "PRIVATE_CHEST";
			/// <summary>
			///     Тыква длинная
			/// </summary>
			public static String Pumpkin                    = "PUMPKIN";
			public static String PumpkinStem                = "PUMPKIN_STEM";
			public static String Quartz                     = "QUARTZ";
			public static String QuartzSlab                 = "QuartzSlab";
			public static String QuartzStairs               = "QUARTZ_STAIRS";
			public static String RedChiseledSandstone       = "RED_CHISELED_SANDSTONE";
			public static String RedMushroom                = "RED_MUSHROOM";
			public static String RedSand                    = "RED_SAND";
			public static String RedSandStone               = "RED_SANDSTONE";
			public static String RedSandstoneSlab           = "RedSandstoneSlab";
			public static String RedSandstoneStairs         = "RED_SANDSTONE_STAIRS";
			public static String RedSmoothSandStone         = "RED_SMOOTH_SANDSTONE";
			/// <summary>
			///     Блок редстоуна
			/// </summary>
			public static String RedstoneBlock              = "REDSTONE_BLOCK";
			/// <summary>
			///     Редстоун руда
			/// </summary>
			public static String RedStoneOre                = "REDSTONE_ORE";
			public static String RedstoneTorch              = "REDSTONE_TORCH";
			public static String RedstoneWire               = "REDSTONE_WIRE";
			public static String RedTulip                   = "RedTulip";
			public static String ReliefStone                = "ReliefStone";
			public static String Rewarded                   = "Rewarded";
			/// <summary>
			/// The key adds a FLOWER_ prefix that the field lacks, while other flowers such as
			/// Poppy and Allium carry no prefix. Rose is therefore looked up as FLOWER_ROSE.
			/// </summary>
			public static String Rose                       = "FLOWER_ROSE";
			public static String RoseBush                   = "RoseBush";
			public static String Sand                       = "SAND";
			public static String SandStone                  = "SANDSTONE";
			public static String SandstoneSlab              = "SandstoneSlab";
			public static String SandstoneStairs            = "SANDSTONE_STAIRS";
			public static String SaplingBirch               = "SaplingBirch";
			public static String SaplingJungle              = "SaplingJungle";
			public static String SaplingOak                 = "SaplingOak";
			public static String SaplingSpruce              = "SaplingSpruce";
			public static String Shrub                      = "Shrub";
			/// <summary>
			/// Items.Sign holds the same SIGN string. The two differ only through the sheet passed
			/// with them, so each must be paired with its own class's FileName.
			/// </summary>
			public static String Sign                       = "SIGN";
			public static String Slab                       = "SLAB";
			public static String SlimeBlock                 = "SLIME_BLOCK";
			public static String SmoothDoubleRedSandstoneSlab = "SmoothDoubleRedSandstoneSlab";
			public static String SmoothDoubleSandstoneSlab  = "SmoothDoubleSandstoneSlab";
			public static String SmoothDoubleStoneSlab      = "SmoothDoubleStoneSlab";
			public static String SmoothSandStone            = "SMOOTH_SANDSTONE";
			public static String Snow                       = "SNOW";
			public static String SnowBlock                  = "SNOW_BLOCK";
			public static String SoulSand                   = "SOULDSAND";
			public static String Sponge                     = "SPONGE";
			public static String SpruceDoor                 = "SPRUCE_DOOR";
			public static String SpruceFence                = "SPRUCE_FENCE";
			public static String SpruceFenceGate            = "SPRUCE_FENCE_GATE";
			public static String SpruceLeaves               = "SPRUCE_LEAVES";
			public static String SpruceWoodSlab             = "SpruceWoodSlab";
			public static String SpruceWoodStairs           = "SPRUCE_WOOD_STAIRS";
			public static String StainedClayBlack           = "STAINED_CLAY_BLACK";
			public static String StainedClayBlue            = "STAINED_CLAY_BLUE";
			public static String StainedClayBrown           = "STAINED_CLAY_BROWN";
			public static String StainedClayCyan            = "STAINED_CLAY_CYAN";
			public static String StainedClayGreen           = "STAINED_CLAY_GREEN";
			public static String StainedClayGrey            = "STAINED_CLAY_GREY";
			public static String StainedClayLightBlue       = "STAINED_CLAY_LIGHT_BLUE";
			public static String StainedClayLightGrey       = "STAINED_CLAY_LIGHT_GREY";
			public static String StainedClayLime            = "STAINED_CLAY_LIME";
			public static String StainedClayMagenta         = "STAINED_CLAY_MAGENTA";
			public static String StainedClayOrange          = "STAINED_CLAY_ORANGE";
			public static String StainedClayPink            = "STAINED_CLAY_PINK";
			public static String StainedClayPurple          = "STAINED_CLAY_PURPLE";
			public static String StainedClayRed             = "STAINED_CLAY_RED";
			/// <summary>
			/// The white stained clay key has no colour suffix: it is STAINED_CLAY, while every
			/// other stained clay key ends in its colour. Building these keys by appending a colour
			/// would miss the white one.
			/// </summary>
			public static String StainedClayWhite           = "STAINED_CLAY";
			public static String StainedClayYellow          = "STAINED_CLAY_YELLOW";
			public static String StainedGlassBlack          = "STAINED_GLASS_BLACK";
			public static String StainedGlassBlue           = "STAINED_GLASS_BLUE";
			public static String StainedGlassBrown          = "STAINED_GLASS_BROWN";
			public static String StainedGlassCyan           = "STAINED_GLASS_CYAN";
			public static String StainedGlassGray           = "STAINED_GLASS_GRAY";
			public static String StainedGlassGreen          = "STAINED_GLASS_GREEN";
			public static String StainedGlassLightBlue      = "STAINED_GLASS_LIGHT_BLUE";
			public static String StainedGlassLightGray      = "STAINED_GLASS_LIGHT_GRAY";
			public static String StainedGlassLime           = "STAINED_GLASS_LIME";
			public static String StainedGlassMagenta        = "STAINED_GLASS_MAGENTA";
			public static String StainedGlassOrange         = "STAINED_GLASS_ORANGE";
			public static String StainedGlassPink           = "STAINED_GLASS_PINK";
			public static String StainedGlassPurple         = "STAINED_GLASS_PURPLE";
			public static String StainedGlassRed            = "STAINED_GLASS_RED";
			/// <summary>
			/// Unlike stained clay, stained glass gives white its own suffix, STAINED_GLASS_WHITE,
			/// and spells grey as GRAY. The clay and glass families therefore need separate colour
			/// spellings.
			/// </summary>
			public static String StainedGlassWhite          = "STAINED_GLASS_WHITE";
			public static String StainedGlassYellow         = "STAINED_GLASS_YELLOW";
			/// <summary>
			/// The field names put Pane before Glass, but the keys put it after:
			/// StainedPaneGlassBlack maps to STAINED_GLASS_PANE_BLACK. The same reordering applies
			/// to every pane colour below.
			/// </summary>
			public static String StainedPaneGlassBlack      = "STAINED_GLASS_PANE_BLACK";
			public static String StainedPaneGlassBlue       = "STAINED_GLASS_PANE_BLUE";
			public static String StainedPaneGlassBrown      = "STAINED_GLASS_PANE_BROWN";
			public static String StainedPaneGlassCyan       = "STAINED_GLASS_PANE_CYAN";
			public static String StainedPaneGlassGray       = "STAINED_GLASS_PANE_GRAY";
			public static String StainedPaneGlassGreen      = "STAINED_GLASS_PANE_GREEN";
			public static String StainedPaneGlassLightBlue  = "STAINED_GLASS_PANE_LIGHT_BLUE";
			public static String StainedPaneGlassLightGray  = "STAINED_GLASS_PANE_LIGHT_GRAY";
			public static String StainedPaneGlassLime       = "STAINED_GLASS_PANE_LIME";
			public static String StainedPaneGlassMagenta    = "STAINED_GLASS_PANE_MAGENTA";
			public static String StainedPaneGlassOrange     = "STAINED_GLASS_PANE_ORANGE";
			public static String StainedPaneGlassPink       = "STAINED_GLASS_PANE_PINK";
			public static String StainedPaneGlassPurple     = "STAINED_GLASS_PANE_PURPLE";
			public static String StainedPaneGlassRed        = "STAINED_GLASS_PANE_RED";
			public static String StainedPaneGlassWhite      = "STAINED_GLASS_PANE_WHITE";
			public static String StainedPaneGlassYellow     = "STAINED_GLASS_PANE_YELLOW";
			public static String SteelPlate                 = "SteelPlate";
			public static String StillLava                  = "STILL_LAVA";
			public static String StillWater                 = "STILL_WATER";
			/// <summary>
			/// The field adds Block, but the key is just STONE. StoneMonsterEgg builds on that bare
			/// key as STONE_MONSTER_EGG.
			/// </summary>
			public static String StoneBlock                 = "STONE";
			public static String StoneBrick                 = "STONE_BRICK";
			public static String StoneBrickMonsterEgg       = "STONE_BRICK_MONSTER_EGG";
			public static String StoneBrickMossy            = "STONEBRICKMOSSY";
			public static String StoneBrickSlab             = "StoneBrickSlab";
			public static String StoneBrickStairs           = "STONE_BRICK_STAIRS";
			public static String StoneButton                = "STONE_BUTTON";
			public static String StoneMonsterEgg            = "STONE_MONSTER_EGG";
			public static String StonePlate                 = "StonePlate";
			public static String StonePressurePlate         = "STONE_PRESSURE_PLATE";
			public static String StoneSlab                  = "StoneSlab";
			/// <summary>
			/// StoneStairs maps to COBBLE_STONE_STAIRS, not STONE_STAIRS, so the key names
			/// cobblestone even though the field does not.
			/// </summary>
			public static String StoneStairs                = "COBBLE_STONE_STAIRS";
			public static String StoneTile                  = "StoneTile";
			/// <summary>
			///     Плита каменная с доской
			/// </summary>
			public static String StoneWoodenSlab            = "StoneWoodenSlab";
			public static String StoneWork                  = "STONEWORK";
			/// <summary>
			///     Сахарный тростник
			/// </summary>
			public static String SugarCane                  = "SUGAR_CANE";
			public static String Sunflower                  = "Sunflower";
			public static String Tabling                    = "Tabling";
			public static String TallGrass                  = "TallGrass";
			public static String Tile                       = "TILE";
			public static String TileDoubleQuartzSlab       = "TileDoubleQuartzSlab";
			/// <summary>
			///     ТНТ
			/// </summary>
			public static String TNTBlock                   = "TNT";
			public static String Torch                      = "TORCH";
			public static String TrapDoor                   = "TRAP_DOOR";
			public static String TripwireHook               = "TRIPWIRE_HOOK";
			/// <summary>
			/// Blocks.Unknown and Items.Unknown share the key Unknown, while Mobs.Unknown and
			/// Potions.Unknown use UNKNOWN in upper case. Which row is reached depends on both the
			/// exact spelling and the sheet passed with it.
			/// </summary>
			public static String Unknown                    = "Unknown";
			public static String UpperAcaciaWoodSlab        = "UpperAcaciaWoodSlab";
			public static String UpperBirchWoodSlab         = "UpperBirchWoodSlab";
			public static String UpperBricksSlab            = "UpperBricksSlab";
			public static String UpperCobblestoneSlab       = "UpperCobblestoneSlab";
			public static String UpperDarkOakWoodSlab       = "UpperDarkOakWoodSlab";
			public static String UpperJungleWoodSlab        = "UpperJungleWoodSlab";
			public static String UpperNetherBrickSlab       = "UpperNetherBrickSlab";
			public static String UpperOakWoodSlab           = "UpperOakWoodSlab";
			public static String UpperQuartzSlab            = "UpperQuartzSlab";
			public static String UpperRedSandstoneSlab      = "UpperRedSandstoneSlab";
			public static String UpperSandstoneSlab         = "UpperSandstoneSlab";
			public static String UpperSpruceWoodSlab        = "UpperSpruceWoodSlab";
			public static String UpperStoneBrickSlab        = "UpperStoneBrickSlab";
			public static String UpperStoneSlab             = "UpperStoneSlab";
			public static String UpperStoneWoodenSlab       = "UpperStoneWoodenSlab";
			public static String Vines                      = "VINES";
			public static String Wallpaper                  = "WALLPAPER";
			public static String Water                      = "WATER";
			public static String WetSponge = "WetSponge";
			public static String WhiteTulip                 = "WhiteTulip";
			/// <summary>
			/// Logs and planks use different prefixes: WOOD_ACACIA for the log but
			/// WOODEN_ACACIA_PLANKS for the planks. The same WOOD_/WOODEN_ split runs through
			/// birch, dark oak, jungle and spruce. For oak, the planks key is the bare
			/// WOODEN_PLANKS with no wood name.
			/// </summary>
			public static String WoodAcacia                 = "WOOD_ACACIA";
			public static String WoodAcaciaPlanks           = "WOODEN_ACACIA_PLANKS";
			public static String WoodBirch                  = "WOOD_BIRCH";
			public static String WoodBirchPlanks            = "WOODEN_BIRCH_PLANKS";
			/// <summary>
			/// The field says Wood but the key says WOODEN, as with WoodPressurePlate. WoodStairs
			/// keeps WOOD_STAIRS, so the prefix can't be inferred from the field name.
			/// </summary>
			public static String WoodButton                 = "WOODEN_BUTTON";
			public static String WoodDarkOak                = "WOOD_DARK_OAK";
			public static String WoodDarkOakPlanks          = "WOODEN_DARK_OAK_PLANKS";
			public static String WoodenDoor                 = "WOODEN_DOOR";
			public static String WoodenDoorOpen             = "WOODEN_DOOR_OPEN";
			/// <summary>
			///     Доски
			/// </summary>
			public static String WoodenPlanks               = "WOODEN_PLANKS";
			public static String WoodJungle                 = "WOOD_JUNGLE";
			public static String WoodJunglePlanks           = "WOODEN_JUNGLE_PLANKS";
			public static String WoodOak                    = "WOOD_OAK";
			public static String WoodOakPlanks              = "WOODEN_PLANKS";
			public static String WoodPressurePlate          = "WOODEN_PRESSURE_PLATE";
			public static String WoodSpruce                 = "WOOD_SPRUCE";
			public static String WoodSprucePlanks           = "WOODEN_SPRUCE_PLANKS";
			public static String WoodStairs                 = "WOOD_STAIRS";
			/// <summary>
			/// WOOL is the key with no colour, and there is no WoolWhite field. The coloured wool
			/// keys below spell grey as GREY, matching stained clay rather than carpet.
			/// </summary>
			public static String Wool                       = "WOOL";
			public static String WoolBlack                  = "WOOL_BLACK";
			public static String WoolBlue                   = "WOOL_BLUE";
			public static String WoolBrown                  = "WOOL_BROWN";
			public static String WoolCyan                   = "WOOL_CYAN";
			public static String WoolGreen                  = "WOOL_GREEN";
			public static String WoolGrey                   = "WOOL_GREY";
			public static String WoolLightBlue              = "WOOL_LIGHT_BLUE";
			public static String WoolLightGrey              = "WOOL_LIGHT_GREY";
			public static String WoolLime                   = "WOOL_LIME";
			public static String WoolMagenta                = "WOOL_MAGENTA";
			public static String WoolOrange                 = "WOOL_ORANGE";
			public static String WoolPink                   = "WOOL_PINK";
			public static String WoolPurple                 = "WOOL_PURPLE";
			public static String WoolRed                    = "WOOL_RED";
			public static String WoolYellow                 = "WOOL_YELLOW";
			public static String WorkBench                  = "WORKBENCH";
		}

		/// <summary>
		/// Captions from the Brewing sheet. Here the keys are upper case (FUEL, INGREDIENT, RESULT)
		/// while the property names are PascalCase, so the upper-case form is the row to look for.
		/// </summary>
		public static class Brewing
		{
			public static string Fuel
			{
				get { return LanguageWrapper.Get("FUEL", "Brewing"); }
			}
			public static string Ingredient
			{
				get { return LanguageWrapper.Get("INGREDIENT", "Brewing"); }
			}
			public static string Result
			{
				get { return LanguageWrapper.Get("RESULT", "Brewing"); }
			}
		}

		/// <summary>
		/// Captions for chunk renting, read from the ChunkRent sheet with the literal repeated in
		/// each getter. A few getters depart from the pattern: Delete reads another sheet, and
		/// Occupied and SuccessfullChunkRent read keys spelled differently from their property
		/// names.
		/// </summary>
		public static class ChunkRent
		{
			public static string AmountOfDaysTitle
			{
				get { return LanguageWrapper.Get("AmountOfDaysTitle", "ChunkRent"); }
			}
			/// <summary>
			/// The key here is AutohideMyChunks with a lower-case h. Options.AutoHideMyChunks reads
			/// AutoHideMyChunks from the Options sheet, so these are different keys on different
			/// sheets, not one shared row.
			/// </summary>
			public static string AutohideMyChunks
			{
				get { return LanguageWrapper.Get("AutohideMyChunks", "ChunkRent"); }
			}
			public static string Available
			{
				get { return LanguageWrapper.Get("Available", "ChunkRent"); }
			}
			public static string BonusChunk
			{
				get { return LanguageWrapper.Get("BonusChunk", "ChunkRent"); }
			}
			public static string CantChangeTitleExpiredChunk
			{
				get { return LanguageWrapper.Get("CantChangeTitleExpiredChunk", "ChunkRent"); }
			}
			public static string CantRemoveNonExpiredChunk
			{
				get { return LanguageWrapper.Get("CantRemoveNonExpiredChunk", "ChunkRent"); }
			}
			public static string ChangesWillExpire
			{
				get { return LanguageWrapper.Get("ChangesWillExpire", "ChunkRent"); }
			}
			public static string ChatExpired
			{
				get { return LanguageWrapper.Get("ChatExpired", "ChunkRent"); }
			}
			public static string ChatExpiring
			{
				get { return LanguageWrapper.Get("ChatExpiring", "ChunkRent"); }
			}
			public static string ChunkList
			{
				get { return LanguageWrapper.Get("ChunkList", "ChunkRent"); }
			}
			public static string ChunkRentals
			{
				get { return LanguageWrapper.Get("ChunkRentals", "ChunkRent"); }
			}
			public static string ChunksCount
			{
				get { return LanguageWrapper.Get("ChunksCount", "ChunkRent"); }
			}
			public static string ChunksPrice
			{
				get { return LanguageWrapper.Get("ChunksPrice", "ChunkRent"); }
			}
			public static string ChunksWillExpireSoonDialog
			{
				get { return LanguageWrapper.Get("ChunksWillExpireSoonDialog", "ChunkRent"); }
			}
			public static string CleanupExpired
			{
				get { return LanguageWrapper.Get("CleanupExpired", "ChunkRent"); }
			}
			/// <summary>
			/// Delete reads its key from the Common sheet, not ChunkRent. It passes exactly the
			/// same key and sheet as Common.Delete, so both properties show whatever that single
			/// row holds.
			/// </summary>
			public static string Delete
			{
				get { return LanguageWrapper.Get("Delete", "Common"); }
			}
			public static string Expired
			{
				get { return LanguageWrapper.Get("Expired", "ChunkRent"); }
			}
			public static string ExpiredChunksDialog
			{
				get { return LanguageWrapper.Get("ExpiredChunksDialog", "ChunkRent"); }
			}
			public static string Expiring
			{
				get { return LanguageWrapper.Get("Expiring", "ChunkRent"); }
			}
			public static string HideMyChunks
			{
				get { return LanguageWrapper.Get("HideMyChunks", "ChunkRent"); }
			}
			public static string HighlightChunks
			{
				get { return LanguageWrapper.Get("HighlightChunks", "ChunkRent"); }
			}
			public static string Ignore
			{
				get { return LanguageWrapper.Get("Ignore", "ChunkRent"); }
			}
			public static string LongPressTip
			{
				get { return LanguageWrapper.Get("LongPressTip", "ChunkRent"); }
			}
			public static string NotEnoughCoins
			{
				get { return LanguageWrapper.Get("NotEnoughCoins", "ChunkRent"); }
			}
			public static string NotEnoughCoinsIOS
			{
				get { return LanguageWrapper.Get("NotEnoughCoinsIOS", "ChunkRent"); }
			}
			public static string NotHaveRentedChunks
			{
				get { return LanguageWrapper.Get("NotHaveRentedChunks", "ChunkRent"); }
			}
			public static string NotRentableChunk
			{
				get { return LanguageWrapper.Get("NotRentableChunk", "ChunkRent"); }
			}
			/// <summary>
			/// The key read is OccupiedChunk, which is longer than the property name, so that is
			/// the row to change for what Occupied shows.
			/// </summary>
			public static string Occupied
			{
				get { return LanguageWrapper.Get("OccupiedChunk", "ChunkRent"); }
			}
			public static string RemoveAllExpiredChunks
			{
				get { return LanguageWrapper.Get("RemoveAllExpiredChunks", "ChunkRent"); }
			}
			public static string RemoveExpiredChunks
			{
				get { return LanguageWrapper.Get("RemoveExpiredChunks", "ChunkRent"); }
			}
			public static string Rent
			{
				get { return LanguageWrapper.Get("Rent", "ChunkRent"); }
			}
			public static string RentAll
			{
				get { return LanguageWrapper.Get("RentAll", "ChunkRent"); }
			}
			public static string RentChunk
			{
				get { return LanguageWrapper.Get("RentChunk", "ChunkRent"); }
			}
			public static string RentChunkButtonClick
			{
				get { return LanguageWrapper.Get("RentChunkButtonClick", "ChunkRent"); }
			}
			public static string RentedChunksCount
			{
				get { return LanguageWrapper.Get("RentedChunksCount", "ChunkRent"); }
			}
			public static string RentFor
			{
				get { return LanguageWrapper.Get("RentFor", "ChunkRent"); }
			}
			public static string RentTime1Day
			{
				get { return LanguageWrapper.Get("RentTime1Day", "ChunkRent"); }
			}
			public static string RentTimeExpired
			{
				get { return LanguageWrapper.Get("RentTimeExpired", "ChunkRent"); }
			}
			public static string RentTimeLessThanHour
			{
				get { return LanguageWrapper.Get("RentTimeLessThanHour", "ChunkRent"); }
			}
			public static string RentTimeManyDays
			{
				get { return LanguageWrapper.Get("RentTimeManyDays", "ChunkRent"); }
			}
			public static string Seconds
			{
				get { return LanguageWrapper.Get("Seconds", "ChunkRent"); }
			}
			public static string Selected
			{
				get { return LanguageWrapper.Get("Selected", "ChunkRent"); }
			}
			public static string ShareChunksWithFriends
			{
				get { return LanguageWrapper.Get("ShareChunksWithFriends", "ChunkRent"); }
			}
			public static string ShowAlert
			{
				get { return LanguageWrapper.Get("ShowAlert", "ChunkRent"); }
			}
			public static string ShowDirection
			{
				get { return LanguageWrapper.Get("ShowDirection", "ChunkRent"); }
			}
			public static string ShowMyChunks
			{
				get { return LanguageWrapper.Get("ShowMyChunks", "ChunkRent"); }
			}
			public static string SpawnChunk
			{
				get { return LanguageWrapper.Get("SpawnChunk", "ChunkRent"); }
			}
			public static string SpawnZoneBuild
			{
				get { return LanguageWrapper.Get("SpawnZoneBuild", "ChunkRent"); }
			}
			public static string StartBuilding
			{
				get { return LanguageWrapper.Get("StartBuilding", "ChunkRent"); }
			}
			/// <summary>
			/// The key read is SuccessfulChunkRent, spelled with one l, while the property name has
			/// two. The row to look for in the sheet is SuccessfulChunkRent.
			/// </summary>
			public static string SuccessfullChunkRent
			{
				get { return LanguageWrapper.Get("SuccessfulChunkRent", "ChunkRent"); }
			}
			public static string TeleportToChunk
			{
				get { return LanguageWrapper.Get("TeleportToChunk", "ChunkRent"); }
			}
			public static string TeleportToRentedChunkInfo
			{
				get { return LanguageWrapper.Get("TeleportToRentedChunkInfo", "ChunkRent"); }
			}
			public static string Unlimited
			{
				get { return LanguageWrapper.Get("Unlimited", "ChunkRent"); }
			}
			/// <summary>
			/// Common.YouHave reads the same key from the Common sheet, so the two properties are
			/// backed by separate rows.
			/// </summary>
			public static string YouHave
			{
				get { return LanguageWrapper.Get("YouHave", "ChunkRent"); }
			}
			public static string YourChunk
			{
				get { return LanguageWrapper.Get("YourChunk", "ChunkRent"); }
			}
		}

		/// <summary>
		/// Shared captions on the Common sheet, named through a private SheetTitle constant as in
		/// Achievements. ChunkRent.Delete also reads this sheet's Delete row, so changing that row
		/// affects both properties.
		/// </summary>
		public static class Common
		{
			private const string SheetTitle = "Common";

			public static string BackToGame
			{
				get { return LanguageWrapper.Get("BackToGame", SheetTitle); }
			}
			public static string ClearChat
			{
				get { return LanguageWrapper.Get("ClearChat", SheetTitle); }
			}
			/// <summary>
			/// Coins is a key on three sheets, read by Common.Coins, Messages.Coins and
			/// Store.Coins. Each property reaches only its own sheet's row.
			/// </summary>
			public static string Coins
			{
				get { return LanguageWrapper.Get("Coins", SheetTitle); }
			}
			public static string Connecting
			{
				get { return LanguageWrapper.Get("Connecting", SheetTitle); }
			}
			public static string CreativeMode
			{
				get { return LanguageWrapper.Get("CreativeMode", SheetTitle); }
			}
			public static string Days
			{
				get { return LanguageWrapper.Get("Days", SheetTitle); }
			}
			public static string Delete
			{
				get { return LanguageWrapper.Get("Delete", SheetTitle); }
			}
			public static string Die
			{
				get { return LanguageWrapper.Get("Die", SheetTitle); }
			}
			public static string Done
			{
				get { return LanguageWrapper.Get("Done", SheetTitle); }
			}
			public static string EmptyHere
			{
				get { return LanguageWrapper.Get("EmptyHere", SheetTitle); }
			}
			public static string FilterChat
			{
				get { return LanguageWrapper.Get("FilterChat", SheetTitle); }
			}
			public static string FilterChatWindow
			{
				get { return LanguageWrapper.Get("FilterChatWindow", SheetTitle); }
			}
			public static string Free
			{
				get { return LanguageWrapper.Get("Free", SheetTitle); }
			}
			public static string HideChat
			{
				get { return LanguageWrapper.Get("HideChat", SheetTitle); }
			}
			public static string Later
			{
				get { return LanguageWrapper.Get("Later", SheetTitle); }
			}
			public static string Loading
			{
				get { return LanguageWrapper.Get("Loading", SheetTitle); }
			}
			public static string Map
			{
				get { return LanguageWrapper.Get("Map", SheetTitle); }
			}
			public static string Name
			{
				get { return LanguageWrapper.Get("Name", SheetTitle); }
			}
			public static string NeedHelp
			{
				get { return LanguageWrapper.Get("NeedHelp", SheetTitle); }
			}
			public static string No
			{
				get { return LanguageWrapper.Get("No", SheetTitle); }
			}
			public static string Offline
			{
				get { return LanguageWrapper.Get("Offline", SheetTitle); }
			}
			public static string Options
			{
				get { return LanguageWrapper.Get("Options", SheetTitle); }
			}
			public static string Play
			{
				get { return LanguageWrapper.Get("Play", SheetTitle); }
			}
			public static string Players
			{
				get { return LanguageWrapper.Get("Players", SheetTitle); }
			}
			public static string PlayersList
			{
				get { return LanguageWrapper.Get("PlayersList", SheetTitle); }
			}
			public static string Price
			{
				get { return LanguageWrapper.Get("Price", SheetTitle); }
			}
			public static string QuitToTitle
			{
				get { return LanguageWrapper.Get("QuitToTitle", SheetTitle); }
			}
			public static string Realms
			{
				get { return LanguageWrapper.Get("Realms", SheetTitle); }
			}
			public static string Reconnect
			{
				get { return LanguageWrapper.Get("Reconnect", SheetTitle); }
			}
			public static string Refresh
			{
				get { return LanguageWrapper.Get("Refresh", SheetTitle); }
			}
			/// <summary>
			/// Messages.Respawn reads a Respawn row from the Messages sheet. Pick the class whose
			/// sheet holds the intended wording.
			/// </summary>
			public static string Respawn
			{
				get { return LanguageWrapper.Get("Respawn", SheetTitle); }
			}
			public static string Restoration
			{
				get { return LanguageWrapper.Get("Restoration", SheetTitle); }
			}
			public static string ReviewGame
			{
				get { return LanguageWrapper.Get("ReviewGame", SheetTitle); }
			}
			public static string ReviewNow
			{
				get { return LanguageWrapper.Get("ReviewNow", SheetTitle); }
			}
			public static string Saving
			{
				get { return LanguageWrapper.Get("Saving", SheetTitle); }
			}
			public static string ShortHour
			{
				get { return LanguageWrapper.Get("ShortHour", SheetTitle); }
			}
			public static string ShortMinute
			{
				get { return LanguageWrapper.Get("ShortMinute", SheetTitle); }
			}
			public static string ShortSecond
			{
				get { return LanguageWrapper.Get("ShortSecond", SheetTitle); }
			}
			public static string ShowChat
			{
				get { return LanguageWrapper.Get("ShowChat", SheetTitle); }
			}
			public static string SingleplayerCreativeMode
			{
				get { return LanguageWrapper.Get("SingleplayerCreativeMode", SheetTitle); }
			}
			public static string SingleplayerSurvivalMode
			{
				get { return LanguageWrapper.Get("SingleplayerSurvivalMode", SheetTitle); }
			}
			public static string Skin
			{
				get { return LanguageWrapper.Get("Skin", SheetTitle); }
			}
			public static string Sorry
			{
				get { return LanguageWrapper.Get("Sorry", SheetTitle); }
			}
			public static string Start
			{
				get { return LanguageWrapper.Get("Start", SheetTitle); }
			}
			public static string StartSurvival
			{
				get { return LanguageWrapper.Get("StartSurvival", SheetTitle); }
			}
			public static string SurvivalMode
			{
				get { return LanguageWrapper.Get("SurvivalMode", SheetTitle); }
			}
			public static string Teleport
			{
				get { return LanguageWrapper.Get("Teleport", SheetTitle); }
			}
			public static string Teleportation
			{
				get { return LanguageWrapper.Get("Teleportation", SheetTitle); }
			}
			public static string TeleportToFreeChunk
			{
				get { return LanguageWrapper.Get("TeleportToFreeChunk", SheetTitle); }
			}
			public static string Tips
			{
				get { return LanguageWrapper.Get("Tips", SheetTitle); }
			}
			public static string ToMarket
			{
				get { return LanguageWrapper.Get("ToMarket", SheetTitle); }
			}
			public static string Yes
			{
				get { return LanguageWrapper.Get("Yes", SheetTitle); }
			}
			public static string You
			{
				get { return LanguageWrapper.Get("You", SheetTitle); }
			}
			public static string YouHave
			{
				get { return LanguageWrapper.Get("YouHave", SheetTitle); }
			}
		}

		/// <summary>
		/// Error texts from the Errors sheet. The sheet literal is repeated in each getter, as in
		/// ActionErrors, but the sheet is a different one. A new key must be added to the sheet
		/// this getter names, not to ActionErrors.
		/// </summary>
		public class Errors
		{
			public static string AlreadyPurchased
			{
				get { return LanguageWrapper.Get("AlreadyPurchased", "Errors"); }
			}
			public static string BadWord
			{
				get { return LanguageWrapper.Get("BadWord", "Errors"); }
			}
			/// <summary>
			/// Messages.EnglishOnly reads the same key from the Messages sheet, so two independent
			/// rows sit behind this one name.
			/// </summary>
			public static string EnglishOnly
			{
				get { return LanguageWrapper.Get("EnglishOnly", "Errors"); }
			}
			public static string EnterRoomFailed
			{
				get { return LanguageWrapper.Get("EnterRoomFailed", "Errors"); }
			}
			public static string Error
			{
				get { return LanguageWrapper.Get("Error", "Errors"); }
			}
			public static string ErrorConnection
			{
				get { return LanguageWrapper.Get("ErrorConnection", "Errors"); }
			}
			public static string ErrorConnection2
			{
				get { return LanguageWrapper.Get("ErrorConnection2", "Errors"); }
			}
			public static string ErrorConnectionLost
			{
				get { return LanguageWrapper.Get("ErrorConnectionLost", "Errors"); }
			}
			public static string ErrorLoginBadWord
			{
				get { return LanguageWrapper.Get("ErrorLoginBadWord", "Errors"); }
			}
			public static string ErrorLoginDeviceBannedFormat
			{
				get { return LanguageWrapper.Get("ErrorLoginDeviceBannedFormat", "Errors"); }
			}
			public static string ErrorLoginDeviceIdBlacklisted
			{
				get { return LanguageWrapper.Get("ErrorLoginDeviceIdBlacklisted", "Errors"); }
			}
			public static string ErrorLoginIllegalSymbol
			{
				get { return LanguageWrapper.Get("ErrorLoginIllegalSymbol", "Errors"); }
			}
			public static string ErrorLoginIpBannedFormat
			{
				get { return LanguageWrapper.Get("ErrorLoginIpBannedFormat", "Errors"); }
			}
			public static string ErrorLoginIpBlacklisted
			{
				get { return LanguageWrapper.Get("ErrorLoginIpBlacklisted", "Errors"); }
			}
			public static string ErrorLoginNameForbidden
			{
				get { return LanguageWrapper.Get("ErrorLoginNameForbidden", "Errors"); }
			}
			public static string ErrorLoginNicknameAlreadyInUse
			{
				get { return LanguageWrapper.Get("ErrorLoginNicknameAlreadyInUse", "Errors"); }
			}
			public static string ErrorLoginNullPlayerName
			{
				get { return LanguageWrapper.Get("ErrorLoginNullPlayerName", "Errors"); }
			}
			public static string ErrorLoginTooLong
			{
				get { return LanguageWrapper.Get("ErrorLoginTooLong", "Errors"); }
			}
			public static string ErrorLoginUnknownError
			{
				get { return LanguageWrapper.Get("ErrorLoginUnknownError", "Errors"); }
			}
			public static string InvalidChatMessage
			{
				get { return LanguageWrapper.Get("InvalidChatMessage", "Errors"); }
			}
			public static string LicenseVerificationFailed
			{
				get { return LanguageWrapper.Get("LicenseVerificationFailed", "Errors"); }
			}
			public static string PleaseEnterWorldName
			{
				get { return LanguageWrapper.Get("PleaseEnterWorldName", "Errors"); }
			}
			public static string PurchaseLimitReachedError
			{
				get { return LanguageWrapper.Get("PurchaseLimitReachedError", "Errors"); }
			}
			public static string ServerPurchaseError
			{
				get { return LanguageWrapper.Get("ServerPurchaseError", "Errors"); }
			}
			public static string SpecialCharacter
			{
				get { return LanguageWrapper.Get("SpecialCharacter", "Errors"); }
			}
			public static string StoreError
			{
				get { return LanguageWrapper.Get("StoreError", "Errors"); }
			}
			public static string StorePurchaseError
			{
				get { return LanguageWrapper.Get("StorePurchaseError", "Errors"); }
			}
			public static string TeleportInvalidCoordinates
			{
				get { return LanguageWrapper.Get("TeleportInvalidCoordinates", "Errors"); }
			}
		}

		/// <summary>
		/// Friend list, chat and teleport captions from the Friendship sheet. Every key matches its
		/// property name, and the sheet literal is repeated in each getter.
		/// </summary>
		public static class Friendship
		{
			public static string AddToFriends
			{
				get { return LanguageWrapper.Get("AddToFriends", "Friendship"); }
			}
			public static string AllowEditPermission
			{
				get { return LanguageWrapper.Get("AllowEditPermission", "Friendship"); }
			}
			public static string AllowTeleport
			{
				get { return LanguageWrapper.Get("AllowTeleport", "Friendship"); }
			}
			public static string AllowTeleportPermission
			{
				get { return LanguageWrapper.Get("AllowTeleportPermission", "Friendship"); }
			}
			public static string Approve
			{
				get { return LanguageWrapper.Get("Approve", "Friendship"); }
			}
			public static string Approved
			{
				get { return LanguageWrapper.Get("Approved", "Friendship"); }
			}
			public static string ApproveInfo
			{
				get { return LanguageWrapper.Get("ApproveInfo", "Friendship"); }
			}
			public static string CancelFriendship
			{
				get { return LanguageWrapper.Get("CancelFriendship", "Friendship"); }
			}
			public static string CancelFriendshipConfirmation
			{
				get { return LanguageWrapper.Get("CancelFriendshipConfirmation", "Friendship"); }
			}
			public static string CantChatWithStranger
			{
				get { return LanguageWrapper.Get("CantChatWithStranger", "Friendship"); }
			}
			public static string ChatDisabled
			{
				get { return LanguageWrapper.Get("ChatDisabled", "Friendship"); }
			}
			public static string ChatIsEmpty
			{
				get { return LanguageWrapper.Get("ChatIsEmpty", "Friendship"); }
			}
			public static string DefaultInviteToPlay
			{
				get { return LanguageWrapper.Get("DefaultInviteToPlay", "Friendship"); }
			}
			public static string DeletePrivateChatHistory
			{
				get { return LanguageWrapper.Get("DeletePrivateChatHistory", "Friendship"); }
			}
			public static string DenyInfo
			{
				get { return LanguageWrapper.Get("DenyInfo", "Friendship"); }
			}
			public static string DisallowFriendlyAttack
			{
				get { return LanguageWrapper.Get("DisallowFriendlyAttack", "Friendship"); }
			}
			public static string EditPermissionRequestSent
			{
				get { return LanguageWrapper.Get("EditPermissionRequestSent", "Friendship"); }
			}
			public static string EmptyMessage
			{
				get { return LanguageWrapper.Get("EmptyMessage", "Friendship"); }
			}
			public static string EnterInvitationText
			{
				get { return LanguageWrapper.Get("EnterInvitationText", "Friendship"); }
			}
			/// <summary>
			/// Messages.EnterMessage reads the same key on the Messages sheet, so the two are
			/// separate rows.
			/// </summary>
			public static string EnterMessage
			{
				get { return LanguageWrapper.Get("EnterMessage", "Friendship"); }
			}
			public static string EnterNickname
			{
				get { return LanguageWrapper.Get("EnterNickname", "Friendship"); }
			}
			public static string FriendHaveToBeOnline
			{
				get { return LanguageWrapper.Get("FriendHaveToBeOnline", "Friendship"); }
			}
			public static string FriendIsOnline
			{
				get { return LanguageWrapper.Get("FriendIsOnline", "Friendship"); }
			}
			public static string Friends
			{
				get { return LanguageWrapper.Get("Friends", "Friendship"); }
			}
			/// <summary>
			/// OwnedRooms.FriendsFilter reads this key too, but from the OwnedRooms sheet.
			/// </summary>
			public static string FriendsFilter
			{
				get { return LanguageWrapper.Get("FriendsFilter", "Friendship"); }
			}
			public static string FriendshipCancelled
			{
				get { return LanguageWrapper.Get("FriendshipCancelled", "Friendship"); }
			}
			public static string FriendshipRequested
			{
				get { return LanguageWrapper.Get("FriendshipRequested", "Friendship"); }
			}
			public static string FriendshipRequestRecievedPermissions
			{
				get { return LanguageWrapper.Get("FriendshipRequestRecievedPermissions", "Friendship"); }
			}
			public static string FriendshipRequestSendPermissions
			{
				get { return LanguageWrapper.Get("FriendshipRequestSendPermissions", "Friendship"); }
			}
			public static string GlobalSearch
			{
				get { return LanguageWrapper.Get("GlobalSearch", "Friendship"); }
			}
			public static string InviteToPlay
			{
				get { return LanguageWrapper.Get("InviteToPlay", "Friendship"); }
			}
			public static string Mute
			{
				get { return LanguageWrapper.Get("Mute", "Friendship"); }
			}
			public static string None
			{
				get { return LanguageWrapper.Get("None", "Friendship"); }
			}
			public static string OnlineFilter
			{
				get { return LanguageWrapper.Get("OnlineFilter", "Friendship"); }
			}
			public static string Pending
			{
				get { return LanguageWrapper.Get("Pending", "Friendship"); }
			}
			public static string PendingFilter
			{
				get { return LanguageWrapper.Get("PendingFilter", "Friendship"); }
			}
			public static string PendingUsersNotification
			{
				get { return LanguageWrapper.Get("PendingUsersNotification", "Friendship"); }
			}
			public static string PermissionsChangeRequested
			{
				get { return LanguageWrapper.Get("PermissionsChangeRequested", "Friendship"); }
			}
			public static string PrivateChat
			{
				get { return LanguageWrapper.Get("PrivateChat", "Friendship"); }
			}
			public static string Reject
			{
				get { return LanguageWrapper.Get("Reject", "Friendship"); }
			}
			public static string RentedChunkChangeFriendPermissionsMessage
			{
				get { return LanguageWrapper.Get("RentedChunkChangeFriendPermissionsMessage", "Friendship"); }
			}
			public static string RentedChunkFriendshipPendingMessage
			{
				get { return LanguageWrapper.Get("RentedChunkFriendshipPendingMessage", "Friendship"); }
			}
			public static string RentedChunkFriendshipRequestMessage
			{
				get { return LanguageWrapper.Get("RentedChunkFriendshipRequestMessage", "Friendship"); }
			}
			public static string RequestAlreadySent
			{
				get { return LanguageWrapper.Get("RequestAlreadySent", "Friendship"); }
			}
			public static string RequestInfo
			{
				get { return LanguageWrapper.Get("RequestInfo", "Friendship"); }
			}
			public static string RequestSent
			{
				get { return LanguageWrapper.Get("RequestSent", "Friendship"); }
			}
			public static string SelectFriend
			{
				get { return LanguageWrapper.Get("SelectFriend", "Friendship"); }
			}
			public static string SelectFriendForConversation
			{
				get { return LanguageWrapper.Get("SelectFriendForConversation", "Friendship"); }
			}
			public static string SelectFriendParentalControl
			{
				get { return LanguageWrapper.Get("SelectFriendParentalControl", "Friendship"); }
			}
			public static string SomethingWentWrong
			{
				get { return LanguageWrapper.Get("SomethingWentWrong", "Friendship"); }
			}
			public static string TeleportInBattle
			{
				get { return LanguageWrapper.Get("TeleportInBattle", "Friendship"); }
			}
			public static string TeleportOnlyOnlineUsers
			{
				get { return LanguageWrapper.Get("TeleportOnlyOnlineUsers", "Friendship"); }
			}
			public static string TeleportPermissionRequestSent
			{
				get { return LanguageWrapper.Get("TeleportPermissionRequestSent", "Friendship"); }
			}
			public static string TeleportPermissionRequired
			{
				get { return LanguageWrapper.Get("TeleportPermissionRequired", "Friendship"); }
			}
			public static string TeleportToFriend
			{
				get { return LanguageWrapper.Get("TeleportToFriend", "Friendship"); }
			}
			public static string TeleportToFriendAnotherServer
			{
				get { return LanguageWrapper.Get("TeleportToFriendAnotherServer", "Friendship"); }
			}
			public static string UnableToTeleport
			{
				get { return LanguageWrapper.Get("UnableToTeleport", "Friendship"); }
			}
			public static string Unmute
			{
				get { return LanguageWrapper.Get("Unmute", "Friendship"); }
			}
			public static string UnreadMessages
			{
				get { return LanguageWrapper.Get("UnreadMessages", "Friendship"); }
			}
			public static string UserAcceptedFriendship
			{
				get { return LanguageWrapper.Get("UserAcceptedFriendship", "Friendship"); }
			}
			public static string UserDeniedFriendship
			{
				get { return LanguageWrapper.Get("UserDeniedFriendship", "Friendship"); }
			}
			public static string UserDoesNotAllowTeleports
			{
				get { return LanguageWrapper.Get("UserDoesNotAllowTeleports", "Friendship"); }
			}
			public static string UserInfo
			{
				get { return LanguageWrapper.Get("UserInfo", "Friendship"); }
			}
			public static string UserInfoWindowName
			{
				get { return LanguageWrapper.Get("UserInfoWindowName", "Friendship"); }
			}
			public static string UserInvited
			{
				get { return LanguageWrapper.Get("UserInvited", "Friendship"); }
			}
			public static string UserIsntOnMap
			{
				get { return LanguageWrapper.Get("UserIsntOnMap", "Friendship"); }
			}
			public static string UserName
			{
				get { return LanguageWrapper.Get("UserName", "Friendship"); }
			}
			public static string UserOnAnotherServer
			{
				get { return LanguageWrapper.Get("UserOnAnotherServer", "Friendship"); }
			}
			public static string UsersNotFound
			{
				get { return LanguageWrapper.Get("UsersNotFound", "Friendship"); }
			}
			public static string WindowName
			{
				get { return LanguageWrapper.Get("WindowName", "Friendship"); }
			}
			public static string YouNeedToBeOnMap
			{
				get { return LanguageWrapper.Get("YouNeedToBeOnMap", "Friendship"); }
			}
		}

		/// <summary>
		/// Captions from the Game sheet, including the four compass directions East, North, South
		/// and West. Each is a separate key, read on every access like the rest.
		/// </summary>
		public static class Game
		{
			public static string Chat
			{
				get { return LanguageWrapper.Get("Chat", "Game"); }
			}
			public static string CreativeSpawnOccupiedZoneLeave
			{
				get { return LanguageWrapper.Get("CreativeSpawnOccupiedZoneLeave", "Game"); }
			}
			public static string East
			{
				get { return LanguageWrapper.Get("East", "Game"); }
			}
			public static string GameMenu
			{
				get { return LanguageWrapper.Get("GameMenu", "Game"); }
			}
			public static string Inventory
			{
				get { return LanguageWrapper.Get("Inventory", "Game"); }
			}
			public static string Menu
			{
				get { return LanguageWrapper.Get("Menu", "Game"); }
			}
			public static string North
			{
				get { return LanguageWrapper.Get("North", "Game"); }
			}
			public static string South
			{
				get { return LanguageWrapper.Get("South", "Game"); }
			}
			public static string SurvivalSpawnOccupiedZoneLeave
			{
				get { return LanguageWrapper.Get("SurvivalSpawnOccupiedZoneLeave", "Game"); }
			}
			public static string TTLDaysHours
			{
				get { return LanguageWrapper.Get("TTLDaysHours", "Game"); }
			}
			public static string TTLHoursMinutes
			{
				get { return LanguageWrapper.Get("TTLHoursMinutes", "Game"); }
			}
			public static string West
			{
				get { return LanguageWrapper.Get("West", "Game"); }
			}
		}

		/// <summary>
		/// Item keys for the sheet named by FileName, held the same way as Blocks: the values are
		/// keys, and text comes from passing one with FileName to Get or TryGet. Several item keys
		/// repeat a block key, such as BED, CAKE and SIGN. Because the sheet differs, the two
		/// lookups reach different rows.
		/// </summary>
		public class Items
		{
			/// <summary>
			/// The sheet the item names are read from.
			/// </summary>
			public const string FileName = Constants.SheetNames.Items;
			/// <summary>
			///     Яблоко
			/// </summary>
			public static String Apple                   = "APPLE";
			/// <summary>
			///     Стрела
			/// </summary>
			public static String Arrow                   = "ARROW";
			/// <summary>
			/// Each arrow key is ARROW_ followed by the key of the same name in Potions; for
			/// example, ArrowHealing is ARROW_HEALING and Potions.Healing is HEALING. The strings
			/// are written out separately, so changing a potion key does not change its arrow key.
			/// Potions.Water is the only potion with no arrow field here.
			/// </summary>
			public static String ArrowAwkward            = "ARROW_AWKWARD";
			public static String ArrowFireResistance     = "ARROW_FIRERESISTANCE";
			public static String ArrowHarming            = "ARROW_HARMING";
			public static String ArrowHealing            = "ARROW_HEALING";
			public static String ArrowInvisibility       = "ARROW_INVISIBILITY";
			public static String ArrowLeaping            = "ARROW_LEAPING";
			public static String ArrowLuck               = "ARROW_LUCK";
			public static String ArrowMundane            = "ARROW_MUNDANE";
			public static String ArrowMundaneExtended    = "ARROW_MUNDANEEXTENDED";
			public static String ArrowNightVision        = "ARROW_NIGHTVISION";
			public static String ArrowPoison             = "ARROW_POISON";
			public static String ArrowRegeneration       = "ARROW_REGENERATION";
			public static String ArrowSlowness           = "ARROW_SLOWNESS";
			public static String ArrowStrength           = "ARROW_STRENGHT";
			public static String ArrowSwiftness          = "ARROW_SWIFTNESS";
			public static String ArrowThick              = "ARROW_THICK";
			public static String ArrowUnknown            = "ARROW_UNKNOWN";
			public static String ArrowWaterBreathing     = "ARROW_WATERBREATHING";
			public static String ArrowWeakness           = "ARROW_WEAKNESS";
			/// <summary>
			///     Кровать
			/// </summary>
			public static String Bed                     = "BED";
			/// <summary>
			/// Seeds show both key styles. BeetrootSeeds is PascalCase, while MelonSeeds and
			/// PumpkinSeeds below are MELON_SEEDS and PUMPKIN_SEEDS, and plain Seeds is SEEDS.
			/// </summary>
			public static String BeetrootSeeds           = "BeetrootSeeds";
			public static String BeetrootSoup            = "BeetrootSoup";
			public static String Beetroot                = "Beetroot";
			/// <summary>
			/// BIRCH_DOOR is also the value of Blocks.BirchDoor. The two stay distinct only through
			/// the sheet name passed with them, so pair each field with its own class's FileName.
			/// </summary>
			public static String BirchDoor               = "BIRCH_DOOR";
			public static String BlazePowder             = "BLAZEPOWDER";
			public static String BlazeRod                = "BlazeRod";
			/// <summary>
			///     Кость
			/// </summary>
			public static String Bone                    = "BONE";
			public static String BoneMeal                = "BoneMeal";
			/// <summary>
			///     Лук
			/// </summary>
			public static String Bow                     = "BOW";
			public static String Bowl                    = "BOWL";
			/// <summary>
			///     Хлеб
			/// </summary>
			public static String Bread                   = "BREAD";
			public static String BrewingStand            = "BREWING_STAND";
			/// <summary>
			///     Кирпич обожженный
			/// </summary>
			public static String Brick                   = "BRICK";
			/// <summary>
			///     Ведро
			/// </summary>
			public static String BucketEmpty             = "BUCKET_EMPTY";
			/// <summary>
			/// Bucket keys share the BUCKET_ prefix, and the empty bucket is keyed BUCKET_EMPTY
			/// rather than a bare BUCKET.
			/// </summary>
			public static String BucketLava              = "BUCKET_LAVA";
			public static String BucketMilk              = "BUCKET_MILK";
			public static String BucketWater             = "BUCKET_WATER";
			/// <summary>
			/// CactusGreen, CyanDye, GrayDye, PinkDye and the other dye-named fields in this class
			/// use PascalCase keys identical to the field names. For this group only, the field
			/// name is also the row name.
			/// </summary>
			public static String CactusGreen             = "CactusGreen";
			public static String Cake                    = "CAKE";
			public static String Carrot                  = "CARROT";
			public static String Cauldron                = "CAULDRON";
			/// <summary>
			/// Armour keys follow a MATERIAL_PIECE shape, with the piece one of BOOTS, CHEST,
			/// HELMET or LEGS, for chain, diamond, gold, iron and leather alike.
			/// </summary>
			public static String ChainBoots              = "CHAIN_BOOTS";
			public static String ChainChest              = "CHAIN_CHEST";
			public static String ChainHelmet             = "CHAIN_HELMET";
			public static String ChainLegs               = "CHAIN_LEGS";
			public static String Charcoal                = "Charcoal";
			/// <summary>
			///     Глина
			/// </summary>
			public static String Clay                    = "CLAY";
			public static String Clownfish               = "CLOWNFISH";
			/// <summary>
			/// COAL matches Blocks.Coal, while Charcoal just above is PascalCase. Both keys belong
			/// to the item sheet when used with this class's FileName.
			/// </summary>
			public static String Coal                    = "COAL";
			public static String CocoaBeans              = "CocoaBeans";
			public static String CookedChiken            = "COOKED_CHICKEN";
			public static String CookedFish              = "COOKED_FISH";
			public static String CookedMutton            = "CookedMutton";
			public static String CookedPorkchop          = "COOKED_PORKCHOP";
			public static String CookedPotato            = "COOKED_POTATO";
			public static String CookedRabbit            = "COOKED_RABBIT";
			public static String CookedSalmon            = "COOKED_SALMON";
			public static String Cookie                  = "COOKIE";
			public static String CreeperHead             = "CREEPER_HEAD";
			public static String Crossbow                = "CROSSBOW";
			public static String CyanDye                 = "CyanDye";
			public static String DandelionYellow         = "DandelionYellow";
			/// <summary>
			/// Tool keys follow a MATERIAL_TOOL shape with PICKAXE as one word, so DiamondPickAxe
			/// maps to DIAMOND_PICKAXE. Gold, iron, stone and wood tools do the same, and wood
			/// tools use WOOD_, not WOODEN_.
			/// </summary>
			public static String DiamondAxe              = "DIAMOND_AXE";
			public static String DiamondBoots            = "DIAMOND_BOOTS";
			public static String DiamondChest            = "DIAMOND_CHEST";
			public static String DiamondHelmet           = "DIAMOND_HELMET";
			public static String DiamondHoe              = "DIAMOND_HOE";
			/// <summary>
			///     Алмаз
			/// </summary>
			public static String DiamondIngot            = "DIAMOND_INGOT";
			public static String DiamondLegs             = "DIAMOND_LEGS";
			public static String DiamondPickAxe          = "DIAMOND_PICKAXE";
			public static String DiamondShovel           = "DIAMOND_SHOVEL";
			public static String DiamondSword            = "DIAMOND_SWORD";
			/// <summary>
			///     Яйцо
			/// </summary>
			public static String Egg                     = "EGG";
			public static String SpawnEgg                = "SPAWN_EGG";
			public static String Elytra                  = "ELYTRA";
			public static String EnchantedGoldenApple    = "EnchantedGoldenApple";
			public static String Feather                 = "FEATHER";
			public static String FermentedSpiderEye      = "FERMENTED_SPIDER_EYE";
			public static String Fireball                = "FIREBALL";
			public static String FishingRod              = "FISHING_ROD";
			public static String Flint                   = "Flint";
			public static String FlintAndSteel           = "FlintAndSteel";
			public static String FlowerPot               = "FLOWER_POT";
			public static String GhastTear               = "GHAST_TEAR";
			/// <summary>
			///     Бутылка
			/// </summary>
			public static String GlassBottle             = "GLASSBOTTLE";
			public static String GlisteringMelon         = "GLISTERING_MELON";
			public static String GlowstoneDust           = "GLOWSTONE_DUST";
			public static String GoldAxe                 = "GOLD_AXE";
			public static String GoldBoots               = "GOLD_BOOTS";
			public static String GoldChest               = "GOLD_CHEST";
			/// <summary>
			///     Яблоко золотое
			/// </summary>
			public static String GoldenApple             = "GOLDEN_APPLE";
			public static String GoldenCarrot            = "GOLDEN_CARROT";
			public static String GoldHelmet              = "GOLD_HELMET";
			public static String GoldHoe                 = "GOLD_HOE";
			/// <summary>
			///     Золотой слиток
			/// </summary>
			public static String GoldIngot               = "GOLD_INGOT";
			public static String GoldLegs                = "GOLD_LEGS";
			public static String GoldNugget              = "GOLD_NUGGET";
			public static String GoldPickAxe             = "GOLD_PICKAXE";
			public static String GoldShovel              = "GOLD_SHOVEL";
			public static String GoldSword               = "GOLD_SWORD";
			public static String GrayDye                 = "GrayDye";
			public static String Gunpowder               = "Gunpowder";
			/// <summary>
			///     Домашняя точка
			/// </summary>
			public static String HomePoint               = "HOME_POINT";
			public static String InkSac                  = "InkSac";
			/// <summary>
			///     Железный топор
			/// </summary>
			public static String IronAxe                 = "IRON_AXE";
			public static String IronBoots               = "IRON_BOOTS";
			/// <summary>
			///     Сундук железный
			/// </summary>
			public static String IronChest               = "IRON_CHEST";
			public static String IronDoor                = "IRON_DOOR";
			public static String IronHelmet              = "IRON_HELMET";
			/// <summary>
			///     Мотыга
			/// </summary>
			public static String IronHoe                 = "IRON_HOE";
			/// <summary>
			///     Железный слиток
			/// </summary>
			public static String IronIngot               = "IRON_INGOT";
			public static String IronLegs                = "IRON_LEGS";
			public static String IronPickAxe             = "IRON_PICKAXE";
			public static String IronShovel              = "IRON_SHOVEL";
			public static String IronSword               = "IRON_SWORD";
			public static String JungleDoor              = "JUNGLE_DOOR";
			public static String LapisLazuli             = "LapisLazuli";
			/// <summary>
			///     Кожа
			/// </summary>
			public static String Leather                 = "LEATHER";
			public static String LeatherBoots            = "LEATHER_BOOTS";
			public static String LeatherChest            = "LEATHER_CHEST";
			public static String LeatherHelmet           = "LEATHER_HELMET";
			public static String LeatherLegs             = "LEATHER_LEGS";
			public static String LightBlueDye            = "LightBlueDye";
			public static String LightGrayDye            = "LightGrayDye";
			public static String LilyPad                 = "LILY_PAD";
			public static String LimeDye                 = "LimeDye";
			public static String MagentaDye              = "MagentaDye";
			public static String MagmaCream              = "MAGMA_CREAM";
			/// <summary>
			///     Арбуз дольками
			/// </summary>
			public static String Melon                   = "MELON";
			/// <summary>
			///     Семена арбуза
			/// </summary>
			public static String MelonSeeds              = "MELON_SEEDS";
			/// <summary>
			///     Долька арбуза
			/// </summary>
			public static String MelonSlice              = "MELON_SLICE";
			public static String MushroomStew            = "MUSHROOM_STEW";
			public static String NetherWart              = "NETHER_WART";
			public static String OrangeDye               = "OrangeDye";
			public static String PinkDye                 = "PinkDye";
			public static String PoisonousPotato         = "POISONOUS_POTATO";
			/// <summary>
			///     Картофель
			/// </summary>
			public static String Potato                  = "POTATO";
			public static String Potion                  = "POTION";
			public static String Pufferfish              = "PUFFERFISH";
			public static String PumpkinPie              = "PUMPKIN_PIE";
			public static String PumpkinSeeds            = "PUMPKIN_SEEDS";
			public static String PurpleDye               = "PurpleDye";
			public static String RabbitFoot              = "RABBIT_FOOT";
			public static String RabbitHide              = "RabbitHide";
			public static String RabbitStew              = "RABBIT_STEW";
			/// <summary>
			///     Стейк
			/// </summary>
			public static String RawBeef                 = "RAW_BEEF";
			public static String RawChiken               = "RAW_CHICKEN";
			public static String RawFish                 = "RAW_FISH";
			public static String RawMutton               = "RawMutton";
			public static String RawPorkchop             = "RAW_PORKCHOP";
			public static String RawRabbit               = "RAW_RABBIT";
			public static String RawSalmon               = "RAW_SALMON";
			/// <summary>
			///     Красная пыль
			/// </summary>
			public static String RedstoneDust            = "REDSTONE_DUST";
			public static String RoseRed                 = "RoseRed";
			public static String RottenFlash             = "ROTTEN_FLESH_ID";
			/// <summary>
			///     Семечки
			/// </summary>
			public static String Seeds                   = "SEEDS";
			public static String Shears                  = "SHEARS";
			public static String Sign                    = "SIGN";
			public static String SkeletonHead            = "SKELETON_HEAD";
			public static String Slimeball               = "SLIMEBALL";
			public static String Snowball                = "SNOWBALL";
			public static String SpiderEye               = "SpiderEye";
			public static String SpruceDoor              = "SPRUCE_DOOR";
			public static String Steak                   = "STEAK";
			public static String Stick                   = "STICK";
			public static String StoneAxe                = "STONE_AXE";
			public static String StoneHoe                = "STONE_HOE";
			public static String StonePickAxe            = "STONE_PICKAXE";
			public static String StoneShovel             = "STONE_SHOVEL";
			public static String StoneSword              = "STONE_SWORD";
			public static String String                  = "STRING";
			/// <summary>
			///     Сахар
			/// </summary>
			public static String Sugar                   = "SUGAR";
			/// <summary>
			///     Сахарный тростник
			/// </summary>
			public static String SugarCane               = "SUGAR_CANE";
			/// <summary>
			/// TIPPEDARROW has no underscore and no ARROW_ prefix, so it is not part of the
			/// per-potion arrow key family above.
			/// </summary>
			public static String TippedArrow             = "TIPPEDARROW";
			public static String Unknown                 = "Unknown";
			/// <summary>
			/// WATERPOTION is one word with no separator, while Potions.Water is the bare WATER.
			/// The two strings are unrelated as far as a lookup is concerned.
			/// </summary>
			public static String WaterPotion             = "WATERPOTION";
			/// <summary>
			///     Пшеница
			/// </summary>
			public static String Wheat                   = "WHEAT";
			public static String WoodAxe                 = "WOOD_AXE";
			/// <summary>
			/// The item key is WOOD_DOOR, while the block in Blocks is WOODEN_DOOR. The birch,
			/// jungle, spruce and iron doors use the same key in both classes.
			/// </summary>
			public static String WoodDoor                = "WOOD_DOOR";
			public static String WoodHoe                 = "WOOD_HOE";
			public static String WoodPickAxe             = "WOOD_PICKAXE";
			public static String WoodShovel              = "WOOD_SHOVEL";
			public static String WoodSword               = "WOOD_SWORD";
			public static String ZombieHead              = "ZOMBIE_HEAD";
		}

		/// <summary>
		/// Main menu captions from the MainMenu sheet. Several keys here, such as EnterEmailLabel,
		/// EnterPasswordLabel and Greetings, also appear on the ParentalControl or Tutorial sheets,
		/// and each class reaches only its own sheet's row.
		/// </summary>
		public static class MainMenu
		{
			public static string Bonus
			{
				get { return LanguageWrapper.Get("Bonus", "MainMenu"); }
			}
			/// <summary>
			/// Windows.Change reads Change from the Windows sheet, so the two properties can differ
			/// in wording.
			/// </summary>
			public static string Change
			{
				get { return LanguageWrapper.Get("Change", "MainMenu"); }
			}
			public static string CheckEmailLabel
			{
				get { return LanguageWrapper.Get("CheckEmailLabel", "MainMenu"); }
			}
			public static string CheckEmailMessage
			{
				get { return LanguageWrapper.Get("CheckEmailMessage", "MainMenu"); }
			}
			public static string Download
			{
				get { return LanguageWrapper.Get("Download", "MainMenu"); }
			}
			public static string EmailRegistration
			{
				get { return LanguageWrapper.Get("EmailRegistration", "MainMenu"); }
			}
			public static string EnterEmailLabel
			{
				get { return LanguageWrapper.Get("EnterEmailLabel", "MainMenu"); }
			}
			public static string EnterEmailMessage
			{
				get { return LanguageWrapper.Get("EnterEmailMessage", "MainMenu"); }
			}
			public static string EnterNicknameLabel
			{
				get { return LanguageWrapper.Get("EnterNicknameLabel", "MainMenu"); }
			}
			public static string EnterNicknameMessage
			{
				get { return LanguageWrapper.Get("EnterNicknameMessage", "MainMenu"); }
			}
			public static string EnterPasswordLabel
			{
				get { return LanguageWrapper.Get("EnterPasswordLabel", "MainMenu"); }
			}
			public static string EnterPasswordMessage
			{
				get { return LanguageWrapper.Get("EnterPasswordMessage", "MainMenu"); }
			}
			public static string ExitConfirmation
			{
				get { return LanguageWrapper.Get("ExitConfirmation", "MainMenu"); }
			}
			public static string Greetings
			{
				get { return LanguageWrapper.Get("Greetings", "MainMenu"); }
			}
			public static string MapSelect
			{
				get { return LanguageWrapper.Get("MapSelect", "MainMenu"); }
			}
			public static string More
			{
				get { return LanguageWrapper.Get("More", "MainMenu"); }
			}
			public static string NicknameCorrected
			{
				get { return LanguageWrapper.Get("NicknameCorrected", "MainMenu"); }
			}
			public static string PlayingAsGuest
			{
				get { return LanguageWrapper.Get("PlayingAsGuest", "MainMenu"); }
			}
			public static string Quit
			{
				get { return LanguageWrapper.Get("Quit", "MainMenu"); }
			}
			public static string Rate
			{
				get { return LanguageWrapper.Get("Rate", "MainMenu"); }
			}
			public static string RegistrationButton
			{
				get { return LanguageWrapper.Get("RegistrationButton", "MainMenu"); }
			}
			public static string ResetPasswordButton
			{
				get { return LanguageWrapper.Get("ResetPasswordButton", "MainMenu"); }
			}
			public static string Version
			{
				get { return LanguageWrapper.Get("Version", "MainMenu"); }
			}
			public static string WrongPasswordMessage
			{
				get { return LanguageWrapper.Get("WrongPasswordMessage", "MainMenu"); }
			}
		}

		/// <summary>
		/// Dialog and notification texts from the Messages sheet, named through the private
		/// SheetTitle constant. This sheet is also read by Tutorial.TutorialTitle, which takes its
		/// Tutorial key from here rather than from the Tutorial sheet.
		/// </summary>
		public class Messages
		{
			private const string SheetTitle = "Messages";
			public static string AgeAndGender
			{
				get { return LanguageWrapper.Get("AgeAndGender", SheetTitle); }
			}
			public static string AgeSelectionMessage
			{
				get { return LanguageWrapper.Get("AgeSelectionMessage", SheetTitle); }
			}
			public static string AndGet
			{
				get { return LanguageWrapper.Get("AndGet", SheetTitle); }
			}
			public static string ApplicationCrashedWarning
			{
				get { return LanguageWrapper.Get("ApplicationCrashedWarning", SheetTitle); }
			}
			public static string ArrowDescription
			{
				get { return LanguageWrapper.Get("ArrowDescription", SheetTitle); }
			}
			public static string ArrowDescriptionSurvival
			{
				get { return LanguageWrapper.Get("ArrowDescriptionSurvival", SheetTitle); }
			}
			public static string ArrowTitle
			{
				get { return LanguageWrapper.Get("ArrowTitle", SheetTitle); }
			}
			public static string Attention
			{
				get { return LanguageWrapper.Get("Attention", SheetTitle); }
			}
			public static string BadReviewMessage
			{
				get { return LanguageWrapper.Get("BadReviewMessage", SheetTitle); }
			}
			public static string BadReviewSentMessage
			{
				get { return LanguageWrapper.Get("BadReviewSentMessage", SheetTitle); }
			}
			public static string BuildInSpawnRentChunksQuestion
			{
				get { return LanguageWrapper.Get("BuildInSpawnRentChunksQuestion", SheetTitle); }
			}
			public static string BuildInSpawnTeleportQuestion
			{
				get { return LanguageWrapper.Get("BuildInSpawnTeleportQuestion", SheetTitle); }
			}
			public static string BuildWithoutNeighborChunksLoadMessage
			{
				get { return LanguageWrapper.Get("BuildWithoutNeighborChunksLoadMessage", SheetTitle); }
			}
			public static string CannotHitPlayer
			{
				get { return LanguageWrapper.Get("CannotHitPlayer", SheetTitle); }
			}
			public static string CantTeleportToFriendWhileYouDead
			{
				get { return LanguageWrapper.Get("CantTeleportToFriendWhileYouDead", SheetTitle); }
			}
			public static string ChangesRollback
			{
				get { return LanguageWrapper.Get("ChangesRollback", SheetTitle); }
			}
			public static string ChangesRollbackMessage
			{
				get { return LanguageWrapper.Get("ChangesRollbackMessage", SheetTitle); }
			}
			public static string ChunkExpirationNotification
			{
				get { return LanguageWrapper.Get("ChunkExpirationNotification", SheetTitle); }
			}
			public static string ChunkExpiredNotification
			{
				get { return LanguageWrapper.Get("ChunkExpiredNotification", SheetTitle); }
			}
			public static string ClientUpdateBonus
			{
				get { return LanguageWrapper.Get("ClientUpdateBonus", SheetTitle); }
			}
			public static string ClientUpdateBonusMessage
			{
				get { return LanguageWrapper.Get("ClientUpdateBonusMessage", SheetTitle); }
			}
			public static string Coins
			{
				get { return LanguageWrapper.Get("Coins", SheetTitle); }
			}
			public static string ComeBackNotificationMessage
			{
				get { return LanguageWrapper.Get("ComeBackNotificationMessage", SheetTitle); }
			}
			public static string ConfirmChunksRent
			{
				get { return LanguageWrapper.Get("ConfirmChunksRent", SheetTitle); }
			}
			public static string ConfirmProblemReport
			{
				get { return LanguageWrapper.Get("ConfirmProblemReport", SheetTitle); }
			}
			public static string CriticalUpdateAvailable
			{
				get { return LanguageWrapper.Get("CriticalUpdateAvailable", SheetTitle); }
			}
			public static string Day
			{
				get { return LanguageWrapper.Get("Day", SheetTitle); }
			}
			public static string DeferredPurchaseProcessed
			{
				get { return LanguageWrapper.Get("DeferredPurchaseProcessed", SheetTitle); }
			}
			public static string DescribeYourProblem
			{
				get { return LanguageWrapper.Get("DescribeYourProblem", SheetTitle); }
			}
			public static string DigTvBlockInBattleMode
			{
				get { return LanguageWrapper.Get("DigTvBlockInBattleMode", SheetTitle); }
			}
			public static string EmailForFeedback
			{
				get { return LanguageWrapper.Get("EmailForFeedback", SheetTitle); }
			}
			public static string EmailRegistrationCompletedMessage
			{
				get { return LanguageWrapper.Get("EmailRegistrationCompletedMessage", SheetTitle); }
			}
			public static string EnglishOnly
			{
				get { return LanguageWrapper.Get("EnglishOnly", SheetTitle); }
			}
			public static string EnterAverageFPSInterval
			{
				get { return LanguageWrapper.Get("EnterAverageFPSInterval", SheetTitle); }
			}
			public static string EnterChunkTitle
			{
				get { return LanguageWrapper.Get("EnterChunkTitle", SheetTitle); }
			}
			public static string EnterMessage
			{
				get { return LanguageWrapper.Get("EnterMessage", SheetTitle); }
			}
			public static string EnterNameLabel
			{
				get { return LanguageWrapper.Get("EnterNameLabel", SheetTitle); }
			}
			public static string EnterNameMessage
			{
				get { return LanguageWrapper.Get("EnterNameMessage", SheetTitle); }
			}
			public static string EnterYourEmail
			{
				get { return LanguageWrapper.Get("EnterYourEmail", SheetTitle); }
			}
			public static string FacebookLogin
			{
				get { return LanguageWrapper.Get("FacebookLogin", SheetTitle); }
			}
			public static string FacebookLoginNeeded
			{
				get { return LanguageWrapper.Get("FacebookLoginNeeded", SheetTitle); }
			}
			public static string FacebookRegistrationBonus
			{
				get { return LanguageWrapper.Get("FacebookRegistrationBonus", SheetTitle); }
			}
			public static string FacebookRegistrationBonusMessage
			{
				get { return LanguageWrapper.Get("FacebookRegistrationBonusMessage", SheetTitle); }
			}
			public static string Features
			{
				get { return LanguageWrapper.Get("Features", SheetTitle); }
			}
			public static string ForbiddenPatrolAreaForGolem
			{
				get { return LanguageWrapper.Get("ForbiddenPatrolAreaForGolem", SheetTitle); }
			}
			public static string FriendSuggestionBonus
			{
				get { return LanguageWrapper.Get("FriendSuggestionBonus", SheetTitle); }
			}
			public static string FriendSuggestionBonusMessage
			{
				get { return LanguageWrapper.Get("FriendSuggestionBonusMessage", SheetTitle); }
			}
			public static string FutureBonusWithDay
			{
				get { return LanguageWrapper.Get("FutureBonusWithDay", SheetTitle); }
			}
			public static string FutureBonusWithoutDay
			{
				get { return LanguageWrapper.Get("FutureBonusWithoutDay", SheetTitle); }
			}
			public static string GenderSelection
			{
				get { return LanguageWrapper.Get("GenderSelection", SheetTitle); }
			}
			public static string GenderSelectionMessage
			{
				get { return LanguageWrapper.Get("GenderSelectionMessage", SheetTitle); }
			}
			public static string GetPlanetCraft
			{
				get { return LanguageWrapper.Get("GetPlanetCraft", SheetTitle); }
			}
			public static string GetPlanetOfCubes
			{
				get { return LanguageWrapper.Get("GetPlanetOfCubes", SheetTitle); }
			}
			public static string Goal
			{
				get { return LanguageWrapper.Get("Goal", SheetTitle); }
			}
			public static string GoodReviewMessage
			{
				get { return LanguageWrapper.Get("GoodReviewMessage", SheetTitle); }
			}
			public static string HitPlayerInSpawnZone
			{
				get { return LanguageWrapper.Get("HitPlayerInSpawnZone", SheetTitle); }
			}
			public static string HomePoint
			{
				get { return LanguageWrapper.Get("HomePoint", SheetTitle); }
			}
			public static string InventoryIsFullWarning
			{
				get { return LanguageWrapper.Get("InventoryIsFullWarning", SheetTitle); }
			}
			public static string InviteFriendsWithoutLoginMessage
			{
				get { return LanguageWrapper.Get("InviteFriendsWithoutLoginMessage", SheetTitle); }
			}
			public static string IOSDeferredPurchaseFailed
			{
				get { return LanguageWrapper.Get("IOSDeferredPurchaseFailed", SheetTitle); }
			}
			public static string IOSDeferredPurchaseSucceeded
			{
				get { return LanguageWrapper.Get("IOSDeferredPurchaseSucceeded", SheetTitle); }
			}
			public static string IOSPurchaseDeferred
			{
				get { return LanguageWrapper.Get("IOSPurchaseDeferred", SheetTitle); }
			}
			public static string IsRoomAccessibleMessage
			{
				get { return LanguageWrapper.Get("IsRoomAccessibleMessage", SheetTitle); }
			}
			public static string LeftSpawnZoneMessage
			{
				get { return LanguageWrapper.Get("LeftSpawnZoneMessage", SheetTitle); }
			}
			public static string Login
			{
				get { return LanguageWrapper.Get("Login", SheetTitle); }
			}
			public static string LoginAsFacebook
			{
				get { return LanguageWrapper.Get("LoginAsFacebook", SheetTitle); }
			}
			public static string MemoryWarning
			{
				get { return LanguageWrapper.Get("MemoryWarning", SheetTitle); }
			}
			public static string ModifyBorderMapMessage
			{
				get { return LanguageWrapper.Get("ModifyBorderMapMessage", SheetTitle); }
			}
			public static string NeverShown
			{
				get { return LanguageWrapper.Get("NeverShown", SheetTitle); }
			}
			public static string NewRespawnPoint
			{
				get { return LanguageWrapper.Get("NewRespawnPoint", SheetTitle); }
			}
			public static string PickUpInventoryIsFullWarning
			{
				get { return LanguageWrapper.Get("PickUpInventoryIsFullWarning", SheetTitle); }
			}
			public static string PlayAsGuest
			{
				get { return LanguageWrapper.Get("PlayAsGuest", SheetTitle); }
			}
			public static string PlayersListTitle
			{
				get { return LanguageWrapper.Get("PlayersListTitle", SheetTitle); }
			}
			public static string PortalActivationFailed
			{
				get { return LanguageWrapper.Get("PortalActivationFailed", SheetTitle); }
			}
			public static string PortalUse
			{
				get { return LanguageWrapper.Get("PortalUse", SheetTitle); }
			}
			public static string PrivateChunksRestrictionOnTeleport
			{
				get { return LanguageWrapper.Get("PrivateChunksRestrictionOnTeleport", SheetTitle); }
			}
			public static string ProblemReportTitle
			{
				get { return LanguageWrapper.Get("ProblemReportTitle", SheetTitle); }
			}
			public static string RateUsMessage
			{
				get { return LanguageWrapper.Get("RateUsMessage", SheetTitle); }
			}
			public static string EditMapForbidden
			{
				get { return LanguageWrapper.Get("EditMapForbidden", SheetTitle); }
			}
			public static string RealmNotDiscovered
			{
				get { return LanguageWrapper.Get("RealmNotDiscovered", SheetTitle); }
			}
			public static string RecordingVideoWithoutLoginMessage
			{
				get { return LanguageWrapper.Get("RecordingVideoWithoutLoginMessage", SheetTitle); }
			}
			public static string RecordVideo
			{
				get { return LanguageWrapper.Get("RecordVideo", SheetTitle); }
			}
			public static string ReducingChunkLoadRadius
			{
				get { return LanguageWrapper.Get("ReducingChunkLoadRadius", SheetTitle); }
			}
			public static string RegularBonus
			{
				get { return LanguageWrapper.Get("RegularBonus", SheetTitle); }
			}
			public static string RegularBonusMessage
			{
				get { return LanguageWrapper.Get("RegularBonusMessage", SheetTitle); }
			}
			public static string RegularBonusNotification
			{
				get { return LanguageWrapper.Get("RegularBonusNotification", SheetTitle); }
			}
			public static string RentedChunkMessage
			{
				get { return LanguageWrapper.Get("RentedChunkMessage", SheetTitle); }
			}
			public static string RentedChunkTitle
			{
				get { return LanguageWrapper.Get("RentedChunkTitle", SheetTitle); }
			}
			public static string Report
			{
				get { return LanguageWrapper.Get("Report", SheetTitle); }
			}
			public static string ReportTheProblem
			{
				get { return LanguageWrapper.Get("ReportTheProblem", SheetTitle); }
			}
			public static string Respawn
			{
				get { return LanguageWrapper.Get("Respawn", SheetTitle); }
			}
			/// <summary>
			/// Options.RestoreDefaults reads a key with the same name from the Options sheet, and
			/// the two rows are independent.
			/// </summary>
			public static string RestoreDefaults
			{
				get { return LanguageWrapper.Get("RestoreDefaults", SheetTitle); }
			}
			public static string RestorePosition
			{
				get { return LanguageWrapper.Get("RestorePosition", SheetTitle); }
			}
			public static string RoomNotAccessible
			{
				get { return LanguageWrapper.Get("RoomNotAccessible", SheetTitle); }
			}
			public static string ScreenshotName
			{
				get { return LanguageWrapper.Get("ScreenshotName", SheetTitle); }
			}
			public static string SelectRentChunks
			{
				get { return LanguageWrapper.Get("SelectRentChunks", SheetTitle); }
			}
			public static string SelectSkin
			{
				get { return LanguageWrapper.Get("SelectSkin", SheetTitle); }
			}
			/// <summary>
			/// Windows.Send reads Send from the Windows sheet; use the class whose sheet holds the
			/// wording wanted.
			/// </summary>
			public static string Send
			{
				get { return LanguageWrapper.Get("Send", SheetTitle); }
			}
			public static string SendAnyway
			{
				get { return LanguageWrapper.Get("SendAnyway", SheetTitle); }
			}
			public static string SendReportWithIncorrectEmail
			{
				get { return LanguageWrapper.Get("SendReportWithIncorrectEmail", SheetTitle); }
			}
			public static string SendReportWithIncorrectEmailTitle
			{
				get { return LanguageWrapper.Get("SendReportWithoutEmailTitle", SheetTitle); }
			}
			public static string SendReportWithoutEmail
			{
				get { return LanguageWrapper.Get("SendReportWithoutEmail", SheetTitle); }
			}
			public static string SendReportWithoutEmailTitle
			{
				get { return LanguageWrapper.Get("SendReportWithoutEmailTitle", SheetTitle); }
			}
			public static string ServerMaintenance
			{
				get { return LanguageWrapper.Get("ServerMaintenance", SheetTitle); }
			}
			public static string ShareScreenshot
			{
				get { return LanguageWrapper.Get("ShareScreenshot", SheetTitle); }
			}
			public static string ShareScreenshotWithoutLoginMessage
			{
				get { return LanguageWrapper.Get("ShareScreenshotWithoutLoginMessage", SheetTitle); }
			}
			public static string SingleplayerCreativeModeDescription
			{
				get { return LanguageWrapper.Get("SingleplayerCreativeModeDescription", SheetTitle); }
			}
			public static string SingleplayerRespawn
			{
				get { return LanguageWrapper.Get("SingleplayerRespawn", SheetTitle); }
			}
			public static string SingleplayerSurvivalModeDescription
			{
				get { return LanguageWrapper.Get("SingleplayerSurvivalModeDescription", SheetTitle); }
			}
			public static string ThanksForGoodReviewMessage
			{
				get { return LanguageWrapper.Get("ThanksForGoodReviewMessage", SheetTitle); }
			}
			public static string Time
			{
				get { return LanguageWrapper.Get("Time", SheetTitle); }
			}
			public static string Today
			{
				get { return LanguageWrapper.Get("Today", SheetTitle); }
			}
			public static string UnableToLoadRewardedVideo
			{
				get { return LanguageWrapper.Get("UnableToLoadRewardedVideo", SheetTitle); }
			}
			public static string UnknownBonus
			{
				get { return LanguageWrapper.Get("UnknownBonus", SheetTitle); }
			}
			public static string UnknownBonusMessage
			{
				get { return LanguageWrapper.Get("UnknownBonusMessage", SheetTitle); }
			}
			public static string UpdateAvailable
			{
				get { return LanguageWrapper.Get("UpdateAvailable", SheetTitle); }
			}
			public static string UpdateGame
			{
				get { return LanguageWrapper.Get("UpdateGame", SheetTitle); }
			}
			public static string UpdateProblemTitle
			{
				get { return LanguageWrapper.Get("UpdateProblemTitle", SheetTitle); }
			}
			public static string Warning
			{
				get { return LanguageWrapper.Get("Warning", SheetTitle); }
			}
			public static string WorldName
			{
				get { return LanguageWrapper.Get("WorldName", SheetTitle); }
			}
			public static string YouCanOnlySleepAtNight
			{
				get { return LanguageWrapper.Get("YouCanOnlySleepAtNight", SheetTitle); }
			}
			public static string YouCantSleepMonstersNearby
			{
				get { return LanguageWrapper.Get("YouCantSleepMonstersNearby", SheetTitle); }
			}
			public static string YourMessage
			{
				get { return LanguageWrapper.Get("YourMessage", SheetTitle); }
			}
			public static string YourPosition
			{
				get { return LanguageWrapper.Get("YourPosition", SheetTitle); }
			}
		}

		/// <summary>
		/// Mob names from a sheet given here as the literal Mobs. The outer SheetMobs constant
		/// names the mob sheet through Constants instead, and nothing in this class links the two,
		/// so changing one leaves the other as it is. Keys are UPPER_SNAKE, such as MAGMA_CUBE for
		/// MagmaCube and IRON_GOLEM for IronGolem.
		/// </summary>
		public static class Mobs
		{
			public static string Blaze
			{
				get { return LanguageWrapper.Get("BLAZE", "Mobs"); }
			}
			public static string Calf
			{
				get { return LanguageWrapper.Get("CALF", "Mobs"); }
			}
			public static string Camel
			{
				get { return LanguageWrapper.Get("CAMEL", "Mobs"); }
			}
			/// <summary>
			/// Young animals have their own keys. Some use a _BABY suffix, as CAMEL_BABY and
			/// OSTRICH_BABY do, and others use a separate word, such as CALF, CHICK, LAMB, PIGLET,
			/// GOATLING and WOLFLING.
			/// </summary>
			public static string CamelBaby
			{
				get { return LanguageWrapper.Get("CAMEL_BABY", "Mobs"); }
			}
			public static string Cat
			{
				get { return LanguageWrapper.Get("CAT", "Mobs"); }
			}
			public static string Chick
			{
				get { return LanguageWrapper.Get("CHICK", "Mobs"); }
			}
			public static string Chicken
			{
				get { return LanguageWrapper.Get("CHICKEN", "Mobs"); }
			}
			public static string Cow
			{
				get { return LanguageWrapper.Get("COW", "Mobs"); }
			}
			public static string Creeper
			{
				get { return LanguageWrapper.Get("CREEPER", "Mobs"); }
			}
			public static string Enderman
			{
				get { return LanguageWrapper.Get("ENDERMAN", "Mobs"); }
			}
			public static string Ghast
			{
				get { return LanguageWrapper.Get("GHAST", "Mobs"); }
			}
			public static string Goat
			{
				get { return LanguageWrapper.Get("GOAT", "Mobs"); }
			}
			public static string Goatling
			{
				get { return LanguageWrapper.Get("GOATLING", "Mobs"); }
			}
			public static string IronGolem
			{
				get { return LanguageWrapper.Get("IRON_GOLEM", "Mobs"); }
			}
			public static string Lamb
			{
				get { return LanguageWrapper.Get("LAMB", "Mobs"); }
			}
			public static string MagmaCube
			{
				get { return LanguageWrapper.Get("MAGMA_CUBE", "Mobs"); }
			}
			public static string Ocelot
			{
				get { return LanguageWrapper.Get("OCELOT", "Mobs"); }
			}
			public static string Ostrich
			{
				get { return LanguageWrapper.Get("OSTRICH", "Mobs"); }
			}
			public static string OstrichBaby
			{
				get { return LanguageWrapper.Get("OSTRICH_BABY", "Mobs"); }
			}
			public static string Pig
			{
				get { return LanguageWrapper.Get("PIG", "Mobs"); }
			}
			public static string Piglet
			{
				get { return LanguageWrapper.Get("PIGLET", "Mobs"); }
			}
			public static string Rabbit
			{
				get { return LanguageWrapper.Get("RABBIT", "Mobs"); }
			}
			public static string Scorpion
			{
				get { return LanguageWrapper.Get("SCORPION", "Mobs"); }
			}
			public static string Sheep
			{
				get { return LanguageWrapper.Get("SHEEP", "Mobs"); }
			}
			public static string Silverfish
			{
				get { return LanguageWrapper.Get("SILVERFISH", "Mobs"); }
			}
			public static string Skeleton
			{
				get { return LanguageWrapper.Get("SKELETON", "Mobs"); }
			}
			public static string Slime
			{
				get { return LanguageWrapper.Get("SLIME", "Mobs"); }
			}
			public static string Spider
			{
				get { return LanguageWrapper.Get("SPIDER", "Mobs"); }
			}
			public static string Unknown
			{
				get { return LanguageWrapper.Get("UNKNOWN", "Mobs"); }
			}
			public static string Witch
			{
				get { return LanguageWrapper.Get("WITCH", "Mobs"); }
			}
			public static string Wolf
			{
				get { return LanguageWrapper.Get("WOLF", "Mobs"); }
			}
			public static string Wolfling
			{
				get { return LanguageWrapper.Get("WOLFLING", "Mobs"); }
			}
			public static string Zombie
			{
				get { return LanguageWrapper.Get("ZOMBIE", "Mobs"); }
			}
			public static string ZombiePigman
			{
				get { return LanguageWrapper.Get("ZOMBIE_PIGMAN", "Mobs"); }
			}
		}

		/// <summary>
		/// Help window captions read from the OnlineHelpWindow sheet, whose name is longer than the
		/// class name. A key added for this class belongs on OnlineHelpWindow.
		/// </summary>
		public static class OnlineHelp
		{
			public static string BackwardKey
			{
				get { return LanguageWrapper.Get("BackwardKey", "OnlineHelpWindow"); }
			}
			public static string ChatClearKey
			{
				get { return LanguageWrapper.Get("ChatClearKey", "OnlineHelpWindow"); }
			}
			public static string ChatKey
			{
				get { return LanguageWrapper.Get("ChatKey", "OnlineHelpWindow"); }
			}
			public static string ChatShowKey
			{
				get { return LanguageWrapper.Get("ChatShowKey", "OnlineHelpWindow"); }
			}
			public static string Facebook
			{
				get { return LanguageWrapper.Get("Facebook", "OnlineHelpWindow"); }
			}
			public static string FlyDownKey
			{
				get { return LanguageWrapper.Get("FlyDownKey", "OnlineHelpWindow"); }
			}
			public static string FlyKey
			{
				get { return LanguageWrapper.Get("FlyKey", "OnlineHelpWindow"); }
			}
			public static string FlyUpKey
			{
				get { return LanguageWrapper.Get("FlyUpKey", "OnlineHelpWindow"); }
			}
			public static string Forum
			{
				get { return LanguageWrapper.Get("Forum", "OnlineHelpWindow"); }
			}
			public static string ForwardKey
			{
				get { return LanguageWrapper.Get("ForwardKey", "OnlineHelpWindow"); }
			}
			public static string FriendsListKey
			{
				get { return LanguageWrapper.Get("FriendsListKey", "OnlineHelpWindow"); }
			}
			public static string InventoryKey
			{
				get { return LanguageWrapper.Get("InventoryKey", "OnlineHelpWindow"); }
			}
			public static string LeftKey
			{
				get { return LanguageWrapper.Get("LeftKey", "OnlineHelpWindow"); }
			}
			public static string ListPlayersKey
			{
				get { return LanguageWrapper.Get("ListPlayersKey", "OnlineHelpWindow"); }
			}
			public static string MapKey
			{
				get { return LanguageWrapper.Get("MapKey", "OnlineHelpWindow"); }
			}
			public static string MouseShowKey
			{
				get { return LanguageWrapper.Get("MouseShowKey", "OnlineHelpWindow"); }
			}
			/// <summary>
			/// Name is a key on several sheets: it is read here from OnlineHelpWindow and elsewhere
			/// by Common.Name, OwnedRooms.Name and Store.Name. ParentalControl.Name reads a key
			/// called ParentalControl instead.
			/// </summary>
			public static string Name
			{
				get { return LanguageWrapper.Get("Name", "OnlineHelpWindow"); }
			}
			public static string PageDownKey
			{
				get { return LanguageWrapper.Get("PageDownKey", "OnlineHelpWindow"); }
			}
			public static string PageUpKey
			{
				get { return LanguageWrapper.Get("PageUpKey", "OnlineHelpWindow"); }
			}
			public static string PrivacyPolicy
			{
				get { return LanguageWrapper.Get("PrivacyPolicy", "OnlineHelpWindow"); }
			}
			public static string RentChunksKey
			{
				get { return LanguageWrapper.Get("RentChunksKey", "OnlineHelpWindow"); }
			}
			public static string ReportKey
			{
				get { return LanguageWrapper.Get("ReportKey", "OnlineHelpWindow"); }
			}
			public static string RightKey
			{
				get { return LanguageWrapper.Get("RightKey", "OnlineHelpWindow"); }
			}
			public static string SneakKey
			{
				get { return LanguageWrapper.Get("SneakKey", "OnlineHelpWindow"); }
			}
			public static string Support
			{
				get { return LanguageWrapper.Get("Support", "OnlineHelpWindow"); }
			}
			public static string Twitter
			{
				get { return LanguageWrapper.Get("Twitter", "OnlineHelpWindow"); }
			}
			public static string Updates
			{
				get { return LanguageWrapper.Get("Updates", "OnlineHelpWindow"); }
			}
			public static string Videos
			{
				get { return LanguageWrapper.Get("Videos", "OnlineHelpWindow"); }
			}
			public static string WebSite
			{
				get { return LanguageWrapper.Get("WebSite", "OnlineHelpWindow"); }
			}
			public static string Wiki
			{
				get { return LanguageWrapper.Get("Wiki", "OnlineHelpWindow"); }
			}
			public static string YouTube
			{
				get { return LanguageWrapper.Get("YouTube", "OnlineHelpWindow"); }
			}
		}

		/// <summary>
		/// Settings screen captions from the Options sheet. Most keys match their property names,
		/// but the age-range keys can't, because a C# name can't contain a hyphen.
		/// </summary>
		public static class Options
		{
			/// <summary>
			/// The key Age10-12 contains a hyphen, so the property spells the range as Age10To12.
			/// The other ranges are rewritten the same way, while AgeLess6 is kept as it is.
			/// </summary>
			public static string Age10To12
			{
				get { return LanguageWrapper.Get("Age10-12", "Options"); }
			}
			public static string Age13To17
			{
				get { return LanguageWrapper.Get("Age13-17", "Options"); }
			}
			public static string Age18To24
			{
				get { return LanguageWrapper.Get("Age18-24", "Options"); }
			}
			public static string Age25To34
			{
				get { return LanguageWrapper.Get("Age25-34", "Options"); }
			}
			/// <summary>
			/// The key is Age35more with a lower-case m, while the property is Age35More; the key
			/// text must be matched exactly as written here.
			/// </summary>
			public static string Age35More
			{
				get { return LanguageWrapper.Get("Age35more", "Options"); }
			}
			public static string Age6To9
			{
				get { return LanguageWrapper.Get("Age6-9", "Options"); }
			}
			public static string AgeLess6
			{
				get { return LanguageWrapper.Get("AgeLess6", "Options"); }
			}
			/// <summary>
			/// Reads AutoHideMyChunks, with a capital H, from the Options sheet.
			/// ChunkRent.AutohideMyChunks instead reads a key spelled with a lower-case h from the
			/// ChunkRent sheet.
			/// </summary>
			public static string AutoHideMyChunks
			{
				get { return LanguageWrapper.Get("AutoHideMyChunks", "Options"); }
			}
			public static string AverageFPSInterval
			{
				get { return LanguageWrapper.Get("AverageFPSInterval", "Options"); }
			}
			public static string ChangeAuthPassword
			{
				get { return LanguageWrapper.Get("ChangeAuthPassword", "Options"); }
			}
			public static string ChunkLoadRadius
			{
				get { return LanguageWrapper.Get("ChunkLoadRadius", "Options"); }
			}
			public static string ClassicTexture
			{
				get { return LanguageWrapper.Get("ClassicTexture", "Options"); }
			}
			public static string Controls
			{
				get { return LanguageWrapper.Get("Controls", "Options"); }
			}
			public static string CurrentPasswordLabel
			{
				get { return LanguageWrapper.Get("CurrentPasswordLabel", "Options"); }
			}
			public static string CurrentPasswordMessage
			{
				get { return LanguageWrapper.Get("CurrentPasswordMessage", "Options"); }
			}
			public static string CurrentTexturePack
			{
				get { return LanguageWrapper.Get("CurrentTexturePack", "Options"); }
			}
			public static string DisableNight
			{
				get { return LanguageWrapper.Get("DisableNight", "Options"); }
			}
			public static string DisableNightInCreative
			{
				get { return LanguageWrapper.Get("DisableNightInCreative", "Options"); }
			}
			public static string Email
			{
				get { return LanguageWrapper.Get("Email", "Options"); }
			}
			public static string EnableAutoHighlightChunks
			{
				get { return LanguageWrapper.Get("EnableAutoHighlightChunks", "Options"); }
			}
			public static string EnableChat
			{
				get { return LanguageWrapper.Get("EnableChat", "Options"); }
			}
			public static string EnableClouds
			{
				get { return LanguageWrapper.Get("EnableClouds", "Options"); }
			}
			public static string EnableFPS
			{
				get { return LanguageWrapper.Get("EnableFPS", "Options"); }
			}
			public static string EnableNotifications
			{
				get { return LanguageWrapper.Get("EnableNotifications", "Options"); }
			}
			public static string EnableSound
			{
				get { return LanguageWrapper.Get("EnableSound", "Options"); }
			}
			public static string EnableThirdPersonCamera
			{
				get { return LanguageWrapper.Get("EnableThirdPersonCamera", "Options"); }
			}
			public static string FancyGraphics
			{
				get { return LanguageWrapper.Get("FancyGraphics", "Options"); }
			}
			public static string FieldOfView
			{
				get { return LanguageWrapper.Get("FieldOfView", "Options"); }
			}
			public static string FieldOfViewInSurvival
			{
				get { return LanguageWrapper.Get("FieldOfViewInSurvival", "Options"); }
			}
			public static string FirstPersonNotification
			{
				get { return LanguageWrapper.Get("FirstPersonNotification", "Options"); }
			}
			public static string Graphics
			{
				get { return LanguageWrapper.Get("Graphics", "Options"); }
			}
			public static string HideMovePad
			{
				get { return LanguageWrapper.Get("HideMovePad", "Options"); }
			}
			public static string HorizontalMovement
			{
				get { return LanguageWrapper.Get("HorizontalMovement", "Options"); }
			}
			public static string InvertYAxis
			{
				get { return LanguageWrapper.Get("InvertYAxis", "Options"); }
			}
			public static string MedievalTexture
			{
				get { return LanguageWrapper.Get("MedievalTexture", "Options"); }
			}
			public static string Meters
			{
				get { return LanguageWrapper.Get("Meters", "Options"); }
			}
			public static string ModernTexture
			{
				get { return LanguageWrapper.Get("ModernTexture", "Options"); }
			}
			public static string NewPasswordLabel
			{
				get { return LanguageWrapper.Get("NewPasswordLabel", "Options"); }
			}
			public static string NewPasswordMessage
			{
				get { return LanguageWrapper.Get("NewPasswordMessage", "Options"); }
			}
			public static string Password
			{
				get { return LanguageWrapper.Get("Password", "Options"); }
			}
			public static string Profile
			{
				get { return LanguageWrapper.Get("Profile", "Options"); }
			}
			public static string RestoreDefaults
			{
				get { return LanguageWrapper.Get("RestoreDefaults", "Options"); }
			}
			public static string SplitControls
			{
				get { return LanguageWrapper.Get("SplitControls", "Options"); }
			}
			public static string TechnologyTexture
			{
				get { return LanguageWrapper.Get("TechnologyTexture", "Options"); }
			}
			public static string TexturePack
			{
				get { return LanguageWrapper.Get("TexturePack", "Options"); }
			}
			public static string ThirdPersonCameraDistance
			{
				get { return LanguageWrapper.Get("ThirdPersonCameraDistance", "Options"); }
			}
			public static string ThirdPersonNotification
			{
				get { return LanguageWrapper.Get("ThirdPersonNotification", "Options"); }
			}
			public static string TronTexture
			{
				get { return LanguageWrapper.Get("TronTexture", "Options"); }
			}
			public static string TutorialEnabled
			{
				get { return LanguageWrapper.Get("TutorialEnabled", "Options"); }
			}
			public static string Username
			{
				get { return LanguageWrapper.Get("Username", "Options"); }
			}
		}

		/// <summary>
		/// Captions for parental control dialogs from the ParentalControl sheet. Name breaks the
		/// usual pairing of property and key.
		/// </summary>
		public static class ParentalControl
		{
			public static string ConfirmationCode
			{
				get { return LanguageWrapper.Get("ConfirmationCode", "ParentalControl"); }
			}
			public static string ConfirmationCodeIsInvalid
			{
				get { return LanguageWrapper.Get("ConfirmationCodeIsInvalid", "ParentalControl"); }
			}
			public static string ConfirmationCodeSent
			{
				get { return LanguageWrapper.Get("ConfirmationCodeSent", "ParentalControl"); }
			}
			public static string ConfirmPasswordLabel
			{
				get { return LanguageWrapper.Get("ConfirmPasswordLabel", "ParentalControl"); }
			}
			public static string ConfirmPasswordMessage
			{
				get { return LanguageWrapper.Get("ConfirmPasswordMessage", "ParentalControl"); }
			}
			public static string ConfirmYourEmail
			{
				get { return LanguageWrapper.Get("ConfirmYourEmail", "ParentalControl"); }
			}
			public static string EmailBody
			{
				get { return LanguageWrapper.Get("EmailBody", "ParentalControl"); }
			}
			public static string EnterConfirmationCode
			{
				get { return LanguageWrapper.Get("EnterConfirmationCode", "ParentalControl"); }
			}
			public static string EnterEmailLabel
			{
				get { return LanguageWrapper.Get("EnterEmailLabel", "ParentalControl"); }
			}
			public static string EnterEmailMessage
			{
				get { return LanguageWrapper.Get("EnterEmailMessage", "ParentalControl"); }
			}
			public static string EnterNewEmail
			{
				get { return LanguageWrapper.Get("EnterNewEmail", "ParentalControl"); }
			}
			public static string EnterNewPassword
			{
				get { return LanguageWrapper.Get("EnterNewPassword", "ParentalControl"); }
			}
			public static string EnterPasswordLabel
			{
				get { return LanguageWrapper.Get("EnterPasswordLabel", "ParentalControl"); }
			}
			public static string EnterPasswordMessage
			{
				get { return LanguageWrapper.Get("EnterPasswordMessage", "ParentalControl"); }
			}
			public static string EnterYourPassword
			{
				get { return LanguageWrapper.Get("EnterYourPassword", "ParentalControl"); }
			}
			/// <summary>
			/// The key and the sheet are both the string ParentalControl. The Name properties in
			/// other classes read a key that is literally Name.
			/// </summary>
			public static string Name
			{
				get { return LanguageWrapper.Get("ParentalControl", "ParentalControl"); }
			}
			public static string PasswordIsShort
			{
				get { return LanguageWrapper.Get("PasswordIsShort", "ParentalControl"); }
			}
			public static string PasswordRecoveryEmailEmpty
			{
				get { return LanguageWrapper.Get("PasswordRecoveryEmailEmpty", "ParentalControl"); }
			}
			public static string PasswordSent
			{
				get { return LanguageWrapper.Get("PasswordSent", "ParentalControl"); }
			}
			public static string PasswordsMismatch
			{
				get { return LanguageWrapper.Get("PasswordsMismatch", "ParentalControl"); }
			}
			public static string ResendConfirmationCode
			{
				get { return LanguageWrapper.Get("ResendConfirmationCode", "ParentalControl"); }
			}
			public static string ResetPasswordEmailSubject
			{
				get { return LanguageWrapper.Get("ResetPasswordEmailSubject", "ParentalControl"); }
			}
			public static string SendEmailFailed
			{
				get { return LanguageWrapper.Get("SendEmailFailed", "ParentalControl"); }
			}
			public static string WrongEmailFormat
			{
				get { return LanguageWrapper.Get("WrongEmailFormat", "ParentalControl"); }
			}
			public static string WrongPassword
			{
				get { return LanguageWrapper.Get("WrongPassword", "ParentalControl"); }
			}
			public static string WrongPasswordPLNT5737
			{
				get { return LanguageWrapper.Get("WrongPasswrodPLNT5737", "ParentalControl"); }
			}
		}

		/// <summary>
		/// Potion keys held as plain strings, like Blocks and Items, but this class has no FileName
		/// or sheet constant, so the sheet for a lookup must come from the caller. The arrow keys
		/// in Items repeat these strings after an ARROW_ prefix.
		/// </summary>
		public static class Potions
		{
			public static string Awkward = "AWKWARD";
			public static string FireResistance = "FIRERESISTANCE";
			public static string Harming = "HARMING";
			public static string Healing = "HEALING";
			public static string Invisibility = "INVISIBILITY";
			public static string Leaping = "LEAPING";
			public static string Luck = "LUCK";
			public static string Mundane = "MUNDANE";
			public static string MundaneExtended = "MUNDANEEXTENDED";
			public static string NightVision = "NIGHTVISION";
			public static string Poison = "POISON";
			public static string Regeneration = "REGENERATION";
			public static string Slowness = "SLOWNESS";
			public static string Strength = "STRENGHT";
			public static string Swiftness = "SWIFTNESS";
			public static string Thick = "THICK";
			public static string Unknown = "UNKNOWN";
			/// <summary>
			/// WATER is the only potion key with no ARROW_ counterpart in Items. Blocks.Water holds
			/// the same WATER string for use with the block sheet.
			/// </summary>
			public static string Water = "WATER";
			public static string WaterBreathing = "WATERBREATHING";
			public static string Weakness = "WEAKNESS";
		}

		/// <summary>
		/// Single player world captions from the SinglePlayer sheet. Create also exists in
		/// OwnedRooms under the same key but on another sheet, so the two can read differently.
		/// </summary>
		public static class SinglePlayer
		{
			public static string Create
			{
				get { return LanguageWrapper.Get("Create", "SinglePlayer"); }
			}
			public static string DeleteWorld
			{
				get { return LanguageWrapper.Get("DeleteWorld", "SinglePlayer"); }
			}
			public static string EnterWorldName
			{
				get { return LanguageWrapper.Get("EnterWorldName", "SinglePlayer"); }
			}
			public static string NewWorld
			{
				get { return LanguageWrapper.Get("NewWorld", "SinglePlayer"); }
			}
			public static string Normal
			{
				get { return LanguageWrapper.Get("Normal", "SinglePlayer"); }
			}
			public static string OverwriteWorldConfirm
			{
				get { return LanguageWrapper.Get("OverwriteWorldConfirm", "SinglePlayer"); }
			}
			public static string Peaceful
			{
				get { return LanguageWrapper.Get("Peaceful", "SinglePlayer"); }
			}
			public static string SelectWorld
			{
				get { return LanguageWrapper.Get("SelectWorld", "SinglePlayer"); }
			}
			public static string UploadOnline
			{
				get { return LanguageWrapper.Get("UploadOnline", "SinglePlayer"); }
			}
		}

		/// <summary>
		/// Survival UI captions. Chest, Furnace and PrivateChest here return translated text from
		/// the Survival sheet. Blocks.Chest, Blocks.Furnace and Blocks.PrivateChest return raw keys
		/// (CHEST, FURNACE, PRIVATE_CHEST) that still need a Get call, so using one set in place of
		/// the other shows a key instead of text.
		/// </summary>
		public static class Survival
		{
			public static string Armor
			{
				get { return LanguageWrapper.Get("Armor", "Survival"); }
			}
			public static string Chest
			{
				get { return LanguageWrapper.Get("Chest", "Survival"); }
			}
			public static string Craft
			{
				get { return LanguageWrapper.Get("Craft", "Survival"); }
			}
			public static string Furnace
			{
				get { return LanguageWrapper.Get("Furnace", "Survival"); }
			}
			public static string HitPlayer
			{
				get { return LanguageWrapper.Get("HitPlayer", "Survival"); }
			}
			public static string NegativeEffects
			{
				get { return LanguageWrapper.Get("NegativeEffects", "Survival"); }
			}
			public static string NoEffects
			{
				get { return LanguageWrapper.Get("NoEffects", "Survival"); }
			}
			public static string PositiveEffects
			{
				get { return LanguageWrapper.Get("PositiveEffects", "Survival"); }
			}
			public static string PrivateChest
			{
				get { return LanguageWrapper.Get("PrivateChest", "Survival"); }
			}
			public static string StatusEffect
			{
				get { return LanguageWrapper.Get("StatusEffect", "Survival"); }
			}
		}

		/// <summary>
		/// Tutorial captions, read mostly from the Tutorial sheet, whose goal keys carry a Goal
		/// suffix that the property names drop: Move reads MoveGoal and Dig reads DigGoal.
		/// TutorialTitle is the exception, reading the key Tutorial from the Messages sheet.
		/// </summary>
		public static class Tutorial
		{
			public static string TutorialTitle
			{
				get { return LanguageWrapper.Get("Tutorial", "Messages"); }
			}
			public static string Move
			{
				get { return LanguageWrapper.Get("MoveGoal", "Tutorial"); }
			}
			public static string Jump
			{
				get { return LanguageWrapper.Get("JumpGoal", "Tutorial"); }
			}
			/// <summary>
			/// The four crafting steps are numbered CraftGoal1 to CraftGoal4 in the keys and Craft1
			/// to Craft4 in the properties. The properties are not declared in numeric order, which
			/// has no effect on lookup.
			/// </summary>
			public static string Craft1
			{
				get { return LanguageWrapper.Get("CraftGoal1", "Tutorial"); }
			}
			public static string Finish
			{
				get { return LanguageWrapper.Get("FinishGoal", "Tutorial"); }
			}
			/// <summary>
			/// Windows.Skip reads a Skip key from the Windows sheet, so the two are separate rows.
			/// </summary>
			public static string Skip
			{
				get { return LanguageWrapper.Get("Skip", "Tutorial"); }
			}
			public static string Craft2
			{
				get { return LanguageWrapper.Get("CraftGoal2", "Tutorial"); }
			}
			public static string Craft3
			{
				get { return LanguageWrapper.Get("CraftGoal3", "Tutorial"); }
			}
			public static string Craft4
			{
				get { return LanguageWrapper.Get("CraftGoal4", "Tutorial"); }
			}
			public static string Dig
			{
				get { return LanguageWrapper.Get("DigGoal", "Tutorial"); }
			}
			public static string GoalComplete
			{
				get { return LanguageWrapper.Get("GoalComplete", "Tutorial"); }
			}
			public static string Greetings
			{
				// MainMenu.Greetings uses the same key against the MainMenu sheet, so each
				// screen's greeting comes from its own row.
				get { return LanguageWrapper.Get("Greetings", "Tutorial"); }
			}
			public static string Look
			{
				get { return LanguageWrapper.Get("LookGoal", "Tutorial"); }
			}
			public static string Mine
			{
				get { return LanguageWrapper.Get("MineGoal", "Tutorial"); }
			}
			public static string Put
			{
				get { return LanguageWrapper.Get("PutGoal", "Tutorial"); }
			}
			public static string SkipConfirmation
			{
				get { return LanguageWrapper.Get("SkipConfirmation", "Tutorial"); }
			}
		}

		/// <summary>
		/// Button and window captions from the Windows sheet, named through the private SheetTitle
		/// constant. Many of these short words, such as Later, Send, Change and Skip, also exist on
		/// other sheets, and each class reaches only its own.
		/// </summary>
		public static class Windows
		{
			private const string SheetTitle = "Windows";
			public static string Accept
			{
				get { return LanguageWrapper.Get("Accept", SheetTitle); }
			}
			public static string AskMeLater
			{
				get { return LanguageWrapper.Get("AskMeLater", SheetTitle); }
			}
			public static string Back
			{
				get { return LanguageWrapper.Get("Back", SheetTitle); }
			}
			public static string Cancel
			{
				get { return LanguageWrapper.Get("Cancel", SheetTitle); }
			}
			public static string Change
			{
				get { return LanguageWrapper.Get("Change", SheetTitle); }
			}
			public static string Close
			{
				get { return LanguageWrapper.Get("Close", SheetTitle); }
			}
			public static string ContactSupport
			{
				get { return LanguageWrapper.Get("ContactSupport", SheetTitle); }
			}
			public static string Decline
			{
				get { return LanguageWrapper.Get("Decline", SheetTitle); }
			}
			public static string EditMail
			{
				get { return LanguageWrapper.Get("EditMail", SheetTitle); }
			}
			public static string Female
			{
				get { return LanguageWrapper.Get("Female", SheetTitle); }
			}
			public static string Later
			{
				get { return LanguageWrapper.Get("Later", SheetTitle); }
			}
			public static string Male
			{
				get { return LanguageWrapper.Get("Male", SheetTitle); }
			}
			public static string Ok
			{
				get { return LanguageWrapper.Get("Ok", SheetTitle); }
			}
			public static string PlayCreative
			{
				get { return LanguageWrapper.Get("PlayCreative", SheetTitle); }
			}
			public static string PlaySingleplayer
			{
				get { return LanguageWrapper.Get("PlaySingleplayer", SheetTitle); }
			}
			public static string Post
			{
				get { return LanguageWrapper.Get("Post", SheetTitle); }
			}
			public static string RateNow
			{
				get { return LanguageWrapper.Get("RateNow", SheetTitle); }
			}
			public static string Recover
			{
				get { return LanguageWrapper.Get("Recover", SheetTitle); }
			}
			public static string Retry
			{
				get { return LanguageWrapper.Get("Retry", SheetTitle); }
			}
			public static string Review
			{
				get { return LanguageWrapper.Get("Review", SheetTitle); }
			}
			public static string Send
			{
				get { return LanguageWrapper.Get("Send", SheetTitle); }
			}
			public static string SendAgain
			{
				get { return LanguageWrapper.Get("SendAgain", SheetTitle); }
			}
			public static string Skip
			{
				get { return LanguageWrapper.Get("Skip", SheetTitle); }
			}
			public static string Update
			{
				get { return LanguageWrapper.Get("Update", SheetTitle); }
			}
			public static string ViewMap
			{
				get { return LanguageWrapper.Get("ViewMap", SheetTitle); }
			}
			public static string VisitForum
			{
				get { return LanguageWrapper.Get("VisitForum", SheetTitle); }
			}
		}

		/// <summary>
		/// Captions for player-owned rooms from the OwnedRooms sheet. Every key matches its
		/// property name, including generic ones like Name, Create and FriendsFilter that other
		/// sheets also define.
		/// </summary>
		public static class OwnedRooms
		{
			public static string AccessType
			{
				get { return LanguageWrapper.Get("AccessType", "OwnedRooms"); }
			}
			public static string All
			{
				get { return LanguageWrapper.Get("All", "OwnedRooms"); }
			}
			public static string Create
			{
				get { return LanguageWrapper.Get("Create", "OwnedRooms"); }
			}
			public static string DeleteRoom
			{
				get { return LanguageWrapper.Get("DeleteRoom", "OwnedRooms"); }
			}
			public static string Entries
			{
				get { return LanguageWrapper.Get("Entries", "OwnedRooms"); }
			}
			public static string Expire
			{
				get { return LanguageWrapper.Get("Expire", "OwnedRooms"); }
			}
			public static string Find
			{
				get { return LanguageWrapper.Get("Find", "OwnedRooms"); }
			}
			public static string FindByName
			{
				get { return LanguageWrapper.Get("FindByName", "OwnedRooms"); }
			}
			public static string FriendsAccess
			{
				get { return LanguageWrapper.Get("FriendsAccess", "OwnedRooms"); }
			}
			public static string FriendsFilter
			{
				get { return LanguageWrapper.Get("FriendsFilter", "OwnedRooms"); }
			}
			public static string Like
			{
				get { return LanguageWrapper.Get("Like", "OwnedRooms"); }
			}
			public static string Likes
			{
				get { return LanguageWrapper.Get("Likes", "OwnedRooms"); }
			}
			public static string MapType
			{
				get { return LanguageWrapper.Get("MapType", "OwnedRooms"); }
			}
			public static string Modify
			{
				get { return LanguageWrapper.Get("Modify", "OwnedRooms"); }
			}
			public static string MyMaps
			{
				get { return LanguageWrapper.Get("MyMaps", "OwnedRooms"); }
			}
			public static string Name
			{
				get { return LanguageWrapper.Get("Name", "OwnedRooms"); }
			}
			public static string Newest
			{
				get { return LanguageWrapper.Get("Newest", "OwnedRooms"); }
			}
			public static string PrivateAccess
			{
				get { return LanguageWrapper.Get("PrivateAccess", "OwnedRooms"); }
			}
			public static string Save
			{
				get { return LanguageWrapper.Get("Save", "OwnedRooms"); }
			}
			public static string TopByLikes
			{
				get { return LanguageWrapper.Get("TopByLikes", "OwnedRooms"); }
			}
			public static string TopByOnline
			{
				get { return LanguageWrapper.Get("TopByOnline", "OwnedRooms"); }
			}
			public static string Type
			{
				get { return LanguageWrapper.Get("Type", "OwnedRooms"); }
			}
		}

		/// <summary>
		/// Store captions from the Store sheet. GetResourceByRewardStoreItemType returns seven of
		/// these properties: RewardedVideo, TwitterPost, TwitterFollow, FacebookPost, FacebookLike,
		/// YoutubeSubscribe and CommunitySiteVisit. Renaming any of them means updating that switch
		/// as well.
		/// </summary>
		public static class Store
		{
			public static string BonusAmount
			{
				get { return LanguageWrapper.Get("BonusAmount", "Store"); }
			}
			public static string Buy
			{
				get { return LanguageWrapper.Get("Buy", "Store"); }
			}
			public static string BuyCoins
			{
				get { return LanguageWrapper.Get("BuyCoins", "Store"); }
			}
			public static string BuyPack
			{
				get { return LanguageWrapper.Get("BuyPack", "Store"); }
			}
			public static string BuySkinPack
			{
				get { return LanguageWrapper.Get("BuySkinPack", "Store"); }
			}
			public static string Coins
			{
				get { return LanguageWrapper.Get("Coins", "Store"); }
			}
			public static string CommunitySiteVisit
			{
				get { return LanguageWrapper.Get("CommunitySiteVisit", "Store"); }
			}
			public static string DuplicateReward
			{
				get { return LanguageWrapper.Get("DuplicateReward", "Store"); }
			}
			public static string FacebookLike
			{
				get { return LanguageWrapper.Get("FacebookLike", "Store"); }
			}
			public static string FacebookPost
			{
				get { return LanguageWrapper.Get("FacebookPost", "Store"); }
			}
			public static string FacebookPostText
			{
				get { return LanguageWrapper.Get("FacebookPostText", "Store"); }
			}
			public static string FreeCoins
			{
				get { return LanguageWrapper.Get("FreeCoins", "Store"); }
			}
			public static string GetCoins
			{
				get { return LanguageWrapper.Get("GetCoins", "Store"); }
			}
			public static string HowToGetBonus
			{
				get { return LanguageWrapper.Get("HowToGetBonus", "Store"); }
			}
			public static string InsufficientFunds
			{
				get { return LanguageWrapper.Get("InsufficientFunds", "Store"); }
			}
			public static string ItemDeleted
			{
				get { return LanguageWrapper.Get("ItemDeleted", "Store"); }
			}
			public static string ItemPriceIncreased
			{
				get { return LanguageWrapper.Get("ItemPriceIncreased", "Store"); }
			}
			public static string LoginViaFacebook
			{
				get { return LanguageWrapper.Get("LoginViaFacebook", "Store"); }
			}
			public static string Name
			{
				get { return LanguageWrapper.Get("Name", "Store"); }
			}
			public static string NotEnoughInventorySpace
			{
				get { return LanguageWrapper.Get("NotEnoughInventorySpace", "Store"); }
			}
			public static string Pack
			{
				get { return LanguageWrapper.Get("Pack", "Store"); }
			}
			public static string RemoveAds
			{
				get { return LanguageWrapper.Get("RemoveAds", "Store"); }
			}
			public static string RemoveAdsMessage
			{
				get { return LanguageWrapper.Get("RemoveAdsMessage", "Store"); }
			}
			public static string Reward
			{
				get { return LanguageWrapper.Get("Reward", "Store"); }
			}
			public static string RewardedVideo
			{
				get { return LanguageWrapper.Get("RewardedVideo", "Store"); }
			}
			public static string RewardSucceeded
			{
				get { return LanguageWrapper.Get("RewardSucceeded", "Store"); }
			}
			public static string SaveAmount
			{
				get { return LanguageWrapper.Get("SaveAmount", "Store"); }
			}
			public static string SkinPack
			{
				get { return LanguageWrapper.Get("SkinPack", "Store"); }
			}
			public static string Trader
			{
				get { return LanguageWrapper.Get("Trader", "Store"); }
			}
			/// <summary>
			/// The key is FollowTwitter, the reverse of the property name. This property is what
			/// the switch returns for RewardStoreItemType.TwitterFollow.
			/// </summary>
			public static string TwitterFollow
			{
				get { return LanguageWrapper.Get("FollowTwitter", "Store"); }
			}
			public static string TwitterPost
			{
				get { return LanguageWrapper.Get("TwitterPost", "Store"); }
			}
			public static string TwitterPostText
			{
				get { return LanguageWrapper.Get("TwitterPostText", "Store"); }
			}
			public static string YoutubeSubscribe
			{
				get { return LanguageWrapper.Get("YoutubeSubscribe", "Store"); }
			}
		}
	}
}
