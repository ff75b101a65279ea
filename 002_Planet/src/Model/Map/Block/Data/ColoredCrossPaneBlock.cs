/*
 * Pane counterpart of ColoredBlock: sixteen metadata variants with localized names, a white or
 * first-name fallback on invalid metadata, and always transparent.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using UnityEngine;
namespace Planet.Model.Map.Block.Data
{
	public class ColoredCrossPaneBlock:CrossPaneBlock
	{
		public override int SubBlocksCount
		{
			get
			{
				return this.BlockKeys.Length;
			}
		}
		private readonly string[] _blockNames=new string[16];
		protected string[] BlockKeys=new string[16];
		protected ColoredCrossPaneBlock(byte id,BlockMaterial material):base(id,material)
		{
			IsTransparent=true;
		}
		public override Color GetColor(byte metaData)
		{
			return (!this.IsValidMetadata(metaData))?Color.white:BlockColors.GetColor((int)metaData);
		}
		public override string GetName(byte metadata=(byte)0)
		{
			return (!this.IsValidMetadata(metadata))?this._blockNames[0]:this._blockNames[(int)metadata];
		}
		public override Rect GetTexture(CubeFace face,CrossPaneNeighbor neighbor)
		{
			// Ignores the neighbour layout and passes the default direction and metadata, so every
			// pane shape uses one rectangle; only GetColor varies with metadata here.
			return GetFace(face);
		}
		public override void UpdateLocalization()
		{
			for(int i=0;i<this._blockNames.Length;i++)
			{
				this._blockNames[i]=LangResources.Get(this.BlockKeys[i],"Blocks");
			}
		}
	}
}
