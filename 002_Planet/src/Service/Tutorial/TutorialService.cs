/*
 * Runs a fixed, ordered list of tutorial goals built in the constructor and tracks the index of
 * the current goal. Callers advance by reading NextGoal, which raises TutorialsCompleted once the
 * last goal is reached and read again. Each goal's Completed event is forwarded as CompleteGoal,
 * but only after Reset has subscribed it; Start only rewinds the index. Release unsubscribes,
 * destroys and removes every goal.
 */
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Tutorial;
using Planet.Service.Network;
using Planet.Service.UserInput;
using System;
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Service.Tutorial
{
	public class TutorialService : ITutorialService, IReleasable
	{
		public event Action<bool> CompleteGoal;
		public event Action<bool> TutorialReset;
		public event Action TutorialsCompleted;

		public TutorialGoal CurrentGoal
		{
			get { return _tutorialGoals[CurrentTutorialGoalIndex]; }
		}
		public int CurrentTutorialGoalIndex { get; private set; }
		public int GoalsCount
		{
			get { return _tutorialGoals.Count; }
		}
		public bool IsTutorialComplete
		{
			// True while the current goal is the last one, not after it: with ten goals, that is
			// index 9.
			get { return CurrentTutorialGoalIndex == (_tutorialGoals.Count - 1); }
		}
		/// <summary>
		/// Reading this property has side effects. From index 8 it moves to 9 and returns the final
		/// goal. The next read leaves the index at 9, raises TutorialsCompleted and returns null.
		/// </summary>
		public TutorialGoal NextGoal
		{
			get
			{
				if(IsTutorialComplete)
				{
					OnTutorialsCompleted();
					return null;
				}

				++CurrentTutorialGoalIndex;
				// After Release empties the list, index 0 moves to 1 and the property returns null
				// instead of indexing into an empty list.
				if(CurrentTutorialGoalIndex >= _tutorialGoals.Count)
					return null;

				return _tutorialGoals[CurrentTutorialGoalIndex];
			}
		}

		private readonly List<TutorialGoal> _tutorialGoals = new List<TutorialGoal>();

		public TutorialService(
			IUserInputService userInputService,
			IProcessEventService processEventService,
			IProcessActionService processActionService,
			IPlayerController playerController,
			IMap map,
			IBlockSet blockSet,
			IDelayedStartLauncher delayedStartLauncher,
			IThreadController threadController)
		{
			// The order of these additions is the order that NextGoal walks.
			_tutorialGoals.Add(new MovementTutorialGoal(playerController));
			_tutorialGoals.Add(new LookTutorialGoal(userInputService));
			_tutorialGoals.Add(new JumpTutorialGoal(userInputService, delayedStartLauncher));
			_tutorialGoals.Add(new PickupTutorialGoal(processEventService, playerController, 17, 4));
			_tutorialGoals.Add(
				new CraftTutorialGoal(processEventService, Planet.Enums.LangResources.Tutorial.Craft1,
					playerController, threadController, 5, 16));
			_tutorialGoals.Add(
				new CraftTutorialGoal(processEventService, Planet.Enums.LangResources.Tutorial.Craft2,
					playerController, threadController, 280, 8));
			_tutorialGoals.Add(
				new CraftTutorialGoal(processEventService, Planet.Enums.LangResources.Tutorial.Craft3,
					playerController, threadController, 58, 1));
			_tutorialGoals.Add(new PutBlockTutorialGoal(processActionService, blockSet, 58));
			_tutorialGoals.Add(
				new CraftTutorialGoal(processEventService, Planet.Enums.LangResources.Tutorial.Craft4, playerController,
					threadController, 270, 1));
			_tutorialGoals.Add(new FinishTutorialGoal(playerController, map));
		}

		public IList<IReleasable> Release()
		{
			for(int i = 0; i < _tutorialGoals.Count; i++)
			{
				_tutorialGoals[i].Completed -= OnCompleted;
				_tutorialGoals[i].Destroy();
			}
			_tutorialGoals.Clear();
			
			// Rewinding the index keeps it consistent with the now-empty list.
			CurrentTutorialGoalIndex = 0;
			return null;
		}

		public void Reset(int taskToRestart)
		{
			for(int i = 0; i < _tutorialGoals.Count; i++)
			{
				// Removing the handler before adding it again keeps a single forwarding handler
				// per goal, however often Reset runs.
				_tutorialGoals[i].Completed -= OnCompleted;
				_tutorialGoals[i].Unsubscribe();
			}

			for(var i = 0; i < _tutorialGoals.Count; i++)
				_tutorialGoals[i].Completed += OnCompleted;

			// The index is used as given. TutorialReset reports true only when the tutorial
			// restarts from the first goal.
			CurrentTutorialGoalIndex = taskToRestart;
			OnTutorialReset(taskToRestart == 0);
		}

		public void Start()
		{
			CurrentTutorialGoalIndex = 0;
		}

		private void OnCompleted(bool autoComplete)
		{
			CompleteGoal?.Invoke(autoComplete);
		}

		private void OnTutorialReset(bool resetToFirstGoal)
		{
			TutorialReset?.Invoke(resetToFirstGoal);
		}

		private void OnTutorialsCompleted()
		{
			TutorialsCompleted?.Invoke();
		}
	}
}
