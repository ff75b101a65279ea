/*
 * Adds worn armor to an armed mob view. Each inventory update copies slots 1 to 4 into a list
 * whose index is cast to ArmorType. Enabling equipment walks that list, shows the ArmorModel group
 * of each worn type and textures it from the tool-armor atlas by its material. Some ids are shown
 * as a separate head item with its own mesh instead of armor models. Initialize fills the
 * armor-model dictionary before the base runs, and the equipment, highlight and tint code all read
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Audio;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using static Planet.Model.Map.Item.Data.ArmorMaterial;
using Planet.Model.Options;
using Planet.Tools.Extensions;
using Planet.View.Entity.Interpolation;
using Planet.View.Game.Toolbox.ArmorWindow.Components;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using EnumExtensions = Planet.Tools.Extensions.EnumExtensions;
using Item = Planet.Model.Map.Item.Item;

namespace Planet.View.Entity
{
  public abstract class ArmoredMobEntityView : ArmedMobEntityView, IArmoredMobEntityView
  {
    #region Static
    /// <summary>
    /// Upper bound of the slot loop: slot 0 is the hand item handled by the base, so slots 1 to 4
    /// are read as armor.
    /// </summary>
    private const int MaxInventoryItemCount = 5;

    #endregion

    #region Readonly fields

    /// <summary>
    /// Index i holds the item for (ArmorType)i.
    /// </summary>
    private readonly List<pItem> _armorInventory = new List<pItem>();
    /// <summary>
    /// Maps each armor type to every model that shows it, for example the chest plate together with
    /// both arms.
    /// </summary>
    private readonly Dictionary<ArmorType, ArmorModel[]> _armorModels;

    #endregion

    #region Private fields

    /// <summary>
    /// True when at least one armor slot was non-empty at the last WearArmor; InitArmorLight does
    /// nothing while it is false.
    /// </summary>
    private bool _armored;

    /// <summary>
    /// Id of the head item whose mesh was last built; it is passed back when the head item is
    /// hidden.
    /// </summary>
    private int _lastHeadItem;

    #endregion

    #region Constructor

    protected ArmoredMobEntityView(
      TestableGameObject obj, IMobEntity modelEntity, IEntityMovementInterpolator movementInterpolator,
      IUnityEventService eventService, IItemSet itemSet, IAtlasResources atlasResources,
      IToolMeshFactory toolMeshFactory, IAudio audio, IOptions options)
      : base(obj, modelEntity, movementInterpolator, eventService, itemSet, atlasResources, toolMeshFactory, audio, options)
    {
      _armorModels = new Dictionary<ArmorType, ArmorModel[]>(new EnumExtensions.ArmorTypeComparer());
    }

    #endregion

    #region Properties

    protected abstract ArmorModel ChestPlate { get; }

    protected abstract ArmorModel Helmet { get; }
    
    protected abstract ArmorModel LArm { get; }

    protected abstract ArmorModel LBoot { get; }

    protected abstract ArmorModel LLeggings { get; }

    protected abstract MeshFilter PumpkinFilter { get; }

    protected abstract ArmorModel PumpkinHead { get; }

    protected abstract MeshRenderer PumpkinRenderer { get; }

    protected abstract ArmorModel RArm { get; }

    protected abstract ArmorModel RBoot { get; }

    protected abstract ArmorModel RLeggings { get; }

    #endregion

    #region Mob methods

    public override void Initialize(pMapEntity mapEntity)
    {
      // Dictionary.Add throws on a duplicate key, so the models are registered once, and this
      // happens before base initialization runs.
      InitializeArmor();
      base.Initialize(mapEntity);
    }

    public override void SetColor(Color color)
    {
      base.SetColor(color);
      InitArmorLight();
    }

    public override void SetHighlight(bool state, float size)
    {
      base.SetHighlight(state, size);
      // Only worn types switch shader; the outline color is set to red in both states.
      if (_armorInventory.Count == 0) return;
      for (int i = 0; i < _armorInventory.Count; i++)
        if (_armorInventory[i].type != 0)
        {
          // Relies on (ArmorType)i being one of the four keys added in InitializeArmor.
          ArmorModel[] armorModels = _armorModels[(ArmorType)i];
          for (int j = 0; j < armorModels.Length; j++)
          {
            armorModels[j].Shader = state ? OutlineShader : DefaultShader;
            armorModels[j].SetOutlineColor(Color.red);
          }
        }
    }

    #endregion

    #region Methods

    protected override void DisableEquipment(bool weapon = true, bool armor = true)
    {
      base.DisableEquipment(weapon, armor);
      // When armor is false, as on an empty-hand inventory update, the worn armor stays as it is.
      if (!armor) return;

      // The head item is hidden only if it is currently shown; after that every armor model is
      // deactivated.
      if (PumpkinHead.Obj.activeSelf) PutOnHeadItem(false, _lastHeadItem);
      foreach (var armorModel in _armorModels)
        foreach (var model in armorModel.Value)
          model.Obj.SetActive(false);
    }

    protected override void EnableEquipment()
    {
      // Armor is worn before the base shows the weapon.
      WearArmor(true);
      base.EnableEquipment();
    }

    protected override void UpdateInventory(List<pItemStack> items)
    {
      _armorInventory.Clear();
      // Reads slots 1 to 4, padding missing or null slots with an empty item so each
      // armor type always has an entry.
      for (int i = 1; i < MaxInventoryItemCount; i++)
        _armorInventory.Add(items.Count <= i || items[i].item == null ? new pItem() : items[i].item);

      base.UpdateInventory(items);
    }
    #endregion

    #region Private methods

    private void ChangeArmor(ArmorType armorType, int armorId, bool renderersEnabled, short metadata)
    {
      var textureRect = Rect.zero;
      bool render = false;
      // Ids 86 and 397 are shown as the head item; render stays false, so the armor models of this
      // slot's type are hidden and given a zero texture rect.
      switch (armorId)
      {
        case 86:
          PutOnHeadItem(renderersEnabled, 86);
          break;
        
        case 397:
          PutOnHeadItem(renderersEnabled, 397, metadata);
          break;
        
        case 0: // без брони
          if (armorType == ArmorType.Helmet) PutOnHeadItem(false, _lastHeadItem);
          break;
        
        default:
          // Any other id is shown when renderersEnabled is true. An id that isn't an ItemArmor
          // gets the Unknown material rect, while an ItemArmor gets its own material rect and its
          // Type replaces the slot's type.
          render = renderersEnabled;
          var armorItem = ItemSet[armorId] as ItemArmor;
          if (armorItem == null)
          {
            textureRect =
              AtlasResources.GetToolArmorTextureRect(ArmorMaterialType.Unknown.FastToString());
          }
          else
          {
            textureRect = AtlasResources.GetToolArmorTextureRect(armorItem.Material.Type.FastToString());
            armorType = armorItem.Type;
          }

          // A real helmet hides any head item.
          if (armorType == ArmorType.Helmet) PutOnHeadItem(false, _lastHeadItem);
          break;
      }

      // Whichever type was chosen, all of its models get the same visibility and texture rect.
      ArmorModel[] armorModels = _armorModels[armorType];
      for (var i = 0; i < armorModels.Length; i++)
      {
        armorModels[i].Obj.SetActive(render);
        armorModels[i].SetMaterial(textureRect);
      }
    }

    private void InitArmorLight()
    {
      if (!_armored) return;
      PumpkinHead.SetColor(Color);
      foreach (var keyValue in _armorModels)
        foreach (var armorModel in keyValue.Value)
          armorModel.SetColor(Color);
    }

    private void InitializeArmor()
    {
      _armorModels.Add(ArmorType.Helmet, new[] { Helmet });
      _armorModels.Add(ArmorType.ChestPlate, new[] { ChestPlate, LArm, RArm });
      _armorModels.Add(ArmorType.Leggins, new[] { LLeggings, RLeggings });
      _armorModels.Add(ArmorType.Boots, new[] { LBoot, RBoot });
    }

    private void PutOnHeadItem(bool isPutOn, int id, short metadata = 0)
    {
      // The head object's visibility follows isPutOn, and hiding returns at once.
      PumpkinHead.Obj.SetActive(isPutOn);
      if (!isPutOn) return;

      PumpkinRenderer.material = AtlasResources.TransparentAtlas.Material;
      PumpkinHead.Shader = Helmet.Shader;
      PumpkinHead.SetColor(Color);
      Item item = ItemSet[id];

      // The mesh is built and _lastHeadItem recorded only while the filter has no shared mesh;
      // later calls keep the mesh already there.
      if (PumpkinFilter.sharedMesh != null) return;
      Mesh mesh = item.BuildMesh(metadata);
      PumpkinFilter.sharedMesh = mesh;
      _lastHeadItem = id;
    }

    private void WearArmor(bool renderersEnabled)
    {
      // Nothing happens until the first inventory update has filled the list.
      if (_armorInventory.Count == 0) return;

      _armored = false;
      for (int i = 0; i < _armorInventory.Count; i++)
      {
        // Any single non-empty slot marks the mob as armored.
        if (_armorInventory[i].type != 0) _armored = true;

        ChangeArmor((ArmorType)i, _armorInventory[i].type, renderersEnabled, (short)_armorInventory[i].metadata);
      }

      InitArmorLight();
    }

    #endregion
  }
}
