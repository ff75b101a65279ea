/*
 * Jukebox block that shows the jukebox_top texture on its top face and the music_block texture on
 * the other five faces, bottom included.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
	public class JukeBoxBlock : ContainerBlock
	{
		private UnityEngine.Rect _jukeboxSide;
		private UnityEngine.Rect _jukeboxTop;

		public JukeBoxBlock(byte id)
			: base(id, BlockMaterial.Wood)
		{
		}

		public override UnityEngine.Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0x0)
		{
			if (face == CubeFace.Top)
				return _jukeboxTop;

			return _jukeboxSide;
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_jukeboxSide = atlasResources.GetBlockTextureRect("music_block");
			_jukeboxTop = atlasResources.GetBlockTextureRect("jukebox_top");
		}
	}
}
