/*
 * Ray tests against blocks: side detection, nearest block hit, sphere casts, raw box intersection
 * and raycasts. Fluids and chosen block ids are ignored unless the caller asks otherwise. HashSet
 * is written in full because System.Collections.Generic is not imported here.
 */
using Planet.Enums;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Map
{
	public interface IRayBoxCollisionService
    {
        /// <summary>
        /// Three overloads find a block side: from a hit point and block position, from a ray, or
        /// from a ray with a distance limit.
        /// </summary>
        CardinalDirections GetBlockSide(Vector3 intersectionPos, Vector3i targetPos);

        CardinalDirections GetBlockSide(Ray worldRay);

        CardinalDirections GetBlockSide(Ray worldRay, float interactionDistance);

        /// <summary>
        /// Returns a Couple of a nullable block position and a nullable hit point. Fluid collision
        /// is off by default, and a null ignore set, also the default, ignores nothing.
        /// </summary>
        Couple<Vector3i?, Vector3?> Intersection(Ray ray, float distance, bool lockY = false,
	        bool checkFluidCollision = false, System.Collections.Generic.HashSet<byte> ignoredBlocks = null);

        Vector3? IntersectionSphere(Ray ray, float distance, float radius, bool checkFluidCollision = false,
	        System.Collections.Generic.HashSet<byte> ignoredBlocks = null);

        /// <summary>
        /// Returns a float for a ray against an axis-aligned box given by its center and size,
        /// rather than a block position.
        /// </summary>
        float RayBoxIntersection(Ray ray, Vector3 center, Vector3 size);

        Vector3i? Raycast(bool inside, Ray worldRay, float interactionDistance, bool checkFluidCollision = false,
	        System.Collections.Generic.HashSet<byte> ignoredBlocks = null);

        /// <summary>
        /// This overload returns its results through three nullable out parameters instead of a
        /// return value.
        /// </summary>
        void Raycast(Ray worldRay, out Vector3i? blockPos, out Vector3i? outBlockPos, out Vector3? intersectionPos);
	}
}
