/*
 * Configures the single-player server for creative play. It overrides only the survival flag and
 * the game type, and passes each of its 35 dependencies straight to SingleplayerServer in the
 * order received.
 */
using Planet.Controller;
using Planet.Controller.Environment;
using Planet.Controller.Map;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Food;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Service.Collision;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.SinglePlayer;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Service.Singleplayer.MobGenerator;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.Singleplayer.UpdateBlockService;
using Planet.Service.Singleplayer.Weather;
using Planet.Service.Tools;

namespace Planet.Service.Singleplayer
{
    public class CreativeSingleplayerServer : SingleplayerServer
    {
        /// <summary>
        /// Always false for this server; what the flag switches is decided in the
        /// SingleplayerServer base.
        /// </summary>
        protected override bool IsSurvival
        {
            get { return false; }
        }

        protected override GameType Type
        {
            // Reports GameType.SingleplayerCreative to the base.
            get { return GameType.SingleplayerCreative; }
        }

        /// <summary>
        /// The body is empty, and all setup happens in the base constructor. Because the arguments
        /// are positional, a new base dependency must be added both to this parameter list and to
        /// the base call in the matching position. Services such as the bed, food and status-effect
        /// ones are required here only because the base takes them.
        /// </summary>
        public CreativeSingleplayerServer(
            IProcessActionService processActionService,
            IProcessEventService processEventService,
            IOptionsService optionsService,
            IMap map,
            ISingleplayerChunkEventService singleplayerChunkEventService,
            IItemStackFactory itemStackFactory,
            IThreadController threadController,
            IMapController mapController,
            IMobGeneratorService mobGeneratorService,
            INbtFileService nbtFileService,
            ISingleplayerChunkProvider singleplayerChunkProvider,
            ISingleplayerPlayerFactory singleplayerPlayerFactory,
            ITileEntityService tileEntityService,
            IEntityPhysicsService entityPhysicsService,
            ITickBlocksService tickBlocksService,
            IAccount account,
            ISingleplayerEntityFactory singleplayerEntityFactory,
            IMapSeedHolder mapSeedHolder,
            IProcessFactory<IBaseActionProcess> processFactory,
            IEnvironmentController environmentController,
            IMapGenerator mapGenerator,
            IPersistEntityService persistEntityService, 
            IAutoSaver autoSaver,
            IProcessFactory<IMobGenerator> mobGeneratorFactory,
            IBedService bedService,
            IBlockDecoratorSet blockDecoratorSet,
            ISingleplayerFoodService foodService,
            IStatusEffectService statusEffectService,
            IExplosionService explosionService,
            ISplashService splashService,
            IWeatherService weatherService,
            IUpdateBlockService updateBlockService,
            IToolsService toolsService,
            ISingleplayerCollisionBlockService collisionBlockService,
            ISingleplayerPutBlockService putBlockService)
            : base(processActionService,
                   processEventService,
                   optionsService,
                   map,
                   singleplayerChunkEventService,
                   itemStackFactory,
                   threadController,
                   mapController,
                   mobGeneratorService,
                   nbtFileService,
                   singleplayerChunkProvider,
                   singleplayerPlayerFactory,
                   tileEntityService,
                   entityPhysicsService,
                   tickBlocksService,
                   account, 
                   singleplayerEntityFactory,
                   mapSeedHolder, 
                   processFactory,
                   environmentController,
                   mapGenerator,
                   persistEntityService,
                   autoSaver,
                   mobGeneratorFactory,
                   bedService,
                   blockDecoratorSet,
                   foodService,
                   statusEffectService,
                   explosionService,
                   splashService,
                   weatherService,
                   updateBlockService,
                   toolsService,
                   collisionBlockService, 
                   putBlockService)
        { }
    }
}
