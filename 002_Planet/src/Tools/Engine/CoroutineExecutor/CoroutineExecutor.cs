/*
 * Starts coroutines on a MonoBehaviour helper by queuing each start to the main thread, and
 * cancels both running and still-queued ones.
 */
using System.Collections;

using Planet.Controller;
using Planet.Enums.Thread;

using UnityEngine;

using Zenject;
using Zenjector;
using Zenjector.Impl;

namespace Planet.Tools.Engine.CoroutineExecutor
{
	public class CoroutineExecutor : TestableComponent, ICoroutineExecutor
	{
		[Specify(CreateIfMissing = true)]
		CoroutineExecutorHelper _executorHelper;

		#region Injections

		readonly IThreadController _threadController;

		#endregion

		bool _stop;

		/// <summary>
		/// Counts StopAll calls. A queued start runs only if no stop happened after it was queued,
		/// and this still holds after a later StartCoroutine has cleared _stop.
		/// </summary>
		int _generation;

		public CoroutineExecutor([Specify("Scripts")] TestableGameObject obj, IThreadController threadController) : base(obj)
		{
			_threadController = threadController;
		}

		public void StartCoroutine(IEnumerator coroutine)
		{
			_stop = false;
			int generation = _generation;

			_threadController
				.AddTaskToMainThread(() =>
				{
					if (!_stop && generation == _generation)
					{
						_executorHelper.Execute(coroutine);
					}
				}, true, TaskType.Default);
		}

		public void StopAll()
		{
			_stop = true;
			_generation++;
			_executorHelper.StopAllCoroutines();
		}
	}

	public class CoroutineExecutorHelper : MonoBehaviour
	{
		public void Execute(IEnumerator coroutine)
		{
			// Being a MonoBehaviour lets the helper run coroutines through Unity.
			StartCoroutine(coroutine);
		}
	}
}
