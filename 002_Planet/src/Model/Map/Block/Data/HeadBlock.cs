/*
 * Mob head block that keys all per-variant data by metadata. A dictionary maps each HeadMetadata
 * value to a HeadInfos record that holds a localization key and six texture names. RegisterTexture
 * and UpdateLocalization fill in each record's atlas rects and display name, and GetFace and
 * GetName then read them by the metadata byte.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class HeadBlock : DirectionalBlock
	{
		private readonly Dictionary<short, HeadInfos> _itemHeadInfos;

		public HeadBlock(byte id, BlockMaterial material)
			: base(id, material)
		{
			// The keys are the HeadMetadata values 0, 2 and 4. GetFace and GetName index this
			// dictionary directly, so any other metadata throws KeyNotFoundException.
			_itemHeadInfos = new Dictionary<short, HeadInfos>
			{
				{ (int)HeadMetadata.ZombieHead, new HeadInfos(LangResources.Items.ZombieHead, "zombie_head_left", "zombie_head_face", "zombie_head_top", "zombie_head_right", "zombie_head_back", "zombie_head_bottom")},
				{ (int)HeadMetadata.SkeletonHead, new HeadInfos(LangResources.Items.SkeletonHead, "skeleton_head_left", "skeleton_head_face", "skeleton_head_top", "skeleton_head_right", "skeleton_head_back", "skeleton_head_bottom")},
				{ (int)HeadMetadata.Creeper, new HeadInfos(LangResources.Items.CreeperHead, "creeper_head_left", "creeper_head_face", "creeper_head_top", "creeper_head_right", "creeper_head_back", "creeper_head_bottom")}
			};
		}

		public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
		{
			// Refuses placement whatever side or position is given.
			return false;
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0x0)
		{
			// The face goes through TransformFace with dir before the lookup, so the texture
			// picked depends on both the face and the head's direction.
			face = TransformFace(face, dir);
			switch (face)
			{
				case CubeFace.Left:
					return _itemHeadInfos[metadata].TextureLeft;
				case CubeFace.Front:
					return _itemHeadInfos[metadata].TextureFace;
				case CubeFace.Top:
					return _itemHeadInfos[metadata].TextureTop;
				case CubeFace.Right:
					return _itemHeadInfos[metadata].TextureRight;
				case CubeFace.Back:
					return _itemHeadInfos[metadata].TextureBack;
				case CubeFace.Bottom:
					return _itemHeadInfos[metadata].TextureBottom;
				default:
					// Any face outside the six listed cases falls back to the face texture.
					return _itemHeadInfos[metadata].TextureFace;
			}
		}

		public override string GetName(byte metadata = 0x0)
		{
			// Name stays null until UpdateLocalization has run on this instance.
			return _itemHeadInfos[metadata].Name;
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			// Resolves each stored texture name to an atlas rect; until this runs, the Texture
			// properties hold default rects.
			foreach (var headInfos in _itemHeadInfos.Values)
			{
				headInfos.TextureLeft = atlasResources.GetBlockTextureRect(headInfos.TextureLeftName);
				headInfos.TextureFace = atlasResources.GetBlockTextureRect(headInfos.TextureFaceName);
				headInfos.TextureTop = atlasResources.GetBlockTextureRect(headInfos.TextureTopName);
				headInfos.TextureRight = atlasResources.GetBlockTextureRect(headInfos.TextureRightName);
				headInfos.TextureBack = atlasResources.GetBlockTextureRect(headInfos.TextureBackName);
				headInfos.TextureBottom = atlasResources.GetBlockTextureRect(headInfos.TextureBottomName);
			}
		}

		public override void UpdateLocalization()
		{
			foreach (var headInfos in _itemHeadInfos.Values)
			{
				// Looks up the key in the Items string file; repeated calls replace the earlier
				// name.
				headInfos.Name = LangResources.Get(headInfos.LocalizationKey, LangResources.Items.FileName);
			}
		}

		/// <summary>
		/// Values are the metadata bytes that select each head.
		/// </summary>
		public enum HeadMetadata : short
		{
			ZombieHead = 2,
			SkeletonHead = 0,
			Creeper = 4,
		}

		/// <summary>
		/// Mutable per-variant record. Its key and texture names are fixed at construction, while
		/// the rects and Name are assigned later by the block.
		/// </summary>
		private class HeadInfos
		{
			public string LocalizationKey { get; private set; }

			public string Name { get; set; }

			public Rect TextureBack { get; set; }
			public string TextureBackName { get; private set; }

			public Rect TextureBottom { get; set; }
			public string TextureBottomName { get; private set; }

			public Rect TextureFace { get; set; }
			public string TextureFaceName { get; private set; }

			public Rect TextureLeft { get; set; }
			public string TextureLeftName { get; private set; }

			public Rect TextureRight { get; set; }
			public string TextureRightName { get; private set; }

			public Rect TextureTop { get; set; }
			public string TextureTopName { get; private set; }

			public HeadInfos(string localizationKey, string textureLeftName, string textureFaceName, string textureTopName, string textureRightName, string textureBackName, string textureBottomName)
			{
				LocalizationKey = localizationKey;
				TextureLeftName = textureLeftName;
				TextureFaceName = textureFaceName;
				TextureTopName = textureTopName;
				TextureRightName = textureRightName;
				TextureBackName = textureBackName;
				TextureBottomName = textureBottomName;
			}
		}
	}
}
