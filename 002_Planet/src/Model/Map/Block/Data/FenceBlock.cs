/*
 * Builds a fence post whose selection and collision boxes grow toward neighbors it connects to.
 * CheckNeighborBlock decides for each side whether a neighbor connects, GetSize adds length for
 * each connected side, and GetSelectedBoundingBox moves the box's low corner for left and back
 * connections. GetCollisionBoundingBoxes then raises that box. RegisterTexture derives the post,
 * side and top rects from one wood texture, and InitBuilder takes the shared vertex list from the
 * fence builder.
 */
namespace Planet.Model.Map.Block.Data
{
    using UnityEngine;

    using Atlas;
    using Builder;
    using Material;
    using Enums;
    using Tools;
    using Tools.Map;

    /// <summary>
    /// Класс блока забор.
    /// </summary>
    public class FenceBlock : Block
    {
        /// <summary>
        /// Collision boxes are this much taller than selection boxes, e.g. a top at y 1 becomes
        /// 1.12.
        /// </summary>
        private const float CollisionAddHeight = 0.12f;

        /// <summary>
        /// Текстура блока забора.
        /// </summary>
        private Rect _textureFence;

        /// <summary>
        /// Текстура блока предмета (выкинутого блока).
        /// </summary>
        private Rect _textureItem;

        /// <summary>
        /// Текстура боковушки забора.
        /// </summary>
        private Rect _textureSideFence;

        /// <summary>
        /// Текстура верхушки забора.
        /// </summary>
        private Rect _textureTopFence;

        /// <summary>
        /// A lone post: a quarter block wide on x and z and full height, placed from 0.375 to 0.625
        /// on both axes.
        /// </summary>
        protected override Vector3 DefaultSize
        {
            get
            {
                return new Vector3(0.25f, 1, 0.25f);
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="FenceBlock"/>
        /// </summary>
        /// <param name="id">Id блока.</param>
        public FenceBlock(byte id) : base(id, BlockMaterial.Wood)
        {
            this.IsCube = false;

            this.IsTransparent = true;

            this.LightOpacity = 0;
        }

        /// <summary>
        /// Проверяет смежный блок (может ли существовать текущий).
        /// </summary>
        /// <param name="position">Позиция блока.</param>
        /// <param name="direction">Направление, с которым нужно проверить.</param>
        /// <returns>True, допускающий нахождение блока, в противном случае - false.</returns>
        public bool CheckNeighborBlock(Vector3i position, Vector3i direction)
        {
            var neighborData = this.Map.GetBlockData(position + direction);
            var neighborBlock = this.Map.GetBlock(neighborData.Id);

            // Gate connections depend on the gate's facing. Bit 4, the open flag that
            // FenceGateBlock toggles, is masked off so open and closed gates connect the same way.
            if (neighborBlock != null && neighborBlock.ItemCategory == ItemCategory.FenceGates)
            {
                switch (neighborData.Metadata & ~4)
                {
                    // Facings 0 and 2 accept fences to the left or right, and facings 1 and 3 to
                    // the front or back; other metadata values fall through to the general rule.
                    case 0:
                    case 2:
                        return direction != Vector3i.Forward && direction != Vector3i.Back;
                    case 1:
                    case 3:
                        return direction != Vector3i.Right && direction != Vector3i.Left;
                }
            }

            // Otherwise a neighbor connects if it is solid and not transparent, or if it is
            // another fence, but stairs never connect. An empty or unknown cell (a null block)
            // never connects.
            if (neighborBlock != null && (neighborBlock.IsSolid && !neighborBlock.IsTransparent || neighborBlock.ItemCategory == ItemCategory.Fences))
                return neighborBlock.ItemCategory != ItemCategory.Stairs;

            return false;
        }

        /// <inheritdoc />
        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // The selection box already reflects connections, so collision follows the fence's
            // arms as well as the post.
            var bounds = GetSelectedBoundingBox(position, metadata);
            bounds.max += Vector3.up * CollisionAddHeight;

            return new[] { bounds };
        }

        /// <inheritdoc />
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // столбики
            if (face == CubeFace.Left || face == CubeFace.Right || face == CubeFace.Front || face == CubeFace.Back)
                return _textureFence;

            // верхушка
            if (face == CubeFace.Top || face == CubeFace.Bottom)
                return _textureTopFence;

            // Reached only for a face value outside the six handled above.
            return _textureFence;
        }

