/*
 * Named byte values for the per-block data value that goes with a block id, grouped by block kind.
 * Within a group, facing values are small numbers in the low bits and state flags sit on separate
 * higher bits, so a caller combines them with OR and splits them with AND. Groups reuse the same
 * numbers for unrelated meanings, so a value only makes sense next to its block kind. The mask
 * constants name the bits to isolate before comparing.
 */
using System;

namespace Planet.Enums
{
    public static class BlocksDataValue
    {
        /// <summary>
        /// Bed facings 0 to 3 fill the two low bits, and BedEmpty (4) and BedHead (8) are separate
        /// bits. BedWest | BedHead gives 9, and 9 &amp; 3 gives back BedWest.
        /// </summary>
        public const Byte BedSouth = 0;
        public const Byte BedWest = 1;
        public const Byte BedNorth = 2;
        public const Byte BedEast = 3;
        public const Byte BedEmpty = 4;
        public const Byte BedHead = 8;

        /// <summary>
        /// Doors use the same low-two-bit facing scheme as beds but in a different order, starting
        /// at west. DoorOpen and DoorTop are flag bits above the facing.
        /// </summary>
        public const Byte DoorFacingWest = 0;
        public const Byte DoorFacingNorth = 1;
        public const Byte DoorFacingEast = 2;
        public const Byte DoorFacingSouth = 3;
        public const Byte DoorOpen = 4;
        public const Byte DoorTop = 8;

        /// <summary>
        /// Furnace facings start at 2, so 0 and 1 name no furnace direction here.
        /// </summary>
        public const Byte FurnaceNorth = 2;
        public const Byte FurnaceSouth = 3;
        public const Byte FurnaceWest = 4;
        public const Byte FurnaceEast = 5;

        /// <summary>
        /// Ladder values match the furnace mapping number for number; only the declaration order
        /// differs.
        /// </summary>
        public const Byte LadderWest = 4;
        public const Byte LadderSouth = 3;
        public const Byte LadderNorth = 2;
        public const Byte LadderEast = 5;

        /// <summary>
        /// Torch values 1 to 4 name a wall side and 5 the floor. These are plain values, not flags.
        /// </summary>
        public const Byte TorchOnEastSide = 1;
        public const Byte TorchOnWestSide = 2;
        public const Byte TorchOnSouthSide = 3;
        public const Byte TorchOnNorthSide = 4;
        public const Byte TorchOnFloor = 5;

        /// <summary>
        /// Each vine value is a single bit, so several sides can be set at once; North | East gives
        /// 9. VinesTop (16) lies above the low nibble.
        /// </summary>
        public const Byte VinesNorth = 1;
        public const Byte VinesWest = 2;
        public const Byte VinesSouth = 4;
        public const Byte VinesEast = 8;
        public const Byte VinesTop = 16;

        /// <summary>
        /// Wood axis values step by 4, so they use bits 2 and 3 and leave the two low bits free. 12
        /// sets both the East-West and North-South bits.
        /// </summary>
        public const Byte WoodUpDown = 0;
        public const Byte WoodEastWest = 4;
        public const Byte WoodNorthSouth = 8;
        public const Byte WoodWithOnlyBark = 12;

        /// <summary>
        /// The trapdoor facing order differs from doors: here south is 1 and north is 3.
        /// </summary>
        public const Byte TrapDoorFacingWest = 0;
        public const Byte TrapDoorFacingSouth = 1;
        public const Byte TrapDoorFacingEast = 2;
        public const Byte TrapDoorFacingNorth = 3;
        public const Byte TrapDoorOpen = 4;
        public const Byte TrapDoorTop = 8;

        /// <summary>
        /// Fence gates share the bed facing order, south 0 through east 3, with FenceGateOpen as
        /// bit 2.
        /// </summary>
        public const Byte FenceGateSouth = 0;
        public const Byte FenceGateWest = 1;
        public const Byte FenceGateNorth = 2;
        public const Byte FenceGateEast = 3;
        public const Byte FenceGateOpen = 4;

