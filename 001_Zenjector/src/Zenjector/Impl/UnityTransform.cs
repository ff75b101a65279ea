using UnityEngine;
using Zenjector.Interface;

namespace Zenjector.Impl
{
	/// <summary>
	/// ITransform over a GameObject's engine transform.
	/// </summary>
	public class UnityTransform : ITransform
	{
		public UnityTransform(GameObject obj)
		{
			Transform = obj.transform;
		}

		public Vector3 Forward
		{
			get { return Transform.forward; }
		}

		public Vector3 LocalPosition
		{
			get { return Transform.localPosition; }
			set { Transform.localPosition = value; }
		}

		public Quaternion LocalRotation
		{
			get { return Transform.localRotation; }
			set { Transform.localRotation = value; }
		}

		public Vector3 LocalScale
		{
			get { return Transform.localScale; }
			set { Transform.localScale = value; }
		}

		/// <summary>
		/// Null at the scene root; setting null moves the object to the root.
		/// </summary>
		public ITransform Parent
		{
			// Each read wraps the parent in a new UnityTransform, so two reads never return the
			// same reference.
			get { return Transform.parent == null ? null : new UnityTransform(Transform.parent.gameObject); }
			// Setting the engine's parent property keeps the object's world position.
			set { Transform.parent = value == null ? null : value.Transform; }
		}

		public Vector3 Position
		{
			get { return Transform.position; }
			set { Transform.position = value; }
		}

		public Quaternion Rotation
		{
			get { return Transform.rotation; }
			set { Transform.rotation = value; }
		}

		public Transform Transform { get; private set; }

		public void LookAt(Vector3 worldPosition)
		{
			Transform.LookAt(worldPosition);
		}
	}
}
