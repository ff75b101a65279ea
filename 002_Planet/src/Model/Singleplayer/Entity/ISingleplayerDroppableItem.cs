/*
 * A dropped item entity that holds an item stack, its creation time, the id of the entity it came
 * from and a flag for being disposed. SetItemStack replaces the held stack.
 */
using Planet.Controller.Environment;
using Planet.Model.Map.Item;
using Planet.Controller.Map;
using Planet.Model.Entity;
using Planet.Model.Options;
using Planet.Service.Singleplayer.AITask;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
	public interface ISingleplayerDroppableItem : ISingleplayerEntity
	{
		/// <summary>
		/// Время создания объекта
		/// </summary>
		long CreateTime { get; }
		bool IsBeingDisposed { get; set; }
		ItemStack ItemStack { get; }
		long SourceEntityId { get; set; }

		void SetItemStack(ItemStack itemStack);
	}
}
