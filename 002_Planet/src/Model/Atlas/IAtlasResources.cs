/*
 * Declares the lookup for rendering resources. Fixed atlases and materials are read-only
 * properties. Methods resolve an atlas, material, texture rect or skin texture from a block, atlas
 * type, name or index. SetTexturePack takes a TexturePack, and two unload methods sit beside the
 * two skin getters.
 */
using Planet.Model.Map.Block;
using Planet.Model.Options;
using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Atlas
{
	public interface IAtlasResources
	{
		Material BlockItemsMaterial
		{
			get;
		}
		IAtlas BlockParticlesAtlas
		{
			get;
		}
		IAtlas EatingParticlesAtlas
		{
			get;
		}
		IAtlas FireAtlas
		{
			get;
		}
		IAtlas HandAtlas
		{
			get;
		}
		IAtlas LavaAtlas
		{
			get;
		}
		IAtlas LavaFlowAtlas
		{
			get;
		}
		Material MoonPhaseMaterial
		{
			get;
		}
		Material NGUIMaterial
		{
			get;
		}
		Material NGUIOpaqueMaterial
		{
			get;
		}
		IAtlas OpaqueAtlas
		{
			get;
		}
		IAtlas ToolArmorAtlas
		{
			get;
		}
		IAtlas TranslucentAtlas
		{
			get;
		}
		Material TranslucentBlockItemsMaterial
		{
			get;
		}
		IAtlas TransparentAtlas
		{
			get;
		}
		Material TransparentBlockItemsMaterial
		{
			get;
		}
		IAtlas WaterAtlas
		{
			get;
		}
		IAtlas WaterFlowAtlas
		{
			get;
		}
		IAtlas GetAtlas(Block block);
		Rect GetBlockTextureRect(string name);
		Material GetGrayscaledMaterialsByAtlasType(AtlasType atlasType);
		/// <summary>
		/// lod defaults to 0, so a caller that omits it asks for the level-0 material of that atlas
		/// type.
		/// </summary>
		Material GetMaterialByAtlasType(AtlasType atlasType, int lod = 0);
		/// <summary>
		/// Mob skins are keyed by mob name plus an integer skin index. Player skins are keyed by
		/// skin pack name plus a name.
		/// </summary>
		Texture GetMobSkinTexture(string mobName, int skinIndex);
		Texture GetPlayerSkinTexture(string skinPackName, string name);
		Rect GetToolArmorTextureRect(string name);
		/// <summary>
		/// Takes the whole TexturePack at once; the contract offers no way to change a single
		/// atlas.
		/// </summary>
		void SetTexturePack(TexturePack texturePack);
		void UnloadMobSkinTextures();
		void UnloadPlayerSkinTextures();
	}
}
