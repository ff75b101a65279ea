using UnityEngine;

namespace Zenjector.Interface
{
	/// <summary>
	/// A transform behind an interface; Transform is the engine transform it stands for.
	/// </summary>
	public interface ITransform
	{
		Vector3 Forward { get; }

		Vector3 LocalPosition { get; set; }

		Quaternion LocalRotation { get; set; }

		Vector3 LocalScale { get; set; }

		ITransform Parent { get; set; }

		Vector3 Position { get; set; }

		Quaternion Rotation { get; set; }

		Transform Transform { get; }

		void LookAt(Vector3 worldPosition);
	}
}
