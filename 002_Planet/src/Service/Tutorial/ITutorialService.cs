/*
 * Declares a tutorial as a sequence of goals. It exposes CurrentGoal and NextGoal and the current
 * index out of GoalsCount. Events cover goal completion, reset and finishing all tutorials, and
 * Reset takes the int task to restart from.
 */
using Planet.Model.Tutorial;
using Zenjector.Interface;
using System;

namespace Planet.Service.Tutorial
{
    public interface ITutorialService : IReleasable
    {
        event Action<bool> CompleteGoal;

        event Action<bool> TutorialReset;

        event Action TutorialsCompleted;

        TutorialGoal CurrentGoal { get; }

        int CurrentTutorialGoalIndex { get; }

        int GoalsCount { get; }

        bool IsTutorialComplete { get; }

        TutorialGoal NextGoal { get; }

        void Reset(int taskToRestart);

        void Start();
    }
}
