/*
 * Declares the base contract that the map, living, mob, enemy and player entity interfaces extend.
 * It covers position, rotation, size, bounds, gravity, the owning IMap and a server-side view of
 * position.
 */
using System;
using Planet.Model.Map;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Entity
{
	public interface IEntity
	{
		/// <summary>
		/// Grounded carries a long, the same type as Id.
		/// </summary>
		event Action<long> Grounded;
		Bounds BoundingBox
		{
			get;
		}
		Vector3 BoundsSize
		{
			get;
		}
		bool Enabled
		{
			get;
			set;
		}
		float ExpandWidthBoundingBox
		{
			get;
		}
		float Height
		{
			get;
		}
		long Id
		{
			get;
			set;
		}
		bool IsGravity
		{
			get;
			set;
		}
		IMap Map
		{
			get;
			set;
		}
		Vector3 Position
		{
			get;
			set;
		}
		/// <summary>
		/// Position3I and the server chunk position use the integer vector types from
		/// Planet.Tools.Map, while Position is a float Vector3.
		/// </summary>
		Vector3i Position3I
		{
			get;
		}
		Vector3 Rotation
		{
			get;
			set;
		}
		Vector2i ServerChunkPosition
		{
			get;
		}
		Vector3 ServerLocalPosition
		{
			get;
		}
		Bounds ServerPositionBoundingBox
		{
			get;
		}
		float StepHeight
		{
			get;
		}
		float Width
		{
			get;
		}
		void Fall(float fallBlockCount);
		void ProcessGrounded();
		/// <summary>
		/// BoundingBox has no setter, so SetBounds, SetPositionAndBounds and ShiftBounds are the
		/// contract's only ways to change it.
		/// </summary>
		void SetBounds(Vector3 min, Vector3 max);
		void SetPositionAndBounds(Vector3 position);
		/// <summary>
		/// The two overloads accept either a Vector3 or the protocol's pMapPosition. The result is
		/// read back through ServerChunkPosition, ServerLocalPosition and
		/// ServerPositionBoundingBox.
		/// </summary>
		void SetServerPosition(Vector3 mapPosition);
		void SetServerPosition(pMapPosition mapPosition);
		void ShiftBounds(float x, float y, float z);
	}
}
