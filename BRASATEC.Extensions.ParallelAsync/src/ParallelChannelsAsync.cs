/*
 * Runs an async body over an integer range or a sequence while capping how many bodies run at
 * once. With a cap of one it loops in order; otherwise one producer writes items into a bounded
 * channel sized to the cap, and cap-many consumer tasks read from it and call the body. A failing
 * body completes the channel's writer with its exception, so no further items are written, and the
 * caller awaits the producer and every consumer together. Cancellation is checked before each item
 * on every path.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace BRASATEC.Extensions.ParallelAsync
{
    public static class ParallelChannelsAsync
    {
        /// <summary>
        /// -1 makes the full overload use the processor count; no cancellation token is passed.
        /// </summary>
        public static Task ForAsync(int fromInclusive, int toExclusive, Func<int, CancellationToken, Task> body)
        {
            var maxDegreeOfParallelism = -1;
            return ForAsync(fromInclusive, toExclusive, maxDegreeOfParallelism, default(CancellationToken), body);
        }

        /// <summary>
        /// The cap must be positive or -1, else ArgumentOutOfRangeException; an empty range
        /// (fromInclusive &gt;= toExclusive) calls body zero times on both paths.
        /// </summary>
        public static async Task ForAsync(int fromInclusive, int toExclusive, int maxDegreeOfParallelism, CancellationToken cancellationToken, Func<int, CancellationToken, Task> body)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (maxDegreeOfParallelism == 0 || maxDegreeOfParallelism < -1)
            {
                throw new ArgumentOutOfRangeException(nameof(maxDegreeOfParallelism));
            }

            // Example: on an 8-processor machine -1 becomes 8, giving 8 consumers and one
            // producer.
            maxDegreeOfParallelism = maxDegreeOfParallelism == -1 ? Environment.ProcessorCount : maxDegreeOfParallelism;

            // no need to async, sequential.
            if (maxDegreeOfParallelism == 1)
            {
                // Each body is awaited before the next index starts, so indices run in ascending
                // order one at a time.
                for (var i = fromInclusive; i < toExclusive; i++)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    await body(i, cancellationToken)
                        .ConfigureAwait(continueOnCapturedContext: false);
                }
            }
            else
            {
                // Capacity equals the cap, so the producer can get at most that many items ahead;
                // Wait mode makes WriteAsync pause rather than drop items when full. SingleReader
                // is false because several consumers read, and SingleWriter matches the one
                // producer.
                var options = new BoundedChannelOptions(maxDegreeOfParallelism)
                              {
                                  AllowSynchronousContinuations = false,
                                  FullMode                      = BoundedChannelFullMode.Wait,
                                  SingleReader                  = false,
                                  SingleWriter                  = true
                              };
                var channel = Channel.CreateBounded<int>(options);

                // Slot 0 holds the producer and slots 1 through cap the consumers; e.g. cap 4
                // gives 5 tasks.
                var tasks = new Task[maxDegreeOfParallelism + 1];

                // Start generator
                tasks[0] = ProducerAsync(fromInclusive, toExclusive, channel, cancellationToken);
                for (var i = 1; i < tasks.Length; i++)
                {
                    // Passing the token means a consumer whose token is already cancelled is never
                    // started.
                    tasks[i] = Task.Run(
                        async () => { await ConsumerAsync(channel, body, cancellationToken).ConfigureAwait(continueOnCapturedContext: false); }
                      , cancellationToken
                    );
                }

                try
                {
                    // WhenAll waits for every task even after one faults, then rethrows the first
                    // recorded fault, taken in array order, so a producer fault wins.
                    await Task.WhenAll(tasks)
                              .ConfigureAwait(continueOnCapturedContext: false);
                }
                // Unwrap channel closed exceptions
                catch (ChannelClosedException ex) when (ex.InnerException != null)
                {
                    // A body failure completes the writer, so the producer's WriteAsync fails with
                    // a ChannelClosedException wrapping that failure; as the producer is first in
                    // the array, this surfaces the body's own exception instead of the wrapper.
                    throw ex.InnerException;
                }
            }
        }

        /// <summary>
        /// Same defaults as the range shortcut: the processor count and no cancellation.
        /// </summary>
        public static Task ForEachAsync<T>(IEnumerable<T> collection, Func<T, CancellationToken, Task> body)
        {
            var maxDegreeOfParallelism = -1;
            return ForEachAsync(collection, maxDegreeOfParallelism, default(CancellationToken), body);
        }

        /// <summary>
        /// Follows the same rules as the range overload; the collection is enumerated once, by the
        /// sequential loop or by the producer.
        /// </summary>
        public static async Task ForEachAsync<T>(IEnumerable<T> collection, int maxDegreeOfParallelism, CancellationToken cancellationToken, Func<T, CancellationToken, Task> body)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (maxDegreeOfParallelism == 0 || maxDegreeOfParallelism < -1)
            {
                throw new ArgumentOutOfRangeException(nameof(maxDegreeOfParallelism));
            }

            maxDegreeOfParallelism = maxDegreeOfParallelism == -1 ? Environment.ProcessorCount : maxDegreeOfParallelism;

            // no need to async, sequential.
            if (maxDegreeOfParallelism == 1)
            {
                foreach (var item in collection)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    await body(item, cancellationToken)
                        .ConfigureAwait(continueOnCapturedContext: false);
                }
            }
            else
            {
                var options = new BoundedChannelOptions(maxDegreeOfParallelism)
                              {
                                  AllowSynchronousContinuations = false,
                                  FullMode                      = BoundedChannelFullMode.Wait,
                                  SingleReader                  = false,
                                  SingleWriter                  = true
                              };
                // The channel carries the items themselves instead of indices.
                var channel = Channel.CreateBounded<T>(options);

                // Same layout as the range overload: producer in slot 0, consumers after it.
                var tasks = new Task[maxDegreeOfParallelism + 1];

                // Start generator
                tasks[0] = ProducerAsync(collection, channel, cancellationToken);
                for (var i = 1; i < tasks.Length; i++)
                {
                    tasks[i] = Task.Run(
                        async () => { await ConsumerAsync(channel, body, cancellationToken).ConfigureAwait(continueOnCapturedContext: false); }
                      , cancellationToken
                    );
                }

                try
                {
                    await Task.WhenAll(tasks)
                              .ConfigureAwait(continueOnCapturedContext: false);
                }
                // Unwrap channel closed exceptions
                catch (ChannelClosedException ex) when (ex.InnerException != null)
                {
                    // Same unwrapping as the range overload, so a body failure reaches the caller
                    // unwrapped.
                    throw ex.InnerException;
                }
            }
        }

        /// <summary>
        /// Writes each index in order, pausing whenever the channel holds cap items.
        /// </summary>
        private static async Task ProducerAsync(int                 fromInclusive, int toExclusive, Channel<int> channel
                                              , CancellationToken cancellationToken
        )
        {
            for (var i = fromInclusive; i < toExclusive; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await channel.Writer
                             .WriteAsync(i, cancellationToken)
                             .ConfigureAwait(continueOnCapturedContext: false);
            }

            // Completing lets consumers finish the buffered items and then leave their read loops;
            // without it they would wait forever.
            channel.Writer.TryComplete();
        }

        /// <summary>
        /// Several of these run at once, each awaiting one body at a time until the channel is
        /// completed and empty.
        /// </summary>
        private static async Task ConsumerAsync(Channel<int>                       channel
                                              , Func<int, CancellationToken, Task> body
                                              , CancellationToken                  cancellationToken
        )
        {
            await foreach (var item in channel.Reader.ReadAllAsync(cancellationToken).ConfigureAwait(false))
            {
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    await body(item, cancellationToken)
                        .ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    // Completing with the error stops the producer at its next write; other
                    // consumers still drain what is buffered and then see the error. If the writer
                    // is already completed, TryComplete returns false, yet this exception still
                    // reaches WhenAll through the rethrow.
                    channel.Writer.TryComplete(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike the range producer, failures from enumerating the collection or from a cancelled
        /// write are also handed to the channel.
        /// </summary>
        private static async Task ProducerAsync<T>(IEnumerable<T>     collection, Channel<T> channel
                                                 , CancellationToken  cancellationToken
        )
        {
            try
            {
                foreach (var item in collection)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await channel.Writer
                                 .WriteAsync(item, cancellationToken)
                                 .ConfigureAwait(continueOnCapturedContext: false);
                }
            }
            catch (Exception ex)
            {
                // Completing with the error ends the consumers' read loops.
                channel.Writer.TryComplete(ex);
                throw;
            }

            // Normal completion, reached only when every item was written.
            channel.Writer.TryComplete();
        }

        /// <summary>
        /// Same as the range consumer, with the item passed to body directly.
        /// </summary>
        private static async Task ConsumerAsync<T>(Channel<T>                       channel
                                                 , Func<T, CancellationToken, Task> body
                                                 , CancellationToken                cancellationToken
        )
        {
            await foreach (var item in channel.Reader.ReadAllAsync(cancellationToken)
                                              .ConfigureAwait(false))
            {
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    await body(item, cancellationToken)
                        .ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex)
                {
                    // Stops further writes; the rethrow keeps this task faulted so WhenAll reports
                    // it.
                    channel.Writer.TryComplete(ex);
                    throw;
                }
            }
        }
    }
}
