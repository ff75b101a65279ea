/*
 * Navigation settings and calls for a single-player entity. The water, door and sun flags and
 * Speed are exposed as settable properties. GetPath methods return paths, and SetPath assigns one
 * with a speed. The Try methods take a target and a speed and return a bool.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Path {
	public interface IPathNavigate {
		bool AvoidsWater { get; set; }
		bool CanPassClosedWoodenDoors { get; set; }
		bool CanPassOpenWoodenDoors { get; set; }
		bool CanSwim { get; set; }
		IPathEntity CurrentPath { get; }
		bool IsAvoidSun { get; set; }
		float Speed { get; set; }

		void ClearPathEntity();
		IPathEntity GetPathToEntityLiving(ISingleplayerEntity livingEntity);
		IPathEntity GetPathToXYZ(float x, float y, float z, bool ignore = false);
		bool NoPath();
		void OnUpdateNavigation();
		bool SetPath(IPathEntity pathEntity, float speed, bool ignoreSunFear = false);
		bool TryMoveToEntityLiving(ISingleplayerEntity livingEntity, float speed);
		/// <summary>
		/// ignoreSunFear and ignoreOnGround both default to false, so callers must opt in to
		/// either.
		/// </summary>
		bool TryMoveToXYZ(float x, float y, float z, float speed, bool ignoreSunFear = false, bool ignoreOnGround = false);

	}
}
