/*
 * Keeps the application's current state and lets it change only along a fixed list of allowed
 * transitions, each a (from, to) pair built in the constructor. Every read and write of the state
 * happens under one lock, so the check and assignment in SetState cannot interleave with another
 * thread. A successful change is logged with a stack trace. A rejected change is logged as an
 * error and leaves the state as it was.
 */
using System.Collections.Generic;
using Planet.Enums;
using UnityEngine;
using Planet.Tools.Extensions;

namespace Planet.Tools
{
	public class ApplicationStateManager : IApplicationStateManager
	{
		private readonly object _lockObject = new object();

		/// <summary>
		/// Each Couple holds one allowed move: First is the state being left and Second is the
		/// target. Lookup is a linear scan, so the order of entries does not matter.
		/// </summary>
		private readonly List<Couple<ApplicationState, ApplicationState>> _transitions = new List<Couple<ApplicationState, ApplicationState>>();
		/// <summary>
		/// The state starts as Offline, so the first SetState can only succeed for Connected or
		/// Singleplayer.
		/// </summary>
		private          ApplicationState                                 _currentState = ApplicationState.Offline;

		public ApplicationStateManager()
		{
			// Transitions are one-way. For example, Singleplayer can go to OnMap, but no pair
			// leads from OnMap back to Singleplayer, so that request would be rejected.
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Offline, ApplicationState.Connected));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Singleplayer, ApplicationState.OnMap));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Singleplayer, ApplicationState.Offline));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Offline, ApplicationState.Singleplayer));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Connected, ApplicationState.Offline));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Connected, ApplicationState.Account));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Connected, ApplicationState.MainMenu));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Connected, ApplicationState.OnMap));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Account, ApplicationState.OnMap));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Account, ApplicationState.Offline));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.Account, ApplicationState.MainMenu));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.MainMenu, ApplicationState.Offline));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.MainMenu, ApplicationState.Account));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.MainMenu, ApplicationState.OnMap));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.MainMenu, ApplicationState.Connected));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.MainMenu, ApplicationState.Singleplayer));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.OnMap, ApplicationState.Offline));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.OnMap, ApplicationState.MainMenu));
			_transitions.Add(new Couple<ApplicationState, ApplicationState>(ApplicationState.OnMap, ApplicationState.Connected));
		}

		public ApplicationState CurrentState
		{
			get { lock (_lockObject) return _currentState; }
		}

		/// <summary>
		/// SetState sets this when OnMap is entered, but nothing here clears it. Its setter is
		/// public and does not take the lock.
		/// </summary>
		public bool PlayerOnMap { get; set; }

		public bool IsCurrentApplicationStateEqualTo(ApplicationState state)
		{
			// Treats the state as bit flags: the result is true if any bit overlaps. Passing a
			// combined mask therefore tests for any of the states in it.
			lock (_lockObject) return (_currentState & state) != 0;
		}

		public bool IsOnMap()
		{
			// Unlike the overlap test above, this requires every OnMap bit to be set.
			lock (_lockObject) return (_currentState & ApplicationState.OnMap) == ApplicationState.OnMap;
		}

		public void SetState(ApplicationState newState)
		{
			lock (_lockObject)
			{
				// IsValidTransition reads _currentState without locking, so it is only called from
				// here, while the lock is held.
				if (IsValidTransition(newState))
				{
					_currentState = newState;
					if (newState == ApplicationState.OnMap) PlayerOnMap = true;
					// A full stack trace is built on every accepted change, so the log shows which
					// caller moved the state.
					SLogger.LogToReport(SLogger.LogComponents.Messages, $"Set game state: {_currentState};\n {new System.Diagnostics.StackTrace().Dump()}");
				}
			}
		}

		private bool IsValidTransition(ApplicationState state)
		{
			// Asking for the current state again returns false without an error log, so a repeated
			// SetState is a silent no-op. The comparison here is exact equality, not the bit
			// overlap used above.
			if (_currentState == state) return false;

			foreach (var t in _transitions)
				if (t.First == _currentState && t.Second == state)
					return true;

			// Reached for any pair missing from the list. For example, OnMap to Account is
			// rejected because there is no (OnMap, Account) entry.
			SLogger.LogError($"Try to change game state from {_currentState} to {state}");

			return false;
		}
	}
}
