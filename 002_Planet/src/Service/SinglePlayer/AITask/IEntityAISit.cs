/*
 * Declares a task whose state is switched through SetSit; it relies on the inherited
 * Initialize(IMob).
 */
namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAISit : IEntityAIBase
    {
        void SetSit(bool isSit);
    }
}
