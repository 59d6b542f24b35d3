/*
 * Exposes a channel reader as an async stream: it waits until items are available or the channel
 * completes, drains every buffered item, then waits again, and ends once the writer has completed
 * and the buffer is empty.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Channels;

namespace BRASATEC.Extensions.ParallelAsync
{
    public static class ChannelReaderExtensions
    {
        /// <summary>
        /// Reads all items from the channel.
        /// </summary>
        public static async IAsyncEnumerable<T> ReadAllAsync<T>(this ChannelReader<T> channelReader, [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            while (await channelReader.WaitToReadAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false))
            {
                // TryRead fails only when the buffer is empty, which hands control back to the
                // outer wait.
                while (channelReader.TryRead(out var item))
                {
                    yield return item;
                }
            }
        }
    }
}
