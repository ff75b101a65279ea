/*
 * Registers potion kinds in a fixed table indexed by id and decides from a duration and an
 * amplifier whether an effect is ready.
 */
using UnityEngine;

namespace Planet.Tools.Potion
{
	public class Potion
	{
		/// <summary>
		/// Declared before Hunger and Poison so the table exists when their constructors store
		/// themselves in it; an id of 32 or more throws there.
		/// </summary>
		public static readonly Potion[] PotionTypes = new Potion[32];

		public static Potion Hunger = new Potion(1).SetColor(new Color(0.48f, 0.53f, 0.21f, 1.0f));
		public static Potion Poison = new Potion(2).SetColor(new Color(0.31f, 0.58f, 0.19f, 1.0f));

		public Color Color { get; set; }
		public byte Id { get; private set; }
		public string Name { get; set; }

		protected Potion(byte id)
		{
			Id = id;
			PotionTypes[id] = this;
		}

		public static Potion GetPotion(byte id)
		{
			for (int i = 0; i < PotionTypes.Length; i++)
			{
				if (PotionTypes[i] != null && id == PotionTypes[i].Id)
				{
					return PotionTypes[i];
				}
			}

			return null;
		}

		public bool IsReady(int duration, int amplifier)
		{
			if (Id == Poison.Id)
			{
				// Halves the interval per amplifier level: 0 gives every 25, 1 every 12, 2 every
				// 6, and from 5 on the interval is 0, so the potion is always ready.
				int i = 25 >> amplifier;

				return i <= 0 || duration % i == 0;
			}

			return Id == Hunger.Id;
		}

		private Potion SetColor(Color color)
		{
			Color = color;

			return this;
		}

		private Potion SetPotionName(string name)
		{
			Name = name;

			return this;
		}
	}
}
