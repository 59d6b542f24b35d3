/*
 * Forwards progress values to a handler while keeping only the newest value that is still waiting.
 * Report writes into a one-slot channel, and a background loop reads from it one value at a time.
 * The loop hands each value to a Progress<T>, which runs the handler on the context captured at
 * construction, then waits until the handler finishes. DisposeAsync closes the channel and waits
 * for that loop to end.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace BRASATEC.Extensions.ParallelAsync;

public class ThrottledProgress<T> : IProgress<T>, IAsyncDisposable
{
    private readonly IProgress<T> _progress;
    private readonly Channel<T> _channel;
    private Task _completion;
    /// <summary>
    /// The loop sets this before each report; the handler's finally completes it, so the loop
    /// resumes even if the handler throws.
    /// </summary>
    private TaskCompletionSource<bool> _reportHandled;

    public ThrottledProgress(Action<T> handleReport)
    {
        _progress = new Progress<T>(value =>
        {
            try { handleReport(value); }
            finally { _reportHandled?.TrySetResult(true); }
        });

        // With one slot and DropOldest, a new report replaces any value the loop has not yet
        // taken.
        _channel = Channel.CreateBounded<T>(new BoundedChannelOptions(1)
        {
            AllowSynchronousContinuations = false,
            FullMode = BoundedChannelFullMode.DropOldest,
            SingleReader = true,
            SingleWriter = true
        });

        _completion = ConsumeAsync();
    }

    private async Task ConsumeAsync()
    {
        await foreach (var value in _channel.Reader.ReadAllAsync().ConfigureAwait(false))
        {
            var handled = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            _reportHandled = handled;
            _progress.Report(value);
            // Waiting here keeps at most one handler call pending at a time.
            await handled.Task.ConfigureAwait(false);
        }
    }

    void IProgress<T>.Report(T value)
    {
        _channel.Writer.TryWrite(value);
    }

    public async ValueTask DisposeAsync()
    {
        if (_completion is not null)
        {
            // Completing the writer lets ReadAllAsync finish after any buffered value is handled;
            // clearing _completion makes repeated disposal do nothing.
            _channel.Writer.TryComplete();
            await _completion.ConfigureAwait(false);
            _completion = null;
        }
    }
}
