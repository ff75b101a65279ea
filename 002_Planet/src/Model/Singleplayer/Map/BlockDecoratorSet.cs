/*
 * Builds the lookup from block id or name to the BlockDecorator that gives that block its
 * behaviour and drops. The constructor registers one decorator per listed id through the Add
 * overloads. Each Add binds the decorator to its block from the block set and stores it in a
 * dictionary. When the decorator implements IBlockDynamic, Add also registers it with the tick
 * service. Chained SetDataDrops or SetNoDrop calls then set up each entry's drops, and Release
 * returns the put-block service and mob spawner so the caller can release them in turn.
 */
using Planet.Service.Environment;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.Singleplayer.Weather;
using protocol;
using Planet.Model.Map.Block;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Service.SinglePlayer;
using Planet.Model.Map;
using Planet.Scripts.Model.Singleplayer.Map;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Map
{
    public class BlockDecoratorSet : IBlockDecoratorSet, IReleasable
    {
        #region Block keys

        /// <summary>
        /// Checks the block set first, so an id the block set does not know yields null. A known id
        /// returns its registered decorator. Otherwise it passes the block through SetBlock on the
        /// one shared _defaultBlock and returns what that yields, so every unregistered lookup goes
        /// through the same instance.
        /// </summary>
        public BlockDecorator this[int id]
        {
            get
            {
                var block = _blockSet[id];
                if (block == null)
                    return null;
                return !_blockDict.ContainsKey(id) ? _defaultBlock.SetBlock(block) : _blockDict[id];
            }
        }

        /// <summary>
        /// The decorator of the block the block set knows by this name; null when it knows none.
        /// </summary>
        public BlockDecorator this[string name]
        {
            get
            {
                var block = _blockSet[name];
                // Resolves the name to an id and reuses the id indexer, so named blocks without a
                // registered decorator also fall back to the shared default.
                return block == null ? null : this[block.Id];
            }
        }

        /// <summary>
        /// Keyed by block id and filled only by Add during construction; Dictionary.Add throws
        /// ArgumentException if one id is registered twice.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, BlockDecorator> _blockDict =
            new System.Collections.Generic.Dictionary<int, BlockDecorator>();
        /// <summary>
        /// Fallback for every block the set knows that has no entry in _blockDict.
        /// </summary>
        private readonly BlockDecorator _defaultBlock = new BlockDecorator();
        private readonly IBlockSet _blockSet;
        private readonly IPutBlockMobSpawner _putBlockMobSpawner;
        private readonly ISingleplayerPutBlockService _putBlockService;
        /// <summary>
        /// Used by Add to register decorators that implement IBlockDynamic.
        /// </summary>
        private readonly ITickBlocksService _tickBlocksService;

        #endregion

        /// <summary>
        /// Every id appears once here, since a repeated id would make Dictionary.Add throw and
        /// abort construction. Decorators that take this set receive it while it is still filling,
        /// so any lookup made before the constructor finishes sees only the ids registered so far.
        /// </summary>
        public BlockDecoratorSet(
            IBlockSet blockSet,
            IMap map,
            ISunLightService sunLightService,
            IWeatherService weatherService,
            IDecoratorFactory decoratorFactory,
            ITickBlocksService tickBlocksService,
            ISingleplayerPutBlockService putBlockService,
            IPutBlockMobSpawner putBlockMobSpawner,
            IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntity)
        {
            _blockSet = blockSet;
            _tickBlocksService = tickBlocksService;
            _putBlockService = putBlockService;
            _putBlockMobSpawner = putBlockMobSpawner;

            // Runs before any Add, so the put-block service is given this set while _blockDict is
            // still empty.
            _putBlockService.Initialize(this);

            // Add with only an id registers a plain BlockDecorator, so an entry like this differs
            // from the default only by its drop setting.
            Add(255)
                .SetNoDrop();

            Add(132, new TripwireBlockDecorator(map, putBlockService, this))
                .SetDataDrops(new DropData(287));

            Add(131, new TripwireHookDecorator(map, putBlockService, tickBlocksService, this));

            Add(63)
                .SetDataDrops(new DropData(323));

            Add(68)
                .SetDataDrops(new DropData(323));

            Add(117)
                .SetDataDrops(new DropData(379));

            Add(140)
                .SetDataDrops(new DropData(390));

            Add(118)
                .SetDataDrops(new DropData(380));

            Add(64, new DoorBlockDecorator(map, putBlockService))
                .SetDataDrops(new DropData(324));

            Add(193, new DoorBlockDecorator(map, putBlockService))
                .SetDataDrops(new DropData(427));

            Add(195, new DoorBlockDecorator(map, putBlockService))
                .SetDataDrops(new DropData(429));

            Add(194, new DoorBlockDecorator(map, putBlockService))
                .SetDataDrops(new DropData(428));

            Add(71, new DoorBlockDecorator(map, putBlockService))
                .SetDataDrops(new DropData(330));

            Add(46, new TntBlockDecorator(map, putBlockService));

            Add(97, new BlockDecorator()
                .SetEntityType(pMapEntityType.SILVERFISH));

            Add(60, new FarmlandBlockDecorator(map, weatherService, putBlockService))
                .SetDataDrops(new DropData(3));

            Add(62)
                .SetDataDrops(new DropData(61));

            Add(61)
                .SetDataDrops(new DropData(61));

            // The generic form needs a parameterless constructor, so it suits only decorators that
            // take no services.
            Add<LogBlockDecorator>(17);

            // A one-element count range, so GetRandomCount always returns 2.
            Add(125)
                .SetDataDrops(new DropData(126, 2));

            Add(43)
                .SetDataDrops(new DropData(44, 2));

            Add(47)
                .SetDataDrops(new DropData(340, 3));

            Add(82)
                .SetDataDrops(new DropData(337, 4));

            // The parameterless DropData has Id 0 and count range {0}, so each roll yields a count
            // of 0.
            Add(20)
                .SetDataDrops(new DropData());

            Add(102)
                .SetDataDrops(new DropData());

            // Count range {2, 4}: GetRandomCount calls Random.Next(2, 5) and returns 2, 3 or 4.
            Add(89)
                .SetDataDrops(new DropData(348, 2, 4));

            Add(2)
                .SetDataDrops(new DropData(3));

            Add(110)
                .SetDataDrops(new DropData(3));

            Add(208)
                .SetDataDrops(new DropData(3));

            Add(79)
                .SetDataDrops(new DropData());

            Add(80)
                .SetDataDrops(new DropData(332, 4));

            Add(78)
                .SetDataDrops(new DropData(332, 1, 8));

            Add(1)
                .SetDataDrops(new DropData(4));

            Add<BedBlockDecorator>(26)
                .SetDataDrops(new DropData(355));

            // WaterBlockDecorator treats 9 as its still id, and 9 is registered next as a plain
            // BlockDecorator.
            Add(8, new WaterBlockDecorator(map, tickBlocksService, putBlockService, this))
                .SetDataDrops(new DropData());

            Add<BlockDecorator>(9)
                .SetDataDrops(new DropData());

            Add(10, new LavaBlockDecorator(map, tickBlocksService, putBlockService, this))
                .SetDataDrops(new DropData());

            Add<BlockDecorator>(11)
                .SetDataDrops(new DropData());

            Add(12, new FallingBlockDecorator(map, entityPhysicsService, this));

            // Chains two SetDataDrops calls, passing 90f and 10f as the extra argument; neither
            // DropData has counts or weights, so each rolls a count of 1.
            Add(13, new FallingBlockDecorator(map, entityPhysicsService, this))
                .SetDataDrops(new DropData(13), 90f)
                .SetDataDrops(new DropData(318), 10f);

            Add(16)
                .SetDataDrops(new DropData(263));

            Add(56)
                .SetDataDrops(new DropData(264));

            Add(129)
                .SetDataDrops(new DropData(133));

            Add(21)
                .SetDataDrops(new DropData(351, 4, 8));

            Add(55, new RedstoneWireDecorator(map, putBlockService))
                .SetDataDrops(new DropData(331));

            Add(72, new WoodPressurePlateDecorator(map, putBlockService));

            Add(70, new Planet.Model.Singleplayer.Map.StonePressurePlateDecorator(map, putBlockService));

            Add(152, new RedstoneBlockDecorator(putBlockService));

            Add(73, new RedstoneOreDecorator(map, putBlockService))
                .SetDataDrops(new DropData(331, 4, 5));

            Add(74)
                .SetDataDrops(new DropData(331, 4, 5));

            Add(69, new LeverBlockDecorator(putBlockService));

            Add(96, new TrapDoorBlockDecorator(map, putBlockService));

            Add(167, new TrapDoorBlockDecorator(map, putBlockService));

            Add(107, new FenceGateBlockDecorator(map, putBlockService));

            Add(184, new FenceGateBlockDecorator(map, putBlockService));

            Add(185, new FenceGateBlockDecorator(map, putBlockService));

            Add(183, new FenceGateBlockDecorator(map, putBlockService));

            Add<LadderBlockDecorator>(65)
                .SetDataDrops(new DropData(65));

            Add<LilypadBlockDecorator>(111)
                .SetDataDrops(new DropData(111));

            Add<TorchBlockDecorator>(50)
                .SetDataDrops(new DropData(50));

            Add(76, new RedstoneTorchDecorator(map, putBlockService));

            Add(75, new RedstoneTorchDecorator(map, putBlockService))
                .SetDataDrops(new DropData(76));

            Add(143, new ButtonBlockDecorator(map, putBlockService, entityPhysicsService,
                collisionEntity));

            Add(77, new ButtonBlockDecorator(map, putBlockService, entityPhysicsService,
                collisionEntity));

            Add(23, new DispenserBlockDecorator(map, putBlockService));

            Add(158, new DispenserBlockDecorator(map, putBlockService));

            Add(106, new VinesBlockDecorator(map, putBlockService))
                .SetNoDrop();

            Add(83)
                .SetDataDrops(new DropData(338));

            Add<HugeMushroomBlockDecorator>(100)
                .SetDataDrops(new DropData(40, 0, 3));

            Add<HugeMushroomBlockDecorator>(99)
                .SetDataDrops(new DropData(39, 0, 3));

            // DropData(391) has neither counts nor weights, so it always yields 1; DropData(391,
            // 1, 4) yields 1 to 4.
            Add(141, new CropsBlockDecorator(map, sunLightService, putBlockService, this))
                .SetDataDrops(new DropData(391),
                    new DropData(391, 1, 4));

            Add(32)
                .SetDataDrops(new DropData(280, 0, 2));

            // DropData(295) gets an empty params array, so GetRandomCount takes the weighted path:
            // count 0 with weight 70 or count 1 with weight 30.
            Add<GrassBlockDecorator>(31)
                .SetDataDrops(
                    new DropData(295).Add(0, 70).Add(1, 30),
                    new DropData(435, 0, 1).Add(0, 90).Add(1, 10));

            Add<DoublePlantBlockDecorator>(175)
                .SetDataDrops(
                    new DropData(295).Add(0, 70).Add(1, 30),
                    new DropData(435, 0, 1).Add(0, 90).Add(1, 10));

            // These entries rely on weights alone; the first gives count 1 with weight 5 against
            // count 0 with weight 95.
            Add<LeavesBlockDecorator>(18)
                .SetDataDrops(
                    new DropData(6).Add(0, 95).Add(1, 5),
                    new DropData(6).Add(0, 97.5f).Add(1, 2.5f),
                    new DropData(260).Add(0, 99.5f).Add(1, 0.5f));

            Add(103)
                .SetDataDrops(new DropData(360, 3, 7));

            Add(105, new StemBlockDecorator(map, sunLightService, putBlockService, this,
                    103))
                .SetDataDrops(new DropData(362, 0, 3));

            Add(104, new StemBlockDecorator(map, sunLightService, putBlockService, this,
                    86))
                .SetDataDrops(new DropData(361, 0, 3));

            Add(115, new CropsBlockDecorator(map, sunLightService, putBlockService, this))
                .SetDataDrops(
                    new DropData(372),
                    new DropData(372, 2, 4));

            Add(142, new CropsBlockDecorator(map, sunLightService, putBlockService, this))
                .SetDataDrops(
                    new DropData(392),
                    new DropData(392, 1, 4),
                    new DropData(394).Add(0, 98).Add(1, 2));

            Add(86, new PumpkinBlockDecorator(map, putBlockService, sunLightService, this, putBlockMobSpawner))
                .SetDataDrops(new DropData(86));

            Add(91, new MobSpawnerBlockDecorator(putBlockMobSpawner))
                .SetDataDrops(new DropData(91));

            // DropData(295, 1) always yields 1, DropData(295, 0, 3) yields 0 to 3, and
            // DropData(296) with no counts yields 1.
            Add(59, new CropsBlockDecorator(map, sunLightService, putBlockService, this))
                .SetDataDrops(
                    new DropData(295, 1),
                    new DropData(295, 0, 3),
                    new DropData(296));

            Add(207, new BeetrootBlockDecorator(map, sunLightService, putBlockService, this))
                .SetDataDrops(
                    new DropData(435, 1),
                    new DropData(435, 0, 3),
                    new DropData(434));

            Add(6, new SaplingBlockDecorator(map, putBlockService, decoratorFactory, sunLightService));

            Add(51, new FireBlockDecorator(map, putBlockService, weatherService))
                .SetNoDrop();

            Add(92)
                .SetNoDrop();

            Add(30)
                .SetDataDrops(new DropData(287));
        }

        /// <summary>
        /// Returns the two services rather than releasing anything itself; the explicit casts throw
        /// InvalidCastException if either instance does not implement IReleasable.
        /// </summary>
        public System.Collections.Generic.IList<IReleasable> Release() => new System.Collections.Generic.List<IReleasable>
        {
            (IReleasable)_putBlockService, 
            (IReleasable)_putBlockMobSpawner,
        };

        private BlockDecorator Add(byte id) => Add<BlockDecorator>(id);

        /// <summary>
        /// Creates a T through its parameterless constructor and registers it like a passed-in
        /// decorator.
        /// </summary>
        private BlockDecorator Add<T>(byte id) where T : BlockDecorator, new()
        {
            var blockDecorator = new T();
            return Add(id, blockDecorator);
        }

        /// <summary>
        /// Common path of every registration. It binds the decorator to the block set's block for
        /// this id, stores it under the id widened to int, and registers it with the tick service
        /// when it implements IBlockDynamic. It returns the same decorator so the constructor can
        /// chain drop settings.
        /// </summary>
        private BlockDecorator Add(byte id, BlockDecorator blockDecorator)
        {
            blockDecorator.SetBlock(_blockSet[id]);
            _blockDict.Add(id, blockDecorator);
            var dynamic = blockDecorator as IBlockDynamic;
            if (dynamic != null)
            {
                _tickBlocksService.RegisterDynamicBlock(id, dynamic);
            }
            return blockDecorator;
        }
    }
}
