/*
 * Immutable description of one particle's position, rotation, type and color, all set only through
 * constructors. One constructor takes a rotation and leaves Color at its default, and the other
 * takes a color and leaves Rotation at 0.
 */
using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Particles
{
	public class ParticleProperty
	{
		public Color Color { get; private set; }
		public Vector3 Position { get; private set; }
		public int Rotation { get; private set; }
		public ParticleType Type { get; private set; }

		public ParticleProperty() { }

		public ParticleProperty( Vector3 position, int rotation, ParticleType type ) : this()
		{
			Position = position;
			Rotation = rotation;
			Type = type;
		}

		public ParticleProperty( Vector3 position, ParticleType type, Color color ) : this()
		{
			Position = position;
			Type = type;
			Color = color;
		}
	}
}
