/*
 * Bridges an asynchronous page-fetching worker to an outside party that supplies page contents
 * through a sequence of imperative calls. The worker invokes OnPageRequested; on the execution
 * context this records a pending GenericPageResponse keyed by request ID and raises PageRequested.
 * The handler then calls FillPageStart with that ID, any mix of column, count, schema, group and
 * summary calls, and finally FillPageEnd, which completes the worker's TaskCompletionSource with
 * the response and drops it from the pending set. Only one request is filled at a time, tracked in
 * _activeRequestId. Group values and summaries go to the group opened by FillGroupStart, or to the
 * page when no group is open.
 */
using Synetors;
using Synetors.Controls;
using Synetors.Controls.DataSource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Synetors.Controls.DataSource
{
	internal class GenericInternalVirtualDataProvider : BaseVirtualDataProvider
	{
		public event PageRequestedEventHandler PageRequested;

		public GenericInternalVirtualDataProvider()
		{
			
		}

		/// <summary>
		/// -1 means no page is being filled; FillPageStart sets it and FillPageEnd resets it.
		/// </summary>
		int _activeRequestId = -1;
		/// <summary>
		/// Index into the active response's Groups of the currently open group; -1 means summaries
		/// go to the page-level list.
		/// </summary>
		int _activeGroupId = -1;
		/// <summary>
		/// Responses announced through PageRequested but not yet ended, keyed by request ID; added
		/// in OnPageRequested and removed in FillPageEnd.
		/// </summary>
		FastIterationDictionary<int, GenericPageResponse> _pendingResponses = new FastIterationDictionary<int, GenericPageResponse>();

		protected override AsyncVirtualDataSourceProviderWorker CreateWorker()
		{
			// No worker is created while the provider is not in a valid state.
			if (false == Valid())
			{
				return null;
			}
			else
			{
				return new GenericVirtualDataProviderWorker(
					(GenericVirtualDataProviderWorkerSettings)GetWorkerSettings(null));
			}
		}

		/// <summary>
		/// The incoming settings argument is not used; a fresh generic settings object carrying the
		/// callback, the current description collections and the summary scope is passed to the
		/// base, which fills the remaining common settings.
		/// </summary>
		protected override AsyncVirtualDataSourceDataProviderWorkerSettings GetWorkerSettings(
			AsyncVirtualDataSourceDataProviderWorkerSettings settings)
		{
			var genericSettings = new GenericVirtualDataProviderWorkerSettings();
			genericSettings.PageRequested = new PageRequestedCallback(OnPageRequested);
			genericSettings.SortDescriptions = SortDescriptions;
			genericSettings.GroupDescriptions = GroupDescriptions;
			genericSettings.FilterExpressions = FilterExpressions;
			genericSettings.SummaryDescriptions = SummaryDescriptions;
			genericSettings.SummaryScope = SummaryScope;
			return base.GetWorkerSettings(genericSettings);
		}

		[WeakAttribute]
		void OnPageRequested(int requestId, int pageIndex, int pageSize, TaskCompletionSource<object> completionSource)
		{
			// Runs on the execution context. The response is registered before the event is
			// raised, so a handler can call FillPageStart with the ID synchronously.
			ExecutionContext.Execute(() =>
			{
				var response = new GenericPageResponse();
				response.RequestID = requestId;
				response.CompletionSource = completionSource;
				// Starts as the provider's current count; FillCount replaces it when the filler
				// knows a newer total.
				response.TotalCount = this.ActualCount;
				_pendingResponses.Add(requestId, response);

				if (PageRequested != null)
				{
					var args = new PageRequestedEventArgs();
					// A schema request is marked by the worker's reserved schema index rather than
					// by a real page number.
					args.IsSchemaRequest = pageIndex == AsyncVirtualDataSourceProviderWorker.SchemaRequestIndex;
					args.RequestId = requestId;
					// The data source ID is always reported as -1.
					args.DataSourceId = -1;
					args.PageIndex = pageIndex;
					args.PageSize = pageSize;
					PageRequested(this, args);
				}
			});
		}

		/// <summary>
		/// Shared guard for every fill call: throws unless FillPageStart has set an active request,
		/// and creates Items lazily, so a page ended without any column data still has an empty,
		/// non-null Items list.
		/// </summary>
		GenericPageResponse EnsureResponse()
		{
			if (_activeRequestId == -1)
			{
				throw new InvalidOperationException("Must call FillPageStart before trying to fill a page.");
			}

			var response = _pendingResponses[_activeRequestId];

			if (response.Items == null)
			{
				response.Items = new List<Dictionary<string, object>>();
			}

			return response;
		}

		/// <summary>
		/// Selects the pending response that later fill calls write into; the ID must be one
		/// announced by PageRequested and not yet ended.
		/// </summary>
		public void FillPageStart(int requestId)
		{
			_activeRequestId = requestId;

			if (_pendingResponses.ContainsKey(_activeRequestId) == false)
			{
				throw new InvalidOperationException("The provided request ID is not valid.");
			}
		}

		/// <summary>
		/// Setting the result unblocks the worker task waiting on the completion source; only after
		/// that is the response forgotten and the active ID cleared, ready for the next
		/// FillPageStart.
		/// </summary>
		public void FillPageEnd()
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			response.CompletionSource.SetResult(response);

			_pendingResponses.Remove(_activeRequestId);
			_activeRequestId = -1;
		}

		/// <summary>
		/// The worker copies this into its ActualCount only when the value is greater than -1.
		/// </summary>
		public void FillCount(int count)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			response.TotalCount = count;
		}


		/// <summary>
		/// Value i is written to row i, adding rows as needed, so columns may be filled in any
		/// order and with different lengths: after FillColumnInt("A", [1,2,3]) and
		/// FillColumnString("B", ["x"]) there are three rows and only the first has B.
		/// </summary>
		public void FillColumnBool(string column, bool[] values)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				if (i >= response.Items.Count)
				{
					response.Items.Add(new Dictionary<string, object>());
				}
				response.Items[i][column] = values[i];
			}
		}

		/// <summary>
		/// Same row-by-index filling as FillColumnBool, with each int boxed into the row
		/// dictionary.
		/// </summary>
		public void FillColumnInt(string column, int[] values)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				if (i >= response.Items.Count)
				{
					response.Items.Add(new Dictionary<string, object>());
				}
				response.Items[i][column] = values[i];
			}
		}

		/// <summary>
		/// Same row-by-index filling as FillColumnBool, for double values.
		/// </summary>
		public void FillColumnDouble(string column, double[] values)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				if (i >= response.Items.Count)
				{
					response.Items.Add(new Dictionary<string, object>());
				}
				response.Items[i][column] = values[i];
			}
		}

		/// <summary>
		/// Same row-by-index filling as FillColumnBool; null entries are stored as null values
		/// under the column key.
		/// </summary>
		public void FillColumnString(string column, string[] values)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				if (i >= response.Items.Count)
				{
					response.Items.Add(new Dictionary<string, object>());
				}
				response.Items[i][column] = values[i];
			}
		}

		/// <summary>
		/// Same row-by-index filling as FillColumnBool, for DateTime values.
		/// </summary>
		public void FillColumnDate(string column, DateTime[] values)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				if (i >= response.Items.Count)
				{
					response.Items.Add(new Dictionary<string, object>());
				}
				response.Items[i][column] = values[i];
			}
		}

		/// <summary>
		/// Appends the name and its mapped type to two parallel lists, so position i in
		/// SchemaProperties matches position i in SchemaPropertyTypes; the worker turns both into a
		/// schema on the first response that has any properties.
		/// </summary>
		public void AddSchemaProperty(string propertyName, GenericDataSourceSchemaPropertyType propertyType)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			response.SchemaProperties.Add(propertyName);

			switch (propertyType)
			{
				case GenericDataSourceSchemaPropertyType.BooleanValue:
					response.SchemaPropertyTypes.Add(DataSourceSchemaPropertyType.BooleanValue);
					break;
				case GenericDataSourceSchemaPropertyType.IntValue:
					response.SchemaPropertyTypes.Add(DataSourceSchemaPropertyType.IntValue);
					break;
				case GenericDataSourceSchemaPropertyType.DoubleValue:
					response.SchemaPropertyTypes.Add(DataSourceSchemaPropertyType.DoubleValue);
					break;
				case GenericDataSourceSchemaPropertyType.DateTimeValue:
					response.SchemaPropertyTypes.Add(DataSourceSchemaPropertyType.DateTimeValue);
					break;
				case GenericDataSourceSchemaPropertyType.StringValue:
					response.SchemaPropertyTypes.Add(DataSourceSchemaPropertyType.StringValue);
					break;
			}
		}

		/// <summary>
		/// Appends a section covering the given row range and makes it the open group; calling this
		/// again before FillGroupEnd simply switches the open group to the new section.
		/// </summary>
		public void FillGroupStart(int startIndex, int endIndex)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			var section = new GenericSectionInformation();
			section.StartIndex = startIndex;
			section.EndIndex = endIndex;
			response.Groups.Add(section);
			_activeGroupId = response.Groups.Count - 1;
		}

		/// <summary>
		/// After this, summaries go to the page-level list again.
		/// </summary>
		public void FillGroupEnd()
		{
			_activeGroupId = -1;
		}

		public void FillGroupValueInt(string propertyName, int value)
		{
			FillGroupValue(propertyName, value);
		}

		public void FillGroupValueDouble(string propertyName, double value)
		{
			FillGroupValue(propertyName, value);
		}

		public void FillGroupValueString(string propertyName, string value)
		{
			FillGroupValue(propertyName, value);
		}

		public void FillGroupValueDate(string propertyName, DateTime value)
		{
			FillGroupValue(propertyName, value);
		}

		/// <summary>
		/// Each call appends one property/value pair to the open group's key, so repeated calls
		/// build a multi-part group key. Throws when no group is open.
		/// </summary>
		void FillGroupValue(string propertyName, object value)
		{
			var response = EnsureResponse();
			if(response == null)
			{
				return;
			}

			if (_activeGroupId == -1)
			{
				throw new InvalidOperationException("Must call FillGroupStart before trying to fill a group.");
			}

			(response.Groups[_activeGroupId] as GenericSectionInformation).AddGroup(propertyName, value);
		}

		/// <summary>
		/// The typed AddSummary wrappers only box the value and defer to AddSummary.
		/// </summary>
		public void AddSummaryInt(string propertyName, DataSourceSummaryOperand operand, int value)
		{
			AddSummary(propertyName, operand, value);
		}

		public void AddSummaryDouble(string propertyName, DataSourceSummaryOperand operand, double value)
		{
			AddSummary(propertyName, operand, value);
		}
		
		public void AddSummaryString(string propertyName, DataSourceSummaryOperand operand, string value)
		{
			AddSummary(propertyName, operand, value);
		}
		
		public void AddSummaryDate(string propertyName, DataSourceSummaryOperand operand, DateTime value)
		{
			AddSummary(propertyName, operand, value);
		}

		/// <summary>
		/// While a group is open, the summary belongs to that group; otherwise it is a page-level
		/// summary in response.Summaries.
		/// </summary>
		void AddSummary(string propertyName, DataSourceSummaryOperand operand, object value)
		{
			var response = EnsureResponse();
			if (response == null)
			{
				return;
			}

			if (_activeGroupId != -1)
			{
				(response.Groups[_activeGroupId] as GenericSectionInformation).AddSummary(new DefaultSummaryResult(propertyName, operand, value));
			}
			else
			{
				response.Summaries.Add(new DefaultSummaryResult(propertyName, operand, value));
			}
		}
	}
}
