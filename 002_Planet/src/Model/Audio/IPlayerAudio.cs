/*
 * Declares the clips for the player's own actions and surroundings. Fixed clips cover combat,
 * doors, jumping, blocks and fluids, and dig and step clips are picked by BlockMaterialType. The
 * interface does not extend IManagedAudio but declares an UnloadResources with the same signature.
 * A class implementing both interfaces can therefore satisfy them with one public method.
 */
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface IPlayerAudio
	{
		AudioClip BowShot
		{
			get;
		}
		AudioClip BreakItem
		{
			get;
		}
		AudioClip DoorClose
		{
			get;
		}
		AudioClip DoorOpen
		{
			get;
		}
		AudioClip EnemyDying
		{
			get;
		}
		AudioClip Gurgle
		{
			get;
		}
		AudioClip JumpBegin
		{
			get;
		}
		AudioClip JumpEnd
		{
			get;
		}
		AudioClip LavaFlow
		{
			get;
		}
		AudioClip Pain
		{
			get;
		}
		AudioClip PickupBlockDrop
		{
			get;
		}
		AudioClip PullingBow
		{
			get;
		}
		AudioClip PutBlock
		{
			get;
		}
		AudioClip PutLava
		{
			get;
		}
		AudioClip PutWater
		{
			get;
		}
		AudioClip RemoveBlock
		{
			get;
		}
		AudioClip RemoveLava
		{
			get;
		}
		AudioClip RemoveWater
		{
			get;
		}
		AudioClip Slash
		{
			get;
		}
		AudioClip Suffocate
		{
			get;
		}
		AudioClip Throw
		{
			get;
		}
		AudioClip TNTExplosion
		{
			get;
		}
		AudioClip WaterFlow
		{
			get;
		}
		/// <summary>
		/// Both methods take only the material type, so every block of one material resolves
		/// through the same call.
		/// </summary>
		AudioClip GetRandomDigSound(BlockMaterialType materialType);
		AudioClip GetRandomStepSound(BlockMaterialType materialType);
		void UnloadResources();
	}
}
