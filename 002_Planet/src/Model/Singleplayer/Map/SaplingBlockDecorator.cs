using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Environment;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
    /// <summary>
    /// Sapling: in enough light it now and then grows into the tree of its kind.
    /// </summary>
    public class SaplingBlockDecorator : BlockDecorator, IBlockDynamic
    {
        /// <summary>
        /// The tree each sapling kind grows into, by metadata: oak, spruce, birch, jungle, acacia,
        /// dark oak. The trees take their wood and leaves from the sapling's metadata.
        /// </summary>
        public static readonly DecoratorType[] TreesBiomeTypes =
        {
            DecoratorType.StandardTree,
            DecoratorType.MegaPineTree,
            DecoratorType.Birch,
            DecoratorType.MegaJungle,
            DecoratorType.SavannaTree,
            DecoratorType.CanopyTree
        };

        private const float MinLight = 9f;

        private readonly IDecoratorFactory _decoratorFactory;
        private readonly IMap _map;
        private readonly ISingleplayerPutBlockService _putBlockService;
        private readonly ISunLightService _sunLightService;

        public SaplingBlockDecorator(IMap map, ISingleplayerPutBlockService putBlockService,
            IDecoratorFactory decoratorFactory, ISunLightService sunLightService)
        {
            _map = map;
            _putBlockService = putBlockService;
            _decoratorFactory = decoratorFactory;
            _sunLightService = sunLightService;
        }

        /// <summary>
        /// Below light 9 nothing happens. Otherwise one tick in 7 grows the tree, and the changed
        /// positions are reported.
        /// </summary>
        public IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival)
        {
            var blockData = _map.GetBlockData(pos);
            float light = Mathf.Max(blockData.SkyLight + _sunLightService.LightOffset, blockData.BlockLight);
            if (light < MinLight || Random.Next(0, 7) != 0)
            {
                return null;
            }

            var kind = blockData.Metadata & 7;
            if (kind >= TreesBiomeTypes.Length)
            {
                return null;
            }

            var decorator = _decoratorFactory.CreateDecorator(TreesBiomeTypes[kind]) as GrowingDecorator;
            return decorator == null ? null : decorator.Decorate(_putBlockService, _map, pos, blockData.Metadata);
        }
    }
}
