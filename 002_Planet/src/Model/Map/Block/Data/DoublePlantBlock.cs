/*
 * Models a two-cell plant whose lower and upper halves are separate map entries of the same block.
 * Bit 0x8 of the metadata tells them apart: it is clear for the lower half and set for the upper
 * half. The low three bits pick the plant type, which indexes names and textures. DependentPut
 * writes the upper half when a lower half is placed, and BreakBlock and OnNeighborBlockChange
 * remove the partner half so a lone half does not remain. RegisterTexture must run before GetFace
 * or GetPreviewFace return real rects, and UpdateLocalization must run before GetName returns
 * anything but null.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Builder;
    using Material;
    using Service.Map;
    using Enums;
    using Tools;
    using Tools.Map;
    using UnityEngine;

    /// <summary>
    /// Блок растений размером в 2 блока.
    /// </summary>
    public class DoublePlantBlock : PlantBlock
    {
        /// <summary>
        /// Типы двойных растений.
        /// </summary>
        public enum DoublePlantMetadata
        {
            Sunflower,
            Lilac,
            Tallgrass,
            Fern,
            Rose,
            Peony
        }

        /// <summary>
        /// Типы двойных растений для идентификации.
        /// </summary>
        public static string[] DoublePlantTypes =
        {
            LangResources.Blocks.Sunflower,
            LangResources.Blocks.Lilac,
            LangResources.Blocks.DoubleTallgrass,
            LangResources.Blocks.LargeFern,
            LangResources.Blocks.RoseBush,
            LangResources.Blocks.Peony
        };

        /// <summary>
        /// Названия двойных растений.
        /// </summary>
        public static string[] DoublePlantNames = new string[DoublePlantTypes.Length];

        /// <summary>
        /// Текстуры верхнего и нижнего блоков растений.
        /// </summary>
        private static readonly string[] TextureNames =
        {
            "double_plant_sunflower",
            "double_plant_syringa",
            "double_plant_grass",
            "double_plant_fern",
            "double_plant_rose",
            "double_plant_paeonia"
        };

        /// <summary>
        /// Биомный сервис для доступа к цветам биома.
        /// </summary>
        private readonly IBiomeColorService _biomeColorService;

        /// <summary>
        /// Added to the preview face position in GetCrashParticleFace, which shifts the atlas point
        /// that break particles use.
        /// </summary>
        private readonly Vector2 _particleFaceOffset = new Vector2(0.0125f, 0.015f);

        /// <summary>
        /// Row 0 holds the lower-half rects and row 1 the upper-half rects. Columns follow
        /// TextureNames order, which matches the DoublePlantMetadata order, so column 4 is the
        /// rose.
        /// </summary>
        private readonly Rect[,] _textures =
            new Rect[2, DoublePlantTypes.Length];

        /// <summary>
        /// Текстура нижнего блока подсолнуха.
        /// </summary>
        private Rect _sunflowerBackTexture;

        /// <summary>
        /// Текстура верхнего блока подсолнуха.
        /// </summary>
        private Rect _sunflowerFrontTexture;

        /// <summary>
        /// The biome color service is kept only for GetColor, which uses it to tint the grass and
        /// fern variants.
        /// </summary>
        public DoublePlantBlock(byte id, BlockMaterial material, IBiomeColorService biomeColorService) : base(id, material)
        {
            _biomeColorService = biomeColorService;
        }

        /// <inheritdoc />
        public override int SubBlocksCount
        {
            get
            {
                // Six variants, one per entry in DoublePlantTypes; UpdateLocalization loops up to
                // this count.
                return DoublePlantTypes.Length;
            }
        }

        /// <summary>
        /// Сломать блок.
        /// </summary>
        /// <param name="blockProcessService">Сервис блоков.</param>
        /// <param name="position">Позиция блока.</param>
        /// <param name="particlesLight">Значение интенсивности для света частиц.</param>
        /// <param name="sendEvent">Будет отправлено событие или нет.</param>
        public override void BreakBlock(IBlocksProcessService blockProcessService, Vector3i position, float? particlesLight = default(float?), bool sendEvent = true)
        {
            // проверка на соответствие блока карте и блоку данных
            if (!ReferenceEquals(Map.GetBlock(position), this))
                return;

            // The half is read from this cell's own metadata before anything is removed, because
            // the removal clears that metadata.
            var metadata = Map.GetBlockData(position).Data;
            var isBottom = IsBottomBlock(metadata);

            // Events go out only for the lower half. This removal reports them when this cell is
            // the lower half, and the partner removal below reports them when the partner is, so
            // at most one of the two removals sends events even with sendEvent true.
            blockProcessService.RemoveBlockData(position, isBottom & sendEvent, isBottom & sendEvent);

            // на основе типа доп. блока установить направление
            var additionalBlockPosition = isBottom ? position + Vector3i.Up : position + Vector3i.Down;

            // блок является двойным растением?
            if (ReferenceEquals(Map.GetBlock(additionalBlockPosition), this))
            {
                // удаление дополнительного блока
                blockProcessService.RemoveBlockData(
                    additionalBlockPosition, !isBottom & sendEvent, !isBottom & sendEvent);
            }
        }

        /// <inheritdoc />
        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // The cell above the placement target must be empty to hold the upper half.
            var destination = hitPosition + (Vector3i)side + Vector3i.Up;

            // проверка верхний блок
            if (!Map.GetBlockData(destination).IsEmpty)
                return false;

            // проверка блока ниже.
            destination = hitPosition + (Vector3i)side + Vector3i.Down;

            // The block under the target must have id 2, 3 or 60, and the base checks must pass as
            // well.
            var blockId = Map.GetBlockData(destination).Id;

            return base.CanBePlaced(side, hitPosition) &&
                   (blockId == 2 || blockId == 3 ||
                    blockId == 60);
        }

        public override void DependentPut(IBlocksProcessService blockProcessService, byte blockData, Vector3i blockPos)
        {
            // Only a lower half spawns its partner. Putting an upper half directly returns here
            // and also skips the base call.
            if (!(IsBottomBlock(blockData))) return;

            // The upper half keeps the same type with bit 0x8 set, e.g. lower data 1 becomes 9,
            // and is placed one cell up without events.
            blockProcessService.PutBlockData(
                Id, (byte)(blockData | 0x8), blockPos + Vector3i.Up, false, false);

            base.DependentPut(blockProcessService, blockData, blockPos);
        }

        /// <inheritdoc />
        public override Color GetColor(byte metadata)
        {
            // The raw metadata is compared, so only the values 2 and 3 take the default grass
            // color. Every other value, including those with bit 0x8 set, goes to the base color.
            if (metadata == (byte)DoublePlantMetadata.Tallgrass || metadata == (byte)DoublePlantMetadata.Fern)
                return _biomeColorService.GetDefaultGrassColor();

            return base.GetColor(metadata);
        }

        /// <summary>
        /// Возвращает текстуру грани для блочной пыли при разрушении блока.
        /// </summary>
        /// <param name="metaData">Метаданные.</param>
        /// <returns>Смещение для текстуры блочной пыли.</returns>
        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            // Uses the left preview face, so the particles come from the same rect as the item
            // preview.
            return this.GetPreviewFace(CubeFace.Left, metaData).position + _particleFaceOffset;
        }

        /// <inheritdoc />
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Keeps only the type bits; the half is still read from the unmasked metadata below.
            var cleanedMetadata = this.CleanMedatada(metadata);
            if (cleanedMetadata == (byte)DoublePlantMetadata.Sunflower)
            {
                // The sunflower's top and bottom faces use the front and back rects in either
                // half; its other faces fall through to the row lookup.
                if (face == CubeFace.Top)
                    return _sunflowerFrontTexture;

                if (face == CubeFace.Bottom)
                    return _sunflowerBackTexture;
            }

            // For metadata 12 the type is 4 and bit 0x8 is set, so row 1, column 4 is returned.
            if (IsBottomBlock(metadata))
                return _textures[0, cleanedMetadata];

            return _textures[1, cleanedMetadata];
        }

        /// <inheritdoc />
        public override string GetName(byte metadata = 0)
        {
            // Masking with 0x7 gives both halves of a plant the same name.
            return DoublePlantNames[CleanMedatada(metadata)];
        }

        /// <inheritdoc />
        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            var cleanedMetadata = CleanMedatada(metaData);
            // Previews always use the upper-half rect, except type 0, which uses the sunflower
            // front rect.
            if (cleanedMetadata == 0)
                return _sunflowerFrontTexture;

            return _textures[1, cleanedMetadata];
        }

        /// <inheritdoc />
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var bounds = new Bounds();
            // For an upper half the box runs from one cell below up to the top of this cell, so it
            // covers the whole plant; e.g. at y 5 it spans y 4 to 6.
            if ((metadata & 0x8) == 8)
            {
                bounds.SetMinMax(Vector3.down + position, Vector3.one + position);
                return bounds;
            }

            // For a lower half the box runs from this cell up two cells, e.g. from y 5 to y 7.
            bounds.SetMinMax(Vector3.zero + position, new Vector3(1, 2, 1) + position);
            return bounds;
        }

        /// <inheritdoc />
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            this.BlockBuilder = blockBuilderFactory.CreateDoublePlantsBuilder();
        }

        public override bool IsReplaceable(byte metadata)
        {
            // Only the grass and fern types (2 and 3, in either half) can be replaced, and only
            // when the base class also allows it.
            var cleanedMetadata = metadata & ~0x8;

            return (cleanedMetadata == 2 || cleanedMetadata == 3) &&
                   base.IsReplaceable(metadata);
        }

        /// <inheritdoc />
        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position, Vector3i direction)
        {
            // проверка на переключение между верхний/нижний блоки
            if (direction != Vector3i.Up && direction != Vector3i.Down)
                return;

            // получение дополнительных данных блока
            var data = this.Map.GetBlockData(position.X, position.Y, position.Z);
            // Here position is the cell that changed and position + direction is the plant half
            // beside it. That half is broken without events when the changed cell became empty (id
            // 0), became fluid, or no longer holds its partner half.
            if (data.Id == 0 || data.IsFluid || this.NeedRemoveDependentBlock(position, direction))
                this.BreakBlock(blockProcessService, position + direction, sendEvent: false);
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (var i = 0; i < TextureNames.Length; i++)
            {
                // Each base name is joined with the _bottom and _top suffixes to fill both rows in
                // the same column.
                _textures[0, i] = atlasResources.GetBlockTextureRect(TextureNames[i] + "_bottom");
                _textures[1, i] = atlasResources.GetBlockTextureRect(TextureNames[i] + "_top");
            }

            _sunflowerFrontTexture = atlasResources.GetBlockTextureRect("double_plant_sunflower_front");
            _sunflowerBackTexture = atlasResources.GetBlockTextureRect("double_plant_sunflower_back");
        }

        public override void UpdateLocalization()
        {
            for (int i = 0; i < this.SubBlocksCount; i++)
            {
                // Fills the shared static name array, so every instance sees the latest
                // localization.
                DoublePlantNames[i] = LangResources.Get(DoublePlantTypes[i], "Blocks");
            }
        }

        /// <summary>
        /// Освобождает метаданные содержащихся типов двойных растений.
        /// </summary>
        /// <param name="metadata">Метаданные.</param>
        /// <returns>Освобожденные метаданные.</returns>
        private byte CleanMedatada(byte metadata)
        {
            // Keeps the three type bits: e.g. 13 (binary 1101) gives 5, the peony, while its bit
            // 0x8 marks the upper half.
            return (byte)(metadata & 0x7);
        }

        /// <summary>
        /// Проверяет, является ли блок начальным блоком.
        /// </summary>
        /// <param name="metadata">Метаданные блока.</param>
        /// <returns>True если является, в противном случае - false.</returns>
        private bool IsBottomBlock(byte metadata)
        {
            // A clear bit 0x8 means a lower half, so plain type values 0 to 7 are all lower
            // halves.
            return (metadata & 0x8) == 0;
        }

        /// <summary>
        /// Требуется удалить текущий блок?
        /// </summary>
        /// <param name="position">Позиция блока.</param>
        /// <param name="direction">Направление.</param>
        /// <returns>Значения true - необходимо удалить, в противном случае false.</returns>
        private bool NeedRemoveDependentBlock(Vector3i position, Vector3i direction)
        {
            var data = this.Map.GetBlockData(position);
            var dependentData = this.Map.GetBlockData(position + direction);

            // True when the changed cell no longer holds this block while the half beside it needs
            // its partner there. That is either a lower half just below the changed cell or an
            // upper half just above it.
            return data.Id != this.Id &&
                ((direction == Vector3i.Down && this.IsBottomBlock(dependentData.Metadata)) || 
                (direction == Vector3i.Up && !this.IsBottomBlock(dependentData.Metadata)));
        }
    }
}
