/*
 * Extension methods that read and set a testable component's transform through its Obj.Transform
 * wrapper. They also lay one component out next to another and re-parent a component with a reset
 * local transform.
 */
using System;

using UnityEngine;

using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Tools.Extensions
{
	static class TestableComponentExtensions
	{
		public static Vector3 GetLocalPosition(this ITestableComponent component)
		{
			return component.Obj.Transform.LocalPosition;
		}

		public static Vector3 GetLocalScale(this ITestableComponent component)
		{
			return component.Obj.Transform.LocalScale;
		}

		public static string GetPath(this ITestableComponent component)
		{
			return component.Obj.Transform.Transform.GetPath();
		}

		public static Vector3 GetPosition(this ITestableComponent component)
		{
			return component.Obj.Transform.Position;
		}

		/// <summary>
		/// Places the component offset away from lastItem along one axis, copies lastItem's other
		/// axis and keeps its own z. E.g. lastItem at (10, 50) with offset 20 gives (10, 30) for
		/// Bottom and (30, 50) for Right. A null lastItem leaves the component where it is.
		/// </summary>
		public static void SetAfter(this ITestableComponent component, SetAfterDirection direction, ITestableComponent lastItem, float offset)
		{
			if (lastItem == null)
			{
				return;
			}

			Vector3 vec = component.GetLocalPosition();
			float lastItemY = lastItem.GetLocalPosition().y;
			float lastItemX = lastItem.GetLocalPosition().x;

			switch (direction)
			{
				case SetAfterDirection.Bottom:
					vec.y = lastItemY - offset;
					vec.x = lastItemX;
					break;
				case SetAfterDirection.Top:
					vec.y = lastItemY + offset;
					vec.x = lastItemX;
					break;
				case SetAfterDirection.Left:
					vec.y = lastItemY;
					vec.x = lastItemX - offset;
					break;
				case SetAfterDirection.Right:
					vec.y = lastItemY;
					vec.x = lastItemX + offset;
					break;
				default:
					throw new ArgumentOutOfRangeException("direction");
			}
			component.SetLocalPosition(vec);
		}

		/// <summary>
		/// The two-argument Vector3 constructor sets z to 0, so any existing local z is lost.
		/// </summary>
		public static void SetLocalPosition(this ITestableComponent component, float x, float y)
		{
			component.SetLocalPosition(new Vector3(x, y));
		}

		/// <summary>
		/// Keeps the current y but, as above, resets z to 0.
		/// </summary>
		public static void SetLocalPosition(this ITestableComponent component, float x)
		{
			component.SetLocalPosition(new Vector3(x, component.GetLocalPosition().y));
		}
		/// <summary>
		/// Changes only z; x and y are read back from the current local position.
		/// </summary>
		public static void SetLocalPositionZ(this ITestableComponent component, float z)
		{
			Vector3 v = component.GetLocalPosition();
			component.SetLocalPosition(new Vector3(v.x, v.y, z));
		}

		public static void SetLocalPositionY(this ITestableComponent component, float y)
		{
			Vector3 v = component.GetLocalPosition();
			component.SetLocalPosition(new Vector3(v.x, y, v.z));
		}

		public static void SetLocalPosition(this ITestableComponent component, Vector3 position)
		{
			component.Obj.Transform.LocalPosition = position;
		}

		public static void SetLocalRotation(this ITestableComponent component, Quaternion rotation)
		{
			component.Obj.Transform.LocalRotation = rotation;
		}

		public static void SetLocalScale(this ITestableComponent component, Vector3 localScale)
		{
			component.Obj.Transform.LocalScale = localScale;
		}

		/// <summary>
		/// Scales uniformly, e.g. 2 gives (2, 2, 2).
		/// </summary>
		public static void SetLocalScale(this ITestableComponent component, float localScale)
		{
			component.Obj.Transform.LocalScale = Vector3.one * localScale;
		}

		public static void SetParentTransform(this ITestableComponent component, GameObject parent)
		{
			component.SetParentTransform(new UnityTransform(parent));
		}

		/// <summary>
		/// After re-parenting, scale 1, zero position and identity rotation put the component at
		/// the parent's origin with the parent's orientation and scale.
		/// </summary>
		public static void SetParentTransform(this ITestableComponent component, ITransform parent)
		{
			component.Obj.Transform.Parent = parent;
			component.SetLocalScale(1f);
			component.SetLocalPosition(Vector3.zero);
			component.SetLocalRotation(Quaternion.identity);
		}

		public static void SetPosition(this ITestableComponent component, Vector3 position)
		{
			component.Obj.Transform.Position = position;
		}
	}
}
