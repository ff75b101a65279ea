/*
 * An arrow projectile carrying integer metadata. It is set up through its own Initialize, which
 * takes metadata, id, position, yaw, pitch, entity type and an environment controller.
 */
using Planet.Controller.Environment;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools;
using protocol;
using LibNbt.Tags;
using Planet.Controller.Map;
using Planet.Model.Entity;
using Planet.Model.Options;
using Planet.Model.Particles;
using Planet.Service.Singleplayer.AITask;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
	public interface ISingleplayerArrow : ISingleplayerProjectileEntity
	{
		int Metadata { get; }

		/// <summary>
		/// isStuck defaults to false, so a call that leaves it out sets up an arrow that is not
		/// stuck.
		/// </summary>
		void Initialize(int metadata, long id, Vector3 position, float yaw,
			float pitch, pMapEntityType mapEntityType,
			IEnvironmentController environmentController, bool isStuck = false);
	}
}
