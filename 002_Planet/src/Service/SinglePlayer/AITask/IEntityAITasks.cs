/*
 * Declares a collection of AI tasks that are added with a priority and updated through
 * OnUpdateTasks.
 */
namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAITasks
    {
        void AddTask(int prority, IEntityAIBase aiTask);
        void OnUpdateTasks();
        void RemoveTask(EntityAIBase aiTask);
    }
}
