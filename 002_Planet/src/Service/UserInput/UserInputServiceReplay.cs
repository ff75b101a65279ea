/*
 * Drives the inherited input handlers from recorded benchmark data instead of live touches.
 * Subscribe maps each event type to a loader method. On each Unity Update while replay is active,
 * DoAction takes the current batch of records and reads each record's leading type int into
 * _currentEventType. It then calls the mapped loader, which looks up the serializer registered
 * under that type's string form, decodes the payload and calls the matching On handler. Benchmark
 * start and finish events, and registering the touch controller, switch replay on and off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Zenjector.Interface;
using Planet.Service.UserInput.Benchmark;
using Planet.Service.Benchmark;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;

#pragma warning disable 612, 618
namespace Planet.Service.UserInput
{
    public class UserInputServiceReplay : SurvivalUserInputService
    {
        /// <summary>
        /// Filled once by Subscribe. Dictionary.Add throws on a duplicate key, so calling Subscribe
        /// twice on one instance throws.
        /// </summary>
        private readonly Dictionary<Benchmark.InputEventType, Action<BinaryReader>> _actions = new Dictionary<Benchmark.InputEventType, Action<BinaryReader>>();
        private readonly IBenchmarkReplay _benchmark;
        private readonly IProcessFactory<IInputEventSerializer> _serializers;
        private readonly IUnityEventService _unityEventService;
        /// <summary>
        /// DoAction sets this just before each dispatch, and the loaders read it to choose their
        /// serializer. It only has meaning during DoAction.
        /// </summary>
        private Benchmark.InputEventType _currentEventType;
        /// <summary>
        /// Gates the Update handler. It is set by benchmark events and by
        /// RegisterTouchInputController.
        /// </summary>
        private bool _isStart;

        public UserInputServiceReplay(IInputServiceFactory inputServiceFactory, Model.Options.IOptions options, IToolsService toolsService,
            IGenericFactory<ITouchInputController> touchInputControllerFactory, IProcessFactory<IInputEventSerializer> serializers,
            IBenchmark benchmark, IUnityEventService unityEventService) : base(inputServiceFactory, options, toolsService, touchInputControllerFactory)
        {
            _serializers = serializers;
            _unityEventService = unityEventService;
            // The injected benchmark must implement IBenchmarkReplay, or this cast throws during
            // construction.
            _benchmark = (IBenchmarkReplay) benchmark;
            _benchmark.BenchmarkFinish += BenchmarkOnBenchmarkFinish;
            _benchmark.BenchmarkStart += BenchmarkOnBenchmarkStart;
        }

        private void BenchmarkOnBenchmarkFinish()
        {
            _isStart = false;
        }

        private void BenchmarkOnBenchmarkStart()
        {
            _isStart = true;
        }

        private void UnityEventServiceOnUpdate()
        {
            if (_isStart)
            {
                DoAction();
            }
        }

        protected override void RegisterTouchInputController()
        {
            base.RegisterTouchInputController();

            // Replay starts as soon as the controller is registered, without waiting for
            // BenchmarkStart.
            _unityEventService.Update += UnityEventServiceOnUpdate;

            _isStart = true;
        }

        public override IList<IReleasable> Release()
        {
            _benchmark.BenchmarkFinish -= BenchmarkOnBenchmarkFinish;
            _benchmark.BenchmarkStart -= BenchmarkOnBenchmarkStart;

            IList<IReleasable> buffer = base.Release();
            // Adds the serializer factory so that it is released along with this service.
            buffer.Add(_serializers);
            return buffer;
        }

        public override void UnregisterTouchInputController()
        {
            // Only unhooks Update. _isStart is left as it is, and RegisterTouchInputController
            // sets it to true again.
            _unityEventService.Update -= UnityEventServiceOnUpdate;
        }

        protected void OnBuildLoad(BinaryReader reader)
        {
            // The serializer is found by the string form of the type just read, so each type must
            // be registered in the factory under that name.
            Vector2 position = _serializers.GetProcessor<OnBuildInputEvent>(_currentEventType.FastToString()).Deserialize(reader);
            OnBuild(position);
        }

        protected void OnDigLoad(BinaryReader reader)
        {
            // Starts with zeroed args. Deserialize then overwrites both time fields from the
            // record.
            DigEventArgs digEventArgs = new DigEventArgs(0f, 0f);
            Vector2 position = _serializers.GetProcessor<OnDigInputEvent>(_currentEventType.FastToString()).Deserialize(reader, digEventArgs);
            OnDig(position, digEventArgs);
        }

        protected void OnDigStartLoad(BinaryReader reader)
        {
            Vector2 position = _serializers.GetProcessor<OnDigStartInputEvent>(_currentEventType.FastToString()).Deserialize(reader);
            OnDigStart(position);
        }

        protected void OnDigStopLoad(BinaryReader reader)
        {
            // Dig stop and ready records have no payload, so the reader is not used.
            OnDigStop();
        }

        protected void OnFlyDownLoad(BinaryReader reader)
        {
            bool state = _serializers.GetProcessor<OnFlyDownInputEvent>(_currentEventType.FastToString()).Deserialize(reader);
            OnFlyDown(state);
        }

        protected void OnFlyModeSetLoad(BinaryReader reader)
        {
            bool status = _serializers.GetProcessor<OnFlyModeSetInputEvent>(_currentEventType.FastToString()).Deserialize(reader);
            OnFlyModeSet(status);
        }

        protected void OnFlyUpLoad(BinaryReader reader)
        {
            bool state = _serializers.GetProcessor<OnFlyUpInputEvent>(_currentEventType.FastToString()).Deserialize(reader);
            OnFlyUp(state);
        }

        protected void OnLookLoad(BinaryReader reader)
        {
            Vector3 delta = _serializers.GetProcessor<OnLookInputEvent>(_currentEventType.FastToString()).Deserialize(reader);
            OnLook(delta);
        }

        protected void OnMoveLoad(BinaryReader reader)
        {
            Vector2 delta = _serializers.GetProcessor<OnMoveInputEvent>(_currentEventType.FastToString()).Deserialize(reader);
            OnMove(delta);
        }

        protected void OnReadyLoad(BinaryReader reader)
        {
            OnReady();
        }

        protected void OnSelectLoad(BinaryReader reader)
        {
            bool isSelect;
            Vector2 position = _serializers.GetProcessor<OnSelectInputEvent>(_currentEventType.FastToString()).Deserialize(reader, out isSelect);
            OnSelect(isSelect, position);
        }

        protected void OnSneakModeLoad(BinaryReader reader)
        {
            bool state = _serializers.GetProcessor<OnSneakModeInputEvent>(_currentEventType.FastToString()).Deserialize(reader);
            OnSneakModeSet(state);
        }

        protected override void Subscribe()
        {
            _actions.Add(Benchmark.InputEventType.OnBuild, OnBuildLoad);
            _actions.Add(Benchmark.InputEventType.OnDig, OnDigLoad);
            _actions.Add(Benchmark.InputEventType.OnDigStart, OnDigStartLoad);
            _actions.Add(Benchmark.InputEventType.OnDigStop, OnDigStopLoad);
            _actions.Add(Benchmark.InputEventType.OnFlyDown, OnFlyDownLoad);
            _actions.Add(Benchmark.InputEventType.OnFlyUp, OnFlyUpLoad);
            _actions.Add(Benchmark.InputEventType.OnFlyModeSet, OnFlyModeSetLoad);
            _actions.Add(Benchmark.InputEventType.OnLook, OnLookLoad);
            _actions.Add(Benchmark.InputEventType.OnMove, OnMoveLoad);
            _actions.Add(Benchmark.InputEventType.OnReady, OnReadyLoad);
            _actions.Add(Benchmark.InputEventType.OnSelect, OnSelectLoad);
            _actions.Add(Benchmark.InputEventType.OnSneakMode, OnSneakModeLoad);
            OnRegistered();
        }

        private void DoAction()
        {
            // A null batch means there is nothing to replay this frame.
            List<BenchmarkData> buffer = _benchmark.GetCurrentInputData();
            if (buffer != null)
                foreach (BenchmarkData benchmarkData in buffer)
                    using (MemoryStream inputStream = new MemoryStream(benchmarkData.Buffer))
                    using (BinaryReader reader = new BinaryReader(inputStream))
                    {
                        // The first 4 bytes are the type written by
                        // InputEventSerializer.Serialize. A type with no entry in _actions makes
                        // the indexer throw KeyNotFoundException.
                        _currentEventType = (Benchmark.InputEventType) reader.ReadInt32();
                        _actions[_currentEventType](reader);
                    }
        }
    }
}
