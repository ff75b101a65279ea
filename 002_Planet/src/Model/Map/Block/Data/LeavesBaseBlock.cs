/*
 * Plain block that passes its id and material straight to Block and adds nothing else.
 */
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class LeavesBaseBlock : Block
	{
		public LeavesBaseBlock(byte id, BlockMaterial material)
			: base(id, material)
		{
		}
	}
}