        /// <inheritdoc />
        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            // превью (боковая грань)
            return face == CubeFace.Left ? _textureFence : _textureItem;
        }

        /// <inheritdoc />
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // The post's low corner. A left neighbor pulls x to 0 and a back neighbor pulls z to
            // 0, while right and front connections only lengthen the box through GetSize.
            Vector3 boundPoint1 = new Vector3(0.375f, 0, 0.375f);

            // пропусказ центра для соединения в одно целое забор
            if (this.CheckNeighborBlock(position, Vector3i.Left))
                boundPoint1 = new Vector3(0, 0, boundPoint1.z);

            if (this.CheckNeighborBlock(position, Vector3i.Back))
                boundPoint1 = new Vector3(boundPoint1.x, 0, 0);

            // размер вычисляется на основе смежных блоков
            var boundPoint2 = boundPoint1 + this.GetSize(position);

            var bounds = new Bounds();
            // E.g. with neighbors only on the left and right, x min is 0 and size x is 0.25 +
            // 0.375 + 0.375 = 1, so x spans 0 to 1; with a right neighbor only, x spans 0.375 to
            // 1.
            bounds.SetMinMax(boundPoint1 + position, boundPoint2 + position);

            return bounds;
        }

        /// <summary>
        /// Возвращает грани столбика забора.
        /// </summary>
        /// <returns>Грани столбика забора.</returns>
        public Rect GetSideFace()
        {
            return _textureSideFence;
        }

        /// <inheritdoc />
        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
        {
            // задание начальных данных
            byte result = (byte)(initResult | 0x0000000F);

            // The low four bits are forced on before the base call adds its own.
            result = base.GetVisibleFaces(blockData, worldPos, out vertexCount, result);

            // определение количества вершин
            vertexCount = 152;

            // The vertex count from the base call has been replaced by the fixed 152 used for
            // fence geometry.
            return result;
        }

        /// <inheritdoc />
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            this.BlockBuilder = blockBuilderFactory.CreateFenceBuilder();
            // The block shares the builder's vertex list.
            this.Vertices = this.BlockBuilder.Vertices;
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // Post rects come from the wood texture named by replacing "fence" in the texture
            // name, while the dropped-item rect uses the unchanged name.
            string texture = this.TextureName.Replace("fence", "wood");
            this._textureFence = atlasResources.GetBlockTextureRect(texture).Scale(0.2f, 1f);
            this._textureSideFence = atlasResources.GetBlockTextureRect(texture).Scale(0.2f, 0.4f);
            this._textureTopFence = atlasResources.GetBlockTextureRect(texture).Scale(0.2f, 0.2f).Translate(1f, 1f);
            this._textureItem = atlasResources.GetBlockTextureRect(this.TextureName);
        }

        /// <summary>
        /// Рассчитывает размер на основе смежных блоков.
        /// </summary>
        /// <param name="position">Позиция блока.</param>
        /// <returns>Рассчитанный размер.</returns>
        private Vector3 GetSize(Vector3i position)
        {
            Vector3 add = Vector3.zero;

            // Steps through four sides at 0, 90, 180 and 270, mapped to right, back, left and
            // forward.
            for (int i = 0; i < 360; i += 90)
            {
                var dir = Vector3i.Zero;
                switch (i)
                {
                    case 0:
                        dir = Vector3i.Right;
                        break;
                    case 90:
                        dir = Vector3i.Back;
                        break;
                    case 180:
                        dir = Vector3i.Left;
                        break;
                    case 270:
                        dir = Vector3i.Forward;
                        break;
                }

                // Each connected side adds 0.375 along its axis, so connections on both sides of
                // one axis give 0.25 + 0.75 = 1.
                if (this.CheckNeighborBlock(position, dir))
                {
                    switch (i)
                    {
                        case 0:
                        case 180:
                            add += new Vector3(0.375f, 0, 0);
                            break;
                        case 90:
                        case 270:
                            add += new Vector3(0, 0, 0.375f);
                            break;
                    }
                }
            }

            return this.DefaultSize + add;
        }
    }
}
