/*
 * Immutable pairing of an AI task with its priority, where a lower number means more urgent in
 * EntityAITasks.CanUse.
 */
using Planet.Service.Singleplayer.AITask;

namespace Planet.Service.Singleplayer.AITask
{
	public class EntityAITaskEntry : IEntityAITaskEntry
	{
		public EntityAITaskEntry(int prority, IEntityAIBase aiTask)
		{
			Priority = prority;
			Action = aiTask;
		}

		public IEntityAIBase Action
		{
			get;
			private set;
		}

		public int Priority
		{
			get;
			private set;
		}
	}
}
