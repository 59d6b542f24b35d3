/*
 * Settings and worker for fetching pages through a callback. The worker runs DoWork on a
 * long-running task. For each page request it starts a task that calls PageRequested and blocks
 * until the supplied completion source is given a result. When that task finishes,
 * ProcessCompletedTask retries on failure, updates the count, builds the schema once, keeps group
 * and summary information, and raises PageLoaded with a GenericDataSourcePage on the execution
 * context.
 */
using Synetors;
using Synetors.Controls;
using Synetors.Controls.DataSource;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Values the provider copies into the worker at creation; the description collections are
	/// passed by reference.
	/// </summary>
	internal class GenericVirtualDataProviderWorkerSettings : AsyncVirtualDataSourceDataProviderWorkerSettings
	{
		public PageRequestedCallback PageRequested { get; set; }

		public SortDescriptionCollection SortDescriptions { get; set; }

		public SortDescriptionCollection GroupDescriptions { get; set; }

		public SummaryDescriptionCollection SummaryDescriptions { get; set; }

		public FilterExpressionCollection FilterExpressions { get; set; }

		public DataSourceSummaryScope SummaryScope { get; set; }
	}

	internal class GenericVirtualDataProviderWorker : AsyncVirtualDataSourceProviderWorker
	{
		#region Member variables
		ISectionInformation[] _groupInformation;
		ISummaryResult[] _summaryInformation;
		#endregion

		#region Properties
		protected PageRequestedCallback PageRequested { get; set; }

		/// <summary>
		/// Gets or sets a collection of sort descriptions to be used for sorting the queried data.
		/// </summary>
		public SortDescriptionCollection SortDescriptions { get; set; }

		/// <summary>
		/// Gets or sets a collection of sort descriptions to be used for grouping the queried data.
		/// </summary>
		public SortDescriptionCollection GroupDescriptions { get; set; }

		/// <summary>
		/// Gets or sets a collection of SummaryDescription instances that specify which summaries should be calculated.
		/// </summary>
		public SummaryDescriptionCollection SummaryDescriptions { get; set; }

		/// <summary>
		/// Gets or sets a collection of IFilterExpression instances to be used to filter the returned data.
		/// </summary>
		public FilterExpressionCollection FilterExpressions { get; set; }

		/// <summary>
		/// Gets or sets a DataSourceSummaryScope that indicated how the summaries should be calculated.
		/// </summary>
		public DataSourceSummaryScope SummaryScope { get; set; }
		#endregion

		#region Constructor
		public GenericVirtualDataProviderWorker(GenericVirtualDataProviderWorkerSettings settings)
			: base(settings)
		{
			PageRequested = settings.PageRequested;

			Task.Factory.StartNew(() =>
			{
				DoWork();
			}, TaskCreationOptions.LongRunning);

			SortDescriptions = settings.SortDescriptions;
			GroupDescriptions = settings.GroupDescriptions;
			FilterExpressions = settings.FilterExpressions;
			SummaryDescriptions = settings.SummaryDescriptions;
			SummaryScope = settings.SummaryScope;
		}
		#endregion

		#region Methods

		/// <summary>
		/// The page size is read under SyncLock, and the request's ID and index are copied to
		/// locals so the task does not read them from the request later. The task blocks on
		/// source.Task.Result until the filler completes the source, tying up a task thread while
		/// it waits. The request is added to Tasks under the same lock.
		/// </summary>
		protected override void MakeTaskForRequest(AsyncDataSourcePageRequest request, int retryDelay)
		{
			int pageSize = 0;
			Task task;
			lock (SyncLock)
			{
				pageSize = ActualPageSize;
			}
			int requestId = request.Id;
			int requestIndex = request.Index;
			task = Task.Factory.StartNew<object>(
					() =>
					{
						var source = new TaskCompletionSource<object>();

						PageRequested(requestId, requestIndex, pageSize, source);
						return source.Task.Result;
					}
				);

			request.TaskHolder = new AsyncDataSourcePageTaskHolder();
			request.TaskHolder.Task = task;

			lock (SyncLock)
			{
				Tasks.Add(request);
			}
		}

		protected override void ProcessCompletedTask(AsyncDataSourcePageTaskHolder task, int retryDelay, int index,
			AsyncVirtualDataSourceProviderTaskDataHolder taskDataHolder)
		{
			GenericPageResponse response = null;
			try
			{
				response = (GenericPageResponse)((Task<object>)task.Task).Result;
			}
			catch (Exception)
			{
				RetryIndex(index, retryDelay);
				return;
			}

			// A schema request answered without schema properties is treated as not ready and
			// retried.
			if (index == SchemaRequestIndex && response.SchemaProperties.Count == 0)
			{
				RetryIndex(index, retryDelay);
				return;
			}

			// -1 or below means "unknown", leaving the current count unchanged.
			if (response.TotalCount > -1)
			{
				ActualCount = response.TotalCount;
			}

			var schema = ActualSchema;
			// The schema is built from the first response that carries properties and is then
			// reused for every later page.
			if (schema == null && response.SchemaProperties.Count > 0)
			{
				schema = new DefaultDataSourceSchema(
					response.SchemaProperties.ToArray(),
					response.SchemaPropertyTypes.ToArray(),
					response.SchemaPrimaryKeys.ToArray(),
					null,
					null);

				ActualSchema = schema;
			}

			// Group and summary information is taken from the first response that has any and is
			// reused for all later pages; it is kept only when matching descriptions exist.
			if (_groupInformation == null && GroupDescriptions.All.Count > 0 && response.Groups.Count > 0)
			{
				_groupInformation = response.Groups.ToArray();
			}

			if (_summaryInformation == null && SummaryDescriptions.All.Count > 0 && response.Summaries.Count > 0)
			{
				_summaryInformation = response.Summaries.ToArray();
			}

			FinishProcessingCompletedTask(task.Task, index, schema, response);
		}

		/// <summary>
		/// A response without Items becomes an empty page (Count 0). The page size is learned once,
		/// from the first non-last page with rows: if it returns 50 rows, ActualPageSize becomes 50
		/// and is never updated again.
		/// </summary>
		void FinishProcessingCompletedTask(
			Task task,
			int pageIndex,
			IDataSourceSchema schema,
			GenericPageResponse response)
		{
			if (response != null)
			{
				GenericDataSourcePage pageData = null;

				if (response.Items != null)
				{
					pageData = new GenericDataSourcePage(response.Items, schema, _groupInformation, _summaryInformation, pageIndex);

					if (!IsLastPage(pageIndex))
					{
						if (pageData.Count() > 0 && !PopulatedActualPageSize)
						{
							PopulatedActualPageSize = true;
							this.ActualPageSize = pageData.Count();
						}
					}
				}
				else
				{
					pageData = new GenericDataSourcePage(null, schema, _groupInformation, _summaryInformation, pageIndex);
				}

				if (PageLoaded != null)
				{
					if (ExecutionContext != null)
					{
						if (ExecutionContext == null || PageLoaded == null)
						{
							Shutdown();
							return;
						}

						ExecutionContext.Execute(
							() =>
							{
								// PageLoaded is checked again when the queued action runs, because
								// it may have been cleared since scheduling; if it is now null,
								// the worker shuts down.
								if (PageLoaded == null)
								{
									Shutdown();
									return;
								}

								PageLoaded(pageData, ActualCount, this.ActualPageSize);
							}
						);
					}
					else
					{
						if (PageLoaded == null)
						{
							Shutdown();
							return;
						}

						PageLoaded(pageData, ActualCount, this.ActualPageSize);
					}
				}
			}
		}
		#endregion
	}
}
