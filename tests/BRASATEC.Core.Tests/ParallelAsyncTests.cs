/*
 * Exercises ParallelChannelsAsync.ForAsync and ForEachAsync and the ThrottledProgress reporter.
 * The loop tests check that every index is visited, that no more bodies run at once than the given
 * bound, and that a bound of zero is refused. They also check that a body's exception, or a
 * failure inside the source sequence, reaches the awaiting caller as its own type. The progress
 * tests check that the last report arrives after disposal. They also check that reports made while
 * a post is still pending are folded into the newest one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Extensions.ParallelAsync;
using Xunit;

namespace BRASATEC.Core.Tests
{
    public class ParallelAsyncTests
    {
        [Fact]
        public async Task B58_ForAsyncAndForEachAsyncVisitEveryItemWithinTheBound()
        {
            var seen = new ConcurrentBag<int>();
            // Shared by all concurrent bodies and changed only through Interlocked.
            int running = 0, peak = 0;
            await ParallelChannelsAsync.ForAsync(0, 20, 3, CancellationToken.None, async (i, ct) =>
            {
                var now = Interlocked.Increment(ref running);
                InterlockedMax(ref peak, now);
                // The delay keeps bodies overlapping, so the peak can reach the bound of 3.
                await Task.Delay(5, ct);
                seen.Add(i);
                Interlocked.Decrement(ref running);
            });
            Assert.Equal(Enumerable.Range(0, 20), seen.OrderBy(i => i));
            Assert.InRange(peak, 1, 3);

            var words = new ConcurrentBag<string>();
            // This overload takes no bound and no token.
            await ParallelChannelsAsync.ForEachAsync(new[] { "a", "b", "c" }, (w, ct) => { words.Add(w); return Task.CompletedTask; });
            Assert.Equal(new[] { "a", "b", "c" }, words.OrderBy(w => w));
        }

        [Fact]
        public async Task B58_ABodyFailureReachesTheCallerAsItsOwnException()
        {
            var ex = await Assert.ThrowsAsync<InvalidOperationException>(() =>
                ParallelChannelsAsync.ForAsync(0, 50, 2, CancellationToken.None, (i, ct) =>
                    i == 7 ? throw new InvalidOperationException("seven") : Task.CompletedTask));
            Assert.Equal("seven", ex.Message);
            // A bound of 0 is refused with ArgumentOutOfRangeException.
            await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() =>
                ParallelChannelsAsync.ForAsync(0, 1, 0, CancellationToken.None, (i, ct) => Task.CompletedTask));
        }

        [Fact]
        public async Task B58_ThrottledProgressDeliversTheLastReport()
        {
            var done = new TaskCompletionSource<bool>();
            var progress = new ThrottledProgress<int>(v => { if (v == 99) done.TrySetResult(true); });
            for (var i = 0; i < 100; i++)
            {
                ((IProgress<int>)progress).Report(i);
            }
            // The handler may run after disposal on another thread, so the wait below allows up to
            // 10 seconds.
            await progress.DisposeAsync();
            await Task.WhenAny(done.Task, Task.Delay(10000));
            Assert.True(done.Task.IsCompleted);
        }

        [Fact]
        public async Task B58_ForEachAsyncReportsAFailureOfTheCollection()
        {
            // The iterator yields 1 and then throws on the next MoveNext.
            IEnumerable<int> Items() { yield return 1; throw new InvalidOperationException("source"); }
            var run = ParallelChannelsAsync.ForEachAsync(Items(), 2, CancellationToken.None, (i, ct) => Task.CompletedTask);
            // Checks that the run finishes rather than hanging once the sequence fails.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(10000)));
            Assert.Equal("source", (await Assert.ThrowsAsync<InvalidOperationException>(() => run)).Message);
        }

        [Fact]
        public async Task B58_ThrottledProgressPostsTheNextReportOnlyAfterTheHandlerRan()
        {
            var context = new QueueContext();
            var seen = new List<int>();
            var previous = SynchronizationContext.Current;
            // The context is current only while the reporter is built, so ThrottledProgress must
            // take it at construction; its posts then land in the test's queue.
            SynchronizationContext.SetSynchronizationContext(context);
            var progress = new ThrottledProgress<int>(seen.Add);
            SynchronizationContext.SetSynchronizationContext(previous);
            IProgress<int> sink = progress;
            sink.Report(1);
            // The first report posts one callback.
            Assert.True(SpinWait.SpinUntil(() => !context.Posted.IsEmpty, 5000));
            sink.Report(2);
            sink.Report(3);
            Thread.Sleep(100);
            // Reports 2 and 3 arrive while that callback is pending and cause no second post.
            Assert.Single(context.Posted);
            // Running the callback delivers 1, and only then is the next post made, carrying 3; 2
            // is dropped, which gives [1, 3] at the end.
            context.RunNext();
            Assert.True(SpinWait.SpinUntil(() => !context.Posted.IsEmpty, 5000));
            context.RunNext();
            await progress.DisposeAsync();
            Assert.Equal(new[] { 1, 3 }, seen);
        }

        private class QueueContext : SynchronizationContext
        {
            public ConcurrentQueue<Action> Posted { get; } = new ConcurrentQueue<Action>();

            /// <summary>
            /// Queues callbacks instead of running them, so the test decides when each handler
            /// runs.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Posted.Enqueue(() => d(state));

            public void RunNext()
            {
                // Runs the oldest queued callback on the calling thread.
                Posted.TryDequeue(out var next);
                next();
            }
        }

        /// <summary>
        /// Raises target to value if value is larger. The loop retries when another thread changed
        /// target between the read and CompareExchange, and stops once target is at least value.
        /// For example, target 2 and value 3 swap in 3.
        /// </summary>
        private static void InterlockedMax(ref int target, int value)
        {
            int current;
            while ((current = Volatile.Read(ref target)) < value && Interlocked.CompareExchange(ref target, value, current) != current)
            {
            }
        }
    }
}
