/*
 * Models a fence gate whose metadata keeps the facing in its low two bits (0 south, 1 west, 2
 * north, 3 east) and an open flag in bit 4. GetMetadata and GetDirection convert between facing
 * and bits. GetSize and GetOffset turn the facing into a thin, centered panel used for selection
 * and collision. OnBlockActivated toggles the open flag, first turning the gate toward the player
 * when it opens. GetVisibleFaces and IsNearWall add face bits based on the block above and on
 * cobblestone walls at the gate's ends.
 */
namespace Planet.Model.Map.Block.Data
{
    using UnityEngine;

    using Atlas;
    using Builder;
    using Enums;
    using Material;
    using Tools;
    using Tools.Map;
    using Service.Map;

    /// <summary>
    /// Класс блока калитки забора.
    /// </summary>
    public class FenceGateBlock : Block
    {
        /// <summary>
        /// Added to the top of a closed gate's collision box, e.g. a top at y 1 becomes 1.12.
        /// </summary>
        private const float CollisionAddHeight = 0.12f;

        /// <summary>
        /// Текстура блока калитки забора.
        /// </summary>
        private Rect _textureFenceGate;

        /// <summary>
        /// Текстура блока предмета (выкинутого блока).
        /// </summary>
        private Rect _textureItem;

        /// <summary>
        /// Текстура боковушки калитки забора.
        /// </summary>
        private Rect _textureSideFenceGate;

        /// <summary>
        /// Текстура верхушки калитки забора.
        /// </summary>
        private Rect _textureTopFenceGate;

        /// <summary>
        /// Panel size for the south and north facings; GetSize swaps x and z for east and west.
        /// </summary>
        protected override Vector3 DefaultSize
        {
            get
            {
                return new Vector3(1, 1f, 0.125f);
            }
        }

        public override bool IsInteractive
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="FenceGateBlock"/>
        /// </summary>
        /// <param name="id">id блока.</param>
        public FenceGateBlock(byte id) : base(id, BlockMaterial.Wood)
        {
            this.IsCube = false;

            this.IsTransparent = true;

            this.LightOpacity = 0;
        }

        /// <inheritdoc />
        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // The cell under the placement target must have a solid material.
            var destination = hitPosition + (Vector3i)side + Vector3i.Down;

            return base.CanBePlaced(side, hitPosition) &&
                this.Map.GetBlockMaterial(destination.X, destination.Y, destination.Z).IsSolid;
        }

        /// <inheritdoc />
        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // An open gate (bit 4 set) has no collision boxes, so it can be walked through.
            if ((metadata & 4) == 4)
                return new Bounds[0];

            var bounds = GetSelectedBoundingBox(position, metadata);
            bounds.max += Vector3.up * CollisionAddHeight;

