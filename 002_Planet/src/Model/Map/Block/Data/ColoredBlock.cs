/*
 * Base for blocks with sixteen colour variants selected by metadata. Subclasses fill BlockKeys,
 * which UpdateLocalization turns into display names.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Material;
using UnityEngine;
namespace Planet.Model.Map.Block.Data
{
	public class ColoredBlock:Block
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
		protected ColoredBlock(byte id,BlockMaterial material):base(id,material)
		{
		}
		public override Color GetColor(byte metaData)
		{
			// Metadata that IsValidMetadata rejects falls back to white here and to the first name
			// in GetName.
			return (!this.IsValidMetadata(metaData))?Color.white:BlockColors.GetColor((int)metaData);
		}
		public override string GetName(byte metadata=(byte)0)
		{
			return (!this.IsValidMetadata(metadata))?this._blockNames[0]:this._blockNames[(int)metadata];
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
