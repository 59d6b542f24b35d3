using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Synetors.Controls.DataSource.Transactions;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// What a virtual data provider hands each new worker.
	/// </summary>
	internal class AsyncVirtualDataSourceDataProviderWorkerSettings
	{
		public int PageSizeRequested { get; set; }

		public DataSourcePageLoadedCallback PageLoaded { get; set; }

		public IDataSourceExecutionContext ExecutionContext { get; set; }
	}

	/// <summary>
	/// One page asked of a worker; TaskHolder holds the task that fetches it.
	/// </summary>
	internal class AsyncDataSourcePageRequest
	{
		public int Id { get; set; }

		public int Index { get; set; }

		public DataSourcePageRequestPriority Priority { get; set; }

		public AsyncDataSourcePageTaskHolder TaskHolder { get; set; }

		internal int RetryDelay { get; set; }

		internal DateTime NotBefore { get; set; }
	}

	internal class AsyncDataSourcePageTaskHolder
	{
		public Task Task { get; set; }
	}

	/// <summary>
	/// The request whose task completed, handed to ProcessCompletedTask with it.
	/// </summary>
	internal class AsyncVirtualDataSourceProviderTaskDataHolder
	{
		public AsyncDataSourcePageRequest Request { get; set; }
	}

	/// <summary>
	/// Fetches pages for a virtual data provider on a background loop (DoWork, started by the
	/// subclass). Page requests wait in a queue (high priority first); the subclass starts a task
	/// for each (MakeTaskForRequest) and, once it completes, turns its result into a page
	/// (ProcessCompletedTask). A failed request is retried after a growing delay.
	/// </summary>
	internal abstract class AsyncVirtualDataSourceProviderWorker
	{
		/// <summary>
		/// The page index that asks only for the schema and the count.
		/// </summary>
		public const int SchemaRequestIndex = -1;

		private const int MaxTasksInFlight = 4;
		private const int FirstRetryDelay = 100;
		private const int MaxRetryDelay = 5000;

		private readonly LinkedList<AsyncDataSourcePageRequest> _queue = new LinkedList<AsyncDataSourcePageRequest>();
		private readonly AutoResetEvent _workAvailable = new AutoResetEvent(false);
		private readonly List<AsyncDataSourcePageRequest> _tasks = new List<AsyncDataSourcePageRequest>();
		private readonly object _syncLock = new object();
		private volatile bool _isShutdown;
		// Request ids stay unique across workers: a provider keeps answering by id while it
		// replaces its worker.
		private static int _nextRequestId;

		protected AsyncVirtualDataSourceProviderWorker(AsyncVirtualDataSourceDataProviderWorkerSettings settings)
		{
			this.ActualPageSize = settings.PageSizeRequested;
			this.PageLoaded = settings.PageLoaded;
			this.ExecutionContext = settings.ExecutionContext;
		}

		protected object SyncLock { get { return _syncLock; } }

		/// <summary>
		/// The requests whose tasks are running; guarded by SyncLock.
		/// </summary>
		protected List<AsyncDataSourcePageRequest> Tasks { get { return _tasks; } }

		protected int ActualPageSize { get; set; }

		protected bool PopulatedActualPageSize { get; set; }

		protected int ActualCount { get; set; }

		protected IDataSourceSchema ActualSchema { get; set; }

		protected DataSourcePageLoadedCallback PageLoaded { get; set; }

		protected IDataSourceExecutionContext ExecutionContext { get; set; }

		public bool IsShutdown { get { return _isShutdown; } }

		/// <summary>
		/// Queues a page unless it is already queued or being fetched (a high-priority repeat
		/// moves it to the front). Returns false once the worker is shut down.
		/// </summary>
		public bool AddPageRequest(int pageIndex, DataSourcePageRequestPriority priority)
		{
			lock (_syncLock)
			{
				if (_isShutdown)
				{
					return false;
				}
				for (int i = 0; i < _tasks.Count; i++)
				{
					if (_tasks[i].Index == pageIndex)
					{
						return true;
					}
				}
				for (LinkedListNode<AsyncDataSourcePageRequest> node = _queue.First; node != null; node = node.Next)
				{
					if (node.Value.Index == pageIndex)
					{
						if (priority == DataSourcePageRequestPriority.High)
						{
							_queue.Remove(node);
							_queue.AddFirst(node);
						}
						return true;
					}
				}
				AsyncDataSourcePageRequest request = new AsyncDataSourcePageRequest();
				request.Id = Interlocked.Increment(ref _nextRequestId);
				request.Index = pageIndex;
				request.Priority = priority;
				request.RetryDelay = FirstRetryDelay;
				if (priority == DataSourcePageRequestPriority.High)
				{
					_queue.AddFirst(request);
				}
				else
				{
					_queue.AddLast(request);
				}
			}
			_workAvailable.Set();
			return true;
		}

		public void RemovePageRequest(int pageIndex)
		{
			lock (_syncLock)
			{
				LinkedListNode<AsyncDataSourcePageRequest> node = _queue.First;
				while (node != null)
				{
					LinkedListNode<AsyncDataSourcePageRequest> next = node.Next;
					if (node.Value.Index == pageIndex)
					{
						_queue.Remove(node);
					}
					node = next;
				}
			}
		}

		public void RemoveAllPageRequests()
		{
			lock (_syncLock)
			{
				_queue.Clear();
			}
		}

		public void Shutdown()
		{
			_isShutdown = true;
			_workAvailable.Set();
		}

		/// <summary>
		/// Writing changes back is up to a worker that talks to a store; this one only reads.
		/// </summary>
		public virtual void CreateBatchRequest(TransactionState[] changes)
		{
			throw new NotSupportedException("This data provider does not write changes back.");
		}

		protected abstract void MakeTaskForRequest(AsyncDataSourcePageRequest request, int retryDelay);

		protected abstract void ProcessCompletedTask(AsyncDataSourcePageTaskHolder task, int retryDelay, int index, AsyncVirtualDataSourceProviderTaskDataHolder taskDataHolder);

		/// <summary>
		/// Queues the page again after retryDelay milliseconds; the next retry waits twice as
		/// long (up to a limit).
		/// </summary>
		protected void RetryIndex(int index, int retryDelay)
		{
			lock (_syncLock)
			{
				if (_isShutdown)
				{
					return;
				}
				AsyncDataSourcePageRequest request = new AsyncDataSourcePageRequest();
				request.Id = Interlocked.Increment(ref _nextRequestId);
				request.Index = index;
				request.Priority = DataSourcePageRequestPriority.Normal;
				request.RetryDelay = Math.Min(Math.Max(retryDelay, FirstRetryDelay) * 2, MaxRetryDelay);
				request.NotBefore = DateTime.UtcNow.AddMilliseconds(retryDelay);
				_queue.AddLast(request);
			}
			_workAvailable.Set();
		}

		/// <summary>
		/// Whether the page holds the last rows of the known count.
		/// </summary>
		protected bool IsLastPage(int pageIndex)
		{
			if (pageIndex < 0 || this.ActualPageSize <= 0)
			{
				return false;
			}
			return (pageIndex + 1) * this.ActualPageSize >= this.ActualCount;
		}

		/// <summary>
		/// The worker loop: start tasks for queued requests, hand completed ones to
		/// ProcessCompletedTask, and sleep until there is more to do. Ends at Shutdown.
		/// </summary>
		protected void DoWork()
		{
			while (!_isShutdown)
			{
				List<AsyncDataSourcePageRequest> toStart = new List<AsyncDataSourcePageRequest>();
				List<AsyncDataSourcePageRequest> completed = new List<AsyncDataSourcePageRequest>();
				lock (_syncLock)
				{
					for (int i = _tasks.Count - 1; i >= 0; i--)
					{
						if (_tasks[i].TaskHolder != null && _tasks[i].TaskHolder.Task.IsCompleted)
						{
							completed.Add(_tasks[i]);
							_tasks.RemoveAt(i);
						}
					}
					DateTime now = DateTime.UtcNow;
					LinkedListNode<AsyncDataSourcePageRequest> node = _queue.First;
					while (node != null && _tasks.Count + toStart.Count < MaxTasksInFlight)
					{
						LinkedListNode<AsyncDataSourcePageRequest> next = node.Next;
						if (node.Value.NotBefore <= now)
						{
							_queue.Remove(node);
							toStart.Add(node.Value);
						}
						node = next;
					}
				}
				for (int i = completed.Count - 1; i >= 0 && !_isShutdown; i--)
				{
					AsyncVirtualDataSourceProviderTaskDataHolder holder = new AsyncVirtualDataSourceProviderTaskDataHolder();
					holder.Request = completed[i];
					this.ProcessCompletedTask(completed[i].TaskHolder, completed[i].RetryDelay, completed[i].Index, holder);
				}
				for (int i = 0; i < toStart.Count && !_isShutdown; i++)
				{
					this.MakeTaskForRequest(toStart[i], toStart[i].RetryDelay);
				}
				if (completed.Count == 0 && toStart.Count == 0)
				{
					_workAvailable.WaitOne(20);
				}
			}
		}
	}
}
