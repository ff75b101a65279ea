using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Elements;
using UnityEngine;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A block falling as an entity (sand, gravel): a 0.98 box under gravity, drawn with the mesh
    /// of the block its metadata names.
    /// </summary>
    public class FallingBlockEntity : MapEntity, IFallingBlockEntity
    {
        private readonly IBlockSet _blockSet;

        public FallingBlockEntity(IMap map, IBlockSet blockSet) : base(map)
        {
            _blockSet = blockSet;
            IsGravity = true;
        }

        public override float Height
        {
            get { return 0.98f; }
        }

        public override float Width
        {
            get { return 0.98f; }
        }

        /// <summary>
        /// Builds the mesh of the block and metadata packed in blockTdl and gives the renderer its
        /// materials; an unknown block gives an empty mesh.
        /// </summary>
        public Mesh ReplaceBlockToEntity(MeshRenderer meshRenderer, int blockTdl)
        {
            var mesh = new Mesh();
            var block = _blockSet[TDLBlockParser.ExtractType(blockTdl)];
            if (block == null)
            {
                return mesh;
            }

            var meshData = block.BuildTool(TDLBlockParser.ExtractData(blockTdl));
            meshData.ToMesh(mesh, meshRenderer);
            meshData.Dispose();
            return mesh;
        }
    }
}