            return new[] { bounds };
        }

        /// <inheritdoc />
        public override CardinalDirections GetDirection(int direction)
        {
            // Masking with 3 drops the open flag and any higher bits, so every value lands in one
            // of the four cases and the final return is never reached.
            switch (direction & 3)
            {
                case 0:
                    return CardinalDirections.South;
                case 2:
                    return CardinalDirections.North;
                case 1:
                    return CardinalDirections.West;
                case 3:
                    return CardinalDirections.East;
            }

            return CardinalDirections.North;
        }

        /// <inheritdoc />
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // столбики
            if (face == CubeFace.Left || face == CubeFace.Right || face == CubeFace.Front || face == CubeFace.Back)
                return _textureFenceGate;

            // верхушка
            if (face == CubeFace.Top || face == CubeFace.Bottom)
                return _textureTopFenceGate;

            return _textureFenceGate;
        }

        /// <inheritdoc />
        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            BlockMetadata metadata = new BlockMetadata();

            // Inverse of GetDirection. Any direction other than the four listed leaves DataLo as
            // the new instance holds it.
            switch (direction)
            {
                case CardinalDirections.East:
                    metadata.DataLo = 3;
                    break;
                case CardinalDirections.West:
                    metadata.DataLo = 1;
                    break;
                case CardinalDirections.South:
                    metadata.DataLo = 0;
                    break;
                case CardinalDirections.North:
                    metadata.DataLo = 2;
                    break;
            }

            return metadata;
        }

        /// <inheritdoc />
        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            // превью (боковая грань)
            return face == CubeFace.Left ? _textureFenceGate : _textureItem;
        }

        /// <inheritdoc />
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // The offset centers the panel in the cell: e.g. for a south facing, size (1, 1,
            // 0.125) and offset (0, 0, 0.4375) give z from 0.4375 to 0.5625.
            var boundPoint1 = (Vector3)position + this.GetOffset(metadata);
            var boundPoint2 = boundPoint1 + this.GetSize(metadata);

            var bounds = new Bounds();
            bounds.SetMinMax(boundPoint1, boundPoint2);

            return bounds;
        }

        /// <summary>
        /// Возвращает грани столбика калитки забора.
        /// </summary>
        /// <returns>Грани столбика калитки забора.</returns>
        public Rect GetSideFace()
        {
            return _textureSideFenceGate;
        }

        /// <inheritdoc />
        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
        {
            // задание начальных данных
            byte result = (byte)(initResult | 0x0000000F);

            result = base.GetVisibleFaces(blockData, worldPos, out vertexCount, result);

            // Bit 0x20 is always added after the base call, and bit 0x10 is added when a block
            // with this id sits above or a cobblestone wall is at either end.
            result = (byte)(result | 0x20);
            if (this.Map.GetBlockData(worldPos + Vector3i.Up).Id == Id || IsNearWall(worldPos, blockData.Metadata))
                result = (byte)(result | 0x10);

            // определение количества вершин
            vertexCount = 160;

            // The base vertex count has been replaced by the fixed 160 used for gate geometry.
            return result;
        }

        /// <inheritdoc />
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            this.BlockBuilder = blockBuilderFactory.CreateFenceGateBuilder();
            // The block shares the builder's vertex list.
            this.Vertices = this.BlockBuilder.Vertices;
        }

        /// <summary>
        /// Проверяет, находится ли калитка забора рядом с булыжниковой стеной.
        /// </summary>
        /// <param name="position">Позиция блока.</param>
        /// <param name="metaData">Метаданные блока.</param>
        /// <returns>True, если рядом есть стена, в противном случае - false.</returns>
        public bool IsNearWall(Vector3i position, byte metaData = 0)
        {
            Vector3i dir = Vector3i.Zero;
            // The open flag is masked off. Facings 1 and 3 look forward and back, facings 0 and 2
            // look right and left, and any other value leaves dir at zero, so both checks read the
            // gate's own cell.
            int cleanedData = metaData & ~4;
            switch (cleanedData)
            {
                case 1:
                case 3:
                    dir = Vector3i.Forward;
                    break;
                case 0:
                case 2:
                    dir = Vector3i.Right;
                    break;
            }

            var neighborPosition = position + dir;
            var neighborBlock = this.Map.GetBlock(neighborPosition.X, neighborPosition.Y, neighborPosition.Z);

            // случай, когда справа булыжниковая стена
            if (neighborBlock != null && neighborBlock.ItemCategory == ItemCategory.CobbleStoneWall)
                return true;

            // ... или слева
            neighborPosition = position - dir;
            neighborBlock = this.Map.GetBlock(neighborPosition.X, neighborPosition.Y, neighborPosition.Z);

            // A wall on either side is enough to return true.
            return neighborBlock != null && neighborBlock.ItemCategory == ItemCategory.CobbleStoneWall;
        }

        /// <inheritdoc />
        public override Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position, BlockData blockData, CardinalDirections playerDirection, string text)
        {
            // Если следует открыть калитку забора, то делаем это через соответствующий метод
            if ((blockData.Metadata & 4) == 0)
            {
                // The gate may turn toward the player only while it is closed, that is, when it is
                // about to open.
                var blockDir = this.GetDirection(blockData.Metadata);

                // если направления блока не равно направлению игрока, то вычисляем сторону смещения по инверсии последнего
                if (playerDirection != CardinalDirections.None && blockDir.Inverse() == playerDirection)
                {
                    // Clears the current facing bits and sets those of the inverse facing; e.g.
                    // metadata 1 with an inverse whose DataLo is 3 gives 1 & ~1 = 0, then 0 | 3 =
                    // 3.
                    var data = blockData.Data &
                               ~this.GetMetadata(blockDir, position).DataLo;
                    blockData.Data = (byte)(data | this.GetMetadata(blockDir.Inverse(), position).DataLo);
                }
            }

            // XOR flips the open flag either way, so 3 becomes 7 on opening and 7 becomes 3 on
            // closing. The result is written back without events and the position is returned.
            blockData.Data = (byte)(blockData.Data ^ 0x4);
            blocksProcessService.PutBlockData(blockData.Id, blockData.Data, position, false, false);
            return position;
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // Rects come from the wood texture named by replacing "fence_gate" in the texture
            // name. The panel is scaled to 0.75 in height instead of the fence's full height, and
            // the item rect keeps the original name.
            var texture = this.TextureName.Replace("fence_gate", "wood");

            this._textureFenceGate = atlasResources.GetBlockTextureRect(texture).Scale(0.2f, 0.75f);
            this._textureSideFenceGate = atlasResources.GetBlockTextureRect(texture).Scale(0.2f, 0.3f);
            this._textureTopFenceGate = atlasResources.GetBlockTextureRect(texture).Scale(0.2f, 0.2f).Translate(1f, 1f);
            this._textureItem = atlasResources.GetBlockTextureRect(this.TextureName);
        }

        /// <summary>
        /// Рассчитывает смещение нахождения калитки забора на основе метаданных. 
        /// </summary>
        /// <param name="metaData">Метаданные блока.</param>
        /// <returns>Рассчитанное смещение.</returns>
        private Vector3 GetOffset(byte metaData)
        {
            // Centers the panel by leaving half the unused width on each side, e.g. 0.5 - 0.125 /
            // 2 = 0.4375.
            return new Vector3(0.5f - this.GetSize(metaData).x / 2, 0, 0.5f - this.GetSize(metaData).z / 2);
        }

        /// <summary>
        /// Рассчитывает размер блока калитки забора на основе метаданных.
        /// </summary>
        /// <param name="metaData">Метаданные блока.</param>
        /// <returns>Рассчитанный размер.</returns>
        private Vector3 GetSize(byte metaData)
        {
            var dir = this.GetDirection(metaData);
            // East and west facings turn the panel so that it lies along z.
            return dir == CardinalDirections.East || dir == CardinalDirections.West ? new Vector3(0.125f, 1, 1) : this.DefaultSize;
        }
    }
}
