/*
 * Base for tutorial steps: subclasses subscribe to their trigger in Activate and override
 * CompleteGoal to unsubscribe and reset. Unsubscribe and Destroy both go through CompleteGoal, so
 * they also raise Completed with false.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Tutorial
{
    public abstract class TutorialGoal
    {
        public abstract string Description { get; }
        public abstract TutorialGoalType Type { get; }
        public event Action<bool> Completed;

        public abstract void Activate();

        public virtual void Destroy()
        {
            Unsubscribe();
        }

        public void Unsubscribe()
        {
            CompleteGoal();
        }

        protected virtual void CompleteGoal(bool autoComplete = false)
        {
            Completed?.Invoke(autoComplete);
        }
    }
}
