/*
 * Records a benchmark copy of each outgoing input event while keeping normal dispatch. Each
 * overridden raiser fetches a serializer keyed by the event type's name, serializes the arguments,
 * and passes the data to the benchmark recorder. It then calls the base raiser, so every event is
 * recorded before listeners receive it. Zoom is not overridden here, so this class does not record
 * it.
 */
using Planet.Service.Benchmark;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Tools;
using Planet.Service.UserInput.Benchmark;
using Planet.Tools.Extensions;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.UserInput
{
	public class UserInputServiceRecord : SurvivalUserInputService
	{
		private readonly IBenchmarkRecord _benchmarkRecord;
		private readonly IProcessFactory<IInputEventSerializer> _serializers;

		public UserInputServiceRecord(IInputServiceFactory inputServiceFactory, Model.Options.IOptions options,
			IToolsService toolsService, IGenericFactory<ITouchInputController> touchInputControllerFactory,
			IProcessFactory<IInputEventSerializer> serializers, IBenchmark benchmarkRecord)
			: base(inputServiceFactory, options, toolsService, touchInputControllerFactory)
		{
			_serializers = serializers;
			// The cast throws InvalidCastException if the injected benchmark does not implement
			// IBenchmarkRecord.
			_benchmarkRecord = (IBenchmarkRecord)benchmarkRecord;
		}

        /// <summary>
        /// Appends the serializer factory to the base list so it is released along with the touch
        /// controller.
        /// </summary>
        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            var releasables = base.Release();

            releasables.Add(_serializers);

            return releasables;
        }

        /// <summary>
        /// The pattern used by every override below: serialize, record, then call base.
        /// </summary>
        protected override void OnBuild(Vector2 fingerPosition)
		{
			var inputData = _serializers.GetProcessor<OnBuildInputEvent>(InputEventType.OnBuild.FastToString())
				.Serialize(fingerPosition);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnBuild(fingerPosition);
		}

		protected override void OnDig(Vector2 fingerPosition, DigEventArgs eventArgs)
		{
			var inputData = _serializers.GetProcessor<OnDigInputEvent>(InputEventType.OnDig.FastToString())
				.Serialize(fingerPosition, eventArgs);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnDig(fingerPosition, eventArgs);
		}

		protected override void OnDigStart(Vector2 fingerPosition)
		{
			var inputData = _serializers.GetProcessor<OnDigStartInputEvent>(InputEventType.OnDigStart.FastToString())
				.Serialize(fingerPosition);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnDigStart(fingerPosition);
		}

		/// <summary>
		/// Stop carries no arguments, so an empty serialization is recorded.
		/// </summary>
		protected override void OnDigStop()
		{
			var inputData = _serializers.GetProcessor<OnDigStopInputEvent>(InputEventType.OnDigStop.FastToString())
				.Serialize();

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnDigStop();
		}

		protected override void OnFlyDown(bool state)
		{
			var inputData = _serializers.GetProcessor<OnFlyDownInputEvent>(InputEventType.OnFlyDown.FastToString())
				.Serialize(state);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnFlyDown(state);
		}

		protected override void OnFlyModeSet(bool isFlyMode)
		{
			var inputData =
				_serializers.GetProcessor<OnFlyModeSetInputEvent>(InputEventType.OnFlyModeSet.FastToString())
					.Serialize(isFlyMode);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnFlyModeSet(isFlyMode);
		}

		protected override void OnFlyUp(bool state)
		{
			var inputData = _serializers.GetProcessor<OnFlyUpInputEvent>(InputEventType.OnFlyUp.FastToString())
				.Serialize(state);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnFlyUp(state);
		}

		protected override void OnLook(Vector3 rotation)
		{
			var inputData = _serializers.GetProcessor<OnLookInputEvent>(InputEventType.OnLook.FastToString())
				.Serialize(rotation);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnLook(rotation);
		}

		/// <summary>
		/// Base OnMove may call OnSelect, which is also overridden here. With a held selection,
		/// Move is recorded before Select, even though listeners receive Select first.
		/// </summary>
		protected override void OnMove(Vector2 position)
		{
			var inputData = _serializers.GetProcessor<OnMoveInputEvent>(InputEventType.OnMove.FastToString())
				.Serialize(position);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnMove(position);
		}

		/// <summary>
		/// Reached only when the touch controller's Ready is forwarded, that is after registration
		/// or after a hand-mode switch.
		/// </summary>
		protected override void OnReady()
		{
			var inputData = _serializers.GetProcessor<OnReadyInputEvent>(InputEventType.OnReady.FastToString())
				.Serialize();

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnReady();
		}

		/// <summary>
		/// Also records selections raised by base code paths such as Disable, drag handling and
		/// leaving split mode, not only touch selections.
		/// </summary>
		protected override void OnSelect(bool state, Vector2 fingerPosition)
		{
			var inputData = _serializers.GetProcessor<OnSelectInputEvent>(InputEventType.OnSelect.FastToString())
				.Serialize(state, fingerPosition);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnSelect(state, fingerPosition);
		}

		protected override void OnSneakModeSet(bool isSneakMode)
		{
			var inputData =
				_serializers.GetProcessor<OnSneakModeInputEvent>(InputEventType.OnSneakMode.FastToString())
					.Serialize(isSneakMode);

			_benchmarkRecord.RecordUserInputEvent(inputData);

			base.OnSneakModeSet(isSneakMode);
		}
	}
}
