/*
 * Declares how an IAtlas is built for a given AtlasType from any number of materials.
 */
using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Atlas
{
	public interface IAtlasFactory
	{
		IAtlas CreateAtlas(AtlasType atlasType, params Material[] materials);
	}
}
