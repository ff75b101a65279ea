using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Entity;
using Planet.View.Shared.PlayerIcon;
using UnityEngine;
using Zenjector;
using ArmorMaterialType = Planet.Model.Map.Item.Data.ArmorMaterial.ArmorMaterialType;
using Zenjector.Impl;

namespace Planet.View.Game.Toolbox.ArmorWindow.Components
{
	/// <summary>
	/// Player figure that also shows worn armour, a head item (pumpkin or skull), wings and the item
	/// in hand. The atlas resources and the tool mesh factory must be set before anything is worn.
	/// </summary>
	public class ArmorPlayerIcon : PlayerIcon
	{
		[Specify]
		private UIWidget _widget;

		private IAtlasResources _atlasResources;
		private Item _headItem;
		private IToolMeshFactory _toolMeshFactory;

		public ArmorPlayerIcon(TestableGameObject obj, IPlayerBody playerBody) : base(obj, playerBody)
		{
		}

		public Vector2 Size => _widget.GetVector2Scale();

		public void EquipElytra()
		{
			// Wings take the chest slot, so the chest plate models are hidden.
			ShowArmorModels(ArmorType.ChestPlate, false);
			PlayerBody.EquipElytra(true);
		}

		public void RemoveArmor(ArmorType armorType)
		{
			ShowArmorModels(armorType, false);

			// An emptied helmet or chest slot also takes off what was worn there instead of armour.
			if (armorType == ArmorType.Helmet)
			{
				RemoveHeadItem(null);
			}
			else if (armorType == ArmorType.ChestPlate)
			{
				RemoveElytra();
			}
		}

		public void RemoveElytra()
		{
			PlayerBody.EquipElytra(false);
		}

		/// <summary>
		/// Takes off the given head item, or whatever is worn on the head when null is given.
		/// </summary>
		public void RemoveHeadItem(Item item)
		{
			if (item != null && item != _headItem)
			{
				return;
			}

			_headItem = null;
			PlayerBody.EquipHeadItem(null);
		}

		public void SetAtlasResources(IAtlasResources atlasResources)
		{
			_atlasResources = atlasResources;
		}

		/// <summary>
		/// Puts the item in the figure's hand; entry 0 of the item set (air) empties the hand.
		/// Tools are drawn with their shared mesh from the armour atlas, anything else with a mesh
		/// built from the item.
		/// </summary>
		public void SetItem(Item item, short metaData, int? rgb)
		{
			if (item == null || item.Id == 0)
			{
				PlayerBody.ToolGameObject.SetActive(false);
				return;
			}

			PlayerBody.ToolGameObject.SetActive(true);

			if (ToolCollection.Types.ContainsKey(item.Id))
			{
				var uv = _atlasResources.GetToolArmorTextureRect(item.TextureName);
				PlayerBody.ToolFilter.sharedMesh = _toolMeshFactory[ToolCollection.Types[item.Id]];
				PlayerBody.ToolRenderer.material = _atlasResources.ToolArmorAtlas.Material;
				PlayerBody.ToolRenderer.material.mainTextureOffset = new Vector2(uv.xMin, uv.yMin);
				PlayerBody.ToolRenderer.material.mainTextureScale = new Vector2(uv.width, uv.height);
				PlayerBody.ToolGameObject.transform.localRotation = Quaternion.identity;
				PlayerBody.ToolGameObject.transform.localPosition = Vector3.zero;
				PlayerBody.ToolGameObject.transform.localScale = Vector3.one;
				return;
			}

			// Same placement as in the hand of the third person player: flat items are turned and
			// scaled to 0.4, blocks are scaled to 0.2 with a slight yaw.
			var flat = item.InventoryBlockType == InventoryBlockType.Flat;
			PlayerBody.ToolFilter.sharedMesh = item.BuildMesh(metaData, rgb, PlayerBody.ToolRenderer);
			PlayerBody.ToolGameObject.transform.localRotation = flat ? Quaternion.Euler(0f, -90f, -45f) : Quaternion.Euler(0f, -15f, 0f);
			PlayerBody.ToolGameObject.transform.localPosition = flat ? new Vector3(0f, 0f, 0.1f) : Vector3.zero;
			PlayerBody.ToolGameObject.transform.localScale = flat ? Vector3.one * 0.4f : Vector3.one * 0.2f;
		}

		public void SetToolModelFactory(IToolMeshFactory toolMeshFactory)
		{
			_toolMeshFactory = toolMeshFactory;
		}

		public void SetWeapon(ItemStack itemStack)
		{
			SetItem(itemStack.Item, itemStack.ItemDamage, itemStack.RGB);
		}

		/// <summary>
		/// An rgb of 0 draws the armour untinted; any other value is the packed dye colour.
		/// </summary>
		public void WearArmor(ArmorType armorType, ArmorMaterialType materialType, int rgb)
		{
			// Real armour in the helmet or chest slot replaces a head item or wings worn there.
			if (armorType == ArmorType.Helmet)
			{
				RemoveHeadItem(null);
			}
			else if (armorType == ArmorType.ChestPlate)
			{
				RemoveElytra();
			}

			var uv = _atlasResources.GetToolArmorTextureRect(materialType.FastToString());
			var color = rgb == 0 ? (Color32) Color.white : BlockColors.ExtractColor(rgb);

			var models = PlayerBody.ArmorModels[armorType];
			for (var i = 0; i < models.Length; i++)
			{
				models[i].Obj.SetActive(true);
				models[i].SetMaterial(uv);
				models[i].CurrentColor = color;
				models[i].SetColor(color);
			}
		}

		/// <summary>
		/// A head item takes the helmet slot, so the helmet models are hidden while it is worn.
		/// </summary>
		public void WearHeadItem(Item item, short itemDamage)
		{
			ShowArmorModels(ArmorType.Helmet, false);
			_headItem = item;
			PlayerBody.EquipHeadItem(item.BuildMesh(itemDamage, null, null));
		}

		private void ShowArmorModels(ArmorType armorType, bool state)
		{
			var models = PlayerBody.ArmorModels[armorType];
			for (var i = 0; i < models.Length; i++)
			{
				models[i].Obj.SetActive(state);
			}
		}
	}
}
