/*
 * Forwards a GameObject's enable and disable messages to a TestableGameObjectEventService, and
 * logs an error when no service has been set.
 */
using UnityEngine;

namespace Zenjector.Impl
{
	class TestableGameObjectBridge : MonoBehaviour
	{
		private bool _firstStart;
		private TestableGameObjectEventService _testableGameObjectEventService;
		public void SetWrapping(TestableGameObjectEventService testableGameObjectEventService)
		{
			_testableGameObjectEventService = testableGameObjectEventService;
		}

		private void Awake()
		{
			_firstStart = true;
		}

		private void OnDisable()
		{
			if (ServiceIsNull())
				return;

			_testableGameObjectEventService.OnDisable();
		}

		private void OnEnable()
		{
			// On an active object, AddComponent runs Awake and OnEnable before SetWrapping can be
			// called, so the first enable without a service is skipped silently instead of being
			// logged.
			if (_firstStart && _testableGameObjectEventService == null)
			{
				_firstStart = false;
				return;
			}
			if (ServiceIsNull()) 
				return;

			_testableGameObjectEventService.OnEnable();
		}

		private bool ServiceIsNull()
		{
			if (_testableGameObjectEventService == null)
			{
				Debug.LogError("_testableGameObjectEventService == null");
				return true;
			}

			return false;
		}
	}
}
