/*
 * Turns a Texture2D, or a Rect within it, into IMeshData. The four overloads optionally add a
 * thickness and an outline vertex-reuse flag. In those thick variants the atlas parameter defaults
 * to null.
 */
using Planet.Model.Atlas;
using Planet.Model.Map;
using UnityEngine;

namespace Planet.Model.Environment
{
	public interface ITextureMeshCreator
	{
		IMeshData TextureToMeshData(Texture2D texture, IAtlas atlas);
		IMeshData TextureToMeshData(Texture2D texture, Rect rect, IAtlas atlas);
		IMeshData TextureToMeshData(Texture2D texture, float thickness, bool outlineReuseVerts, IAtlas atlas = null);
		IMeshData TextureToMeshData(Texture2D texture, Rect rect, float thickness, bool outlineReuseVerts, IAtlas atlas = null);
	}
}
