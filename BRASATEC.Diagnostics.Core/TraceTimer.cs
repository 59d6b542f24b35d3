using System;
using System.Diagnostics;

namespace BRASATEC.Diagnostics.Core
{
    /// <summary>
    /// Writes how long a block took to the trace when it finishes (using or Finish), if enabled.
    /// </summary>
    public sealed class TraceTimer : IDisposable
    {
        private readonly string _message;
        private readonly bool _enabled;
        private readonly Stopwatch _watch = Stopwatch.StartNew();
        private bool _finished;

        public TraceTimer(string message, bool enabled = true)
        {
            _message = message;
            _enabled = enabled;
        }

        public TimeSpan Elapsed => _watch.Elapsed;

        public void Finish()
        {
            Finish(true);
        }

        /// <summary>
        /// Stops the timer; the time is written only when write is true.
        /// </summary>
        public void Finish(bool write)
        {
            if (_finished)
                return;

            _finished = true;
            _watch.Stop();
            if (_enabled && write)
                Trace.WriteLine($"{_message}: {_watch.Elapsed.TotalMilliseconds:0.0} ms");
        }

        public void Dispose()
        {
            Finish();
        }
    }
}
