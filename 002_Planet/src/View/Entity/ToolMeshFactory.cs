/*
 * Loads every tool mesh once, at construction, and serves them by tool type. Bow, fishing rod and
 * crossbow stages are separate meshes inside the same asset, picked by index from LoadAll. A type
 * with no entry yields null.
 */
using System.Collections.Generic;
using Planet.Enums;
using UnityEngine;
using Zenjector.Impl;

namespace Planet.View.Entity
{
	public class ToolMeshFactory : IToolMeshFactory
	{
		private readonly Dictionary<ToolType, Mesh> _weaponsMesh;

		public Mesh this[ToolType type]
		{
			get
			{
				Mesh mesh;
				// TryGetValue leaves mesh null for an unknown type, so callers must handle null.
				_weaponsMesh.TryGetValue(type, out mesh);
				return mesh;
			}
		}

		public ToolMeshFactory()
		{
			var meshDictionary = new Dictionary<ToolType, Mesh>();
			// Each type is added once; Dictionary.Add throws if a key repeats.
			meshDictionary.Add(ToolType.Sword, Resources.Load<Mesh>("Weapon/sword"));
			meshDictionary.Add(ToolType.Axe, Resources.Load<Mesh>("Weapon/axe"));
			meshDictionary.Add(ToolType.PickAxe, Resources.Load<Mesh>("Weapon/pickaxe"));
			meshDictionary.Add(ToolType.Shovel, Resources.Load<Mesh>("Weapon/shovel"));
			meshDictionary.Add(ToolType.Hoe, Resources.Load<Mesh>("Weapon/hoe"));
			meshDictionary.Add(ToolType.Bow, Resources.Load<Mesh>("Weapon/bow"));
			// LoadAll returns every mesh at the path, and indexes 1 to 3 pick the drawing stages.
			// It throws if the asset holds fewer meshes.
			meshDictionary.Add(ToolType.BowStepOne, Resources.LoadAll<Mesh>("Weapon/bow")[1]);
			meshDictionary.Add(ToolType.BowStepTwo, Resources.LoadAll<Mesh>("Weapon/bow")[2]);
			meshDictionary.Add(ToolType.BowStepThree, Resources.LoadAll<Mesh>("Weapon/bow")[3]);
			// The fishing rod has no plain Load entry: index 0 is the idle rod and index 1 is the
			// cast rod.
			meshDictionary.Add(ToolType.FishingRod, Resources.LoadAll<Mesh>("Weapon/fishing_rod")[0]);
			meshDictionary.Add(ToolType.FishingRodCast, Resources.LoadAll<Mesh>("Weapon/fishing_rod")[1]);
			meshDictionary.Add(ToolType.Crossbow, Resources.Load<Mesh>("Weapon/crossbow"));
			meshDictionary.Add(ToolType.CrossbowStep1, Resources.LoadAll<Mesh>("Weapon/crossbow")[1]);
			meshDictionary.Add(ToolType.CrossbowStep2, Resources.LoadAll<Mesh>("Weapon/crossbow")[2]);
			meshDictionary.Add(ToolType.CrossbowStep3, Resources.LoadAll<Mesh>("Weapon/crossbow")[3]);
			// Index 4 of the crossbow asset is the loaded state, so that asset needs at least five
			// meshes.
			meshDictionary.Add(ToolType.ChargedCrossbow, Resources.LoadAll<Mesh>("Weapon/crossbow")[4]);
			
			_weaponsMesh = meshDictionary;
		}
	}
}