        /// <summary>
        /// Stair facings take the low two bits and StairsTop is bit 2, so StairsNorth | StairsTop
        /// gives 7.
        /// </summary>
        public const Byte StairsEast = 0;
        public const Byte StairsWest = 1;
        public const Byte StairsSouth = 2;
        public const Byte StairsNorth = 3;
        public const Byte StairsTop = 4;

        /// <summary>
        /// The three slot values are single bits (1, 2, 4) and can be ORed together. The part
        /// values use bits 3 and 4: bottom is 8, central is 16, and side is 24, which sets both.
        /// Read the part by ANDing with BrewingStandPartMask and comparing; testing one bit alone
        /// would take a side part for both bottom and central.
        /// </summary>
        public const Byte BrewingStandSlotPointingEast = 1;
        public const Byte BrewingStandSlotPointingSouthWest = 2;
        public const Byte BrewingStandSlotPointingNorthWest = 4;
        public const Byte BrewingStandBottomPart = 8;
        public const Byte BrewingStandCentralPart = 16;
        public const Byte BrewingStandSidePart = 24;
        public const Byte BrewingStandPartMask = 24;

        /// <summary>
        /// Hay bale axis values are plain alternatives 0 to 2.
        /// </summary>
        public const Byte HayBaleVertical = 0;
        public const Byte HayBaleEastWest = 1;
        public const Byte HayBaleNorthSouth = 2;

        /// <summary>
        /// DoublePlantsDataMask keeps the low three bits and DoublePlantsTopPart is the bit above
        /// them, so data 13 reads as variant 5 in the top half.
        /// </summary>
        public const Byte DoublePlantsTopPart = 8;
        public const Byte DoublePlantsDataMask = 7;

        /// <summary>
        /// The count of eaten cake pieces runs from 0 to 7.
        /// </summary>
        public const Byte ZeroPiecesCakeEaten = 0;
        public const Byte AllPiecesCakeEaten = 7;

        /// <summary>
        /// FireMaxAge fills the low four bits, and FireUp and FireDown are bits 4 and 5 above the
        /// age, so 15 | 16 gives 31.
        /// </summary>
        public const Byte FireMaxAge = 15;
        public const Byte FireUp = 16;
        public const Byte FireDown = 32;

        /// <summary>
        /// Beacon parts are single bits: 1, 2 and 4.
        /// </summary>
        public const Byte BeaconBottomPart = 1;
        public const Byte BeaconCentralPart = 2;
        public const Byte BeaconExternalPart = 4;

        /// <summary>
        /// Flower pot contents are plain values 0 to 13, with 0 meaning an empty pot.
        /// </summary>
        public const Byte EmptyFlowerPot = 0;
        public const Byte PoppyFlowerPot = 1;
        public const Byte DandelionFlowerPot = 2;
        public const Byte OakSaplingFlowerPot = 3;
        public const Byte SpruceSaplingFlowerPot = 4;
        public const Byte BirchSaplingFlowerPot = 5;
        public const Byte JungleSaplingFlowerPot = 6;
        public const Byte RedMushroomFlowerPot = 7;
        public const Byte BrownMushroomFlowerPot = 8;
        public const Byte CactusFlowerPot = 9;
        public const Byte DeadBushFlowerPot = 10;
        public const Byte FernFlowerPot = 11;
        public const Byte AcaciaSaplingFlowerPot = 12;
        public const Byte DarkOakSaplingFlowerPot = 13;

        /// <summary>
        /// Quartz kinds are plain values, and the three pillar values give the pillar's axis.
        /// </summary>
        public const Byte QuartzBlock = 0;
        public const Byte ChiseledQuartz = 1;
        public const Byte PillarQuartzVertical = 2;
        public const Byte PillarQuartzNorthSouth = 3;
        public const Byte PillarQuartzEastWest = 4;

        /// <summary>
        /// Anvil direction uses the two low bits and the damage values are the next two bits, so
        /// SlightlyDamagedAnvil | AnvilEastWest gives 5.
        /// </summary>
        public const Byte AnvilNorthSouth = 0;
        public const Byte AnvilEastWest = 1;
        public const Byte AnvilSouthNorth = 2;
        public const Byte AnvilWestEast = 3;
        public const Byte SlightlyDamagedAnvil = 4;
        public const Byte VeryDamagedAnvil = 8;

