/*
 * Runs a below-normal-priority background thread that raises AutoSaveChunks about every 25000 ms
 * so subscribers can save. Start launches the thread; Stop, or Release through it, ends the loop
 * by setting a flag and waking the wait.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public class AutoSaver : IAutoSaver, IReleasable
    {
        /// <summary>
        /// WaitOne reads this value as milliseconds, so each wait lasts up to 25000 ms, that is 25
        /// seconds.
        /// </summary>
        private const int AutoSaveSeconds = 25000;

        private readonly Thread _autoSaveThread;

        private readonly AutoResetEvent _threadEvent = new AutoResetEvent(false);

        private bool _saving;

        private bool _terminate;

        public AutoSaver()
        {
            _autoSaveThread = new Thread(AutoSaveProcess) { Priority = ThreadPriority.BelowNormal };
        }

        public event Action AutoSaveChunks;

        public void Start()
        {
            _terminate = false;
            // A Thread can be started only once, so a second Start on the same instance throws
            // ThreadStateException.
            _autoSaveThread.Start();
        }

        public void Stop()
        {
            _terminate = true;
            
            // Signalling the event ends the current wait at once instead of after the full
            // timeout.
            _threadEvent.Set();
        }

        public IList<IReleasable> Release()
        {
            Stop();

            return null;
        }

        private void AutoSave()
        {
            _saving = true;

            if (AutoSaveChunks != null)
            {
                // Handlers run on the auto-save thread, not on the thread that called Start.
                AutoSaveChunks();
            }

            _saving = false;
        }

        private void AutoSaveProcess()
        {
            while (!_terminate)
            {
                _threadEvent.WaitOne(AutoSaveSeconds);

                // Rechecked after the wait so a Stop that woke the thread exits without one last
                // save.
                if (_terminate)
                {
                    return;
                }

                if (!_saving)
                {
                    AutoSave();
                }
            }
        }
    }
}
