/*
 * A map entity that swaps a block for an entity mesh. It takes a MeshRenderer and an int block
 * value and returns the Mesh.
 */
using UnityEngine;

namespace Planet.Model.Entity
{
	public interface IFallingBlockEntity : IMapEntity, IEntity
	{
		Mesh ReplaceBlockToEntity(MeshRenderer meshRenderer, int blockTdl);
	}
}