        /// <summary>
        /// The power level ranges from 0 to 15. Each side has two bits: the lower bit alone (1, 4,
        /// 16, 64) is a flat connection, and the Upwards value sets both bits of the pair (3, 12,
        /// 48, 192).
        /// </summary>
        public const Byte RedstoneWireMaxPowerLevel = 15;
        public const Byte RedstoneWireConnectNorth = 1;
        public const Byte RedstoneWireConnectUpwardsNorth = 3;
        public const Byte RedstoneWireConnectSouth = 4;
        public const Byte RedstoneWireConnectUpwardsSouth = 12;
        public const Byte RedstoneWireConnectEast = 16;
        public const Byte RedstoneWireConnectUpwardsEast = 48;
        public const Byte RedstoneWireConnectWest = 64;
        public const Byte RedstoneWireConnectUpwardsWest = 192;

        /// <summary>
        /// 170 is binary 10101010, the upper bit of every side's pair, so ANDing keeps only the
        /// upward parts. North upwards plus South flat is 3 | 4 = 7, and 7 &amp; 170 = 2.
        /// </summary>
        public const Byte RedstoneWireConnectUpwardsMask = 170;

        /// <summary>
        /// Lever placements 0 to 7 fill the low three bits and LeverActivated is bit 3, so an
        /// active lever facing north is 11.
        /// </summary>
        public const Byte LeverFacingBottomEast = 0;
        public const Byte LeverFacingEast = 1;
        public const Byte LeverFacingWest = 2;
        public const Byte LeverFacingNorth = 3;
        public const Byte LeverFacingSouth = 4;
        public const Byte LeverFacingTopSouth = 5;
        public const Byte LeverFacingTopEast = 6;
        public const Byte LeverFacingBottomSouth = 7;
        public const Byte LeverActivated = 8;

        public const Byte PressurePlateActivated = 1;
        
        /// <summary>
        /// Button facings 0 to 5 and ButtonActivated (8) use the same split as levers.
        /// </summary>
        public const Byte ButtonFacingDown = 0;
        public const Byte ButtonFacingEast = 1;
        public const Byte ButtonFacingWest = 2;
        public const Byte ButtonFacingNorth = 3;
        public const Byte ButtonFacingSouth = 4;
        public const Byte ButtonFacingUp = 5;
        public const Byte ButtonActivated = 8;

        /// <summary>
        /// Hook facing sits in the low two bits, which TripwireHookDirectionMask extracts.
        /// Connected (4) and Activated (8) are flags above it, so 13 &amp; 3 gives 1, west.
        /// </summary>
        public const Byte TripwireHookFacingNorth = 0;
        public const Byte TripwireHookFacingWest = 1;
        public const Byte TripwireHookFacingSouth = 2;
        public const Byte TripwireHookFacingEast = 3;
        public const Byte TripwireHookConnected = 4;
        public const Byte TripwireHookActivated = 8;
        public const Byte TripwireHookDirectionMask = 3;

        /// <summary>
        /// Each tripwire value is a single bit, so the states and the four side bits (16 to 128)
        /// combine freely.
        /// </summary>
        public const Byte TripwireActivated = 1;
        public const Byte TripwireAttached = 4;
        public const Byte TripwireDisarmed = 8;
        public const Byte TripwireNorth = 16;
        public const Byte TripwireSouth = 32;
        public const Byte TripwireEast = 64;
        public const Byte TripwireWest = 128;

        /// <summary>
        /// Dispenser facings 0 to 5 take the low three bits and DispenserActivated is bit 3.
        /// </summary>
        public const Byte DispenserFacingDown = 0;
        public const Byte DispenserFacingUp = 1;
        public const Byte DispenserFacingSouth = 2;
        public const Byte DispenserFacingNorth = 3;
        public const Byte DispenserFacingWest = 4;
        public const Byte DispenserFacingEast = 5;
        public const Byte DispenserActivated = 8;

        /// <summary>
        /// The snow layer height tops out at 7.
        /// </summary>
        public const Byte SnowPlateMaxHeight = 7;
    }
}
