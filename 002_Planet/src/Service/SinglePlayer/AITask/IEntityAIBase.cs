/*
 * Declares the common contract of the AI tasks: ShouldExecute and ContinueExecuting answer bool
 * checks, StartExecuting, UpdateTask and ResetTask act, and MutexBits is settable.
 */
using Planet.Model.Singleplayer.Entity;

namespace Planet.Service.Singleplayer.AITask
{
    public interface IEntityAIBase
    {
        bool IsInterruptible { get; }
        int MutexBits { get; set; }

        bool ContinueExecuting();
        IEntityAIBase Initialize(IMob mob);
        void ResetTask();
        bool ShouldExecute();
        void StartExecuting();
        void UpdateTask();
    }
}
