/*
 * Iron bars pane that shows full, half-width or slim strips of one atlas texture. GetTexture
 * chooses by face and by which neighbours connect, while GetFace uses a simpler full-or-slim
 * split.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class IronBars : CrossPaneBlock
	{
		private Rect _halfTexture;
		private Rect _slimTexture;
		private Rect _texture;

		public IronBars(byte id, BlockMaterial material)
			: base(id, material)
		{
			IsTransparent = true;
			LightOpacity = 0;
		}

		public override Vector2 GetCrashParticleFace(byte metaData = 0)
		{
			// A random value in [0, 0.1) minus ParticleFaceAdjustFactor, clamped to [0,
			// MaxParticleFaceOffsetX], is added to the front preview face's x.
			var tmpX = Mathf.Clamp((float)Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, 0, MaxParticleFaceOffsetX);
			var tmpY = Mathf.Clamp((float)Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, 0, MaxParticleFaceOffsetY);
			return new Vector2(GetPreviewFace(CubeFace.Front, metaData).x + tmpX, GetPreviewFace(CubeFace.Front, metaData).y + tmpY);
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0x0)
		{
			// Relies on CubeFace ordering: every face declared up to Back gets the full texture.
			if (face <= CubeFace.Back)
				return _texture;

			return _slimTexture;
		}

		public override Rect GetTexture(CubeFace face, CrossPaneNeighbor neighbor)
		{
			if (face != CubeFace.Front && face != CubeFace.Back)
				return _slimTexture;

			// No neighbours or all four show the full texture, and a single neighbour shows the
			// half texture.
			if (neighbor.Count == 0 || neighbor.Count == 4)
				return _texture;
			if (neighbor.Count == 1)
				return _halfTexture;

			// With a north–south pair, Front shows half and Back shows full; an east–west pair is
			// the reverse. Two adjacent neighbours show half.
			if ((face == CubeFace.Front && neighbor.North + neighbor.South == 2)
				|| (face == CubeFace.Back && neighbor.West + neighbor.East == 2))
				return _halfTexture;
			if ((face == CubeFace.Back && neighbor.North + neighbor.South == 2)
				|| (face == CubeFace.Front && neighbor.West + neighbor.East == 2))
				return _texture;

			if (neighbor.North + neighbor.West == 2 ||
			    neighbor.West + neighbor.South == 2 ||
			    neighbor.South + neighbor.East == 2 ||
			    neighbor.East + neighbor.North == 2)
				return _halfTexture;

			return _texture;
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_texture = atlasResources.GetBlockTextureRect(TextureName);
			_halfTexture = EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), 0.5f, 1);
			// The slim rect is the texture scaled to ThicknessBlock width, then shifted by 14
			// along x.
			_slimTexture = EnhancedMath.Translate(EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), ThicknessBlock, 1), 14, 0);
		}
	}
}
