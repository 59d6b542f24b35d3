/*
 * Exposes a virtual data source that serves as its own external data source and is filled by
 * outside code on demand. The provider it creates raises PageRequested, which is re-raised with
 * this data source as sender. The handler answers through the Fill and Add methods, each of which
 * forwards unchanged to that provider, so any required order of calls, such as the Start and End
 * pairs, is whatever the provider requires.
 */
using System;

namespace Synetors.Controls.DataSource.Implementation
{
	internal class GenericInternalVirtualDataSource : VirtualDataSource, IExternalDataSource
	{
		public event PageRequestedEventHandler PageRequested;

		/// <summary>
		/// Sorting is always reported as supported and filtering as unsupported; grouping follows
		/// IsAggregationSupported, which the owner sets and Clone copies.
		/// </summary>
		bool IExternalDataSource.IsSortingSupportedOverride
		{
			get
			{
				return true;
			}
		}

		bool IExternalDataSource.IsFilteringSupportedOverride
		{
			get
			{
				return false;
			}
		}

		bool IExternalDataSource.IsGroupingSupportedOverride
		{
			get
			{
				return this.IsAggregationSupported;
			}
		}

		public bool IsAggregationSupported { get; set; }

		protected GenericInternalVirtualDataProvider GenericVirtualDataProvider
		{
			get
			{
				// The cast succeeds for the provider built in ResolveDataProvider, but throws
				// InvalidCastException for any other provider type, and every Fill and Add method
				// below goes through here.
				return (GenericInternalVirtualDataProvider)base.ActualDataProvider;
			}
		}

		public GenericInternalVirtualDataSource()
		{
			// Pointing ExternalDataSource at this instance makes its IExternalDataSource overrides
			// the ones the base class is given.
			this.ExternalDataSource = this;
		}

		public bool IsClone { get; set; }

		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		protected override IDataSourceVirtualDataProvider ResolveDataProvider()
		{
			GenericInternalVirtualDataProvider genericInternalVirtualDataProvider = new GenericInternalVirtualDataProvider();
			// This subscription is what links the provider's page requests to this source's own
			// PageRequested event; without it, requests would never reach outside code.
			genericInternalVirtualDataProvider.PageRequested += new PageRequestedEventHandler(this.OnPageRequested);
			return genericInternalVirtualDataProvider;
		}

		[System.Runtime.CompilerServices.WeakAttribute]
		private void OnPageRequested(object sender, PageRequestedEventArgs args)
		{
			// With no subscriber the request is dropped; otherwise args pass through unchanged,
			// but the sender becomes this data source rather than the provider.
			if (this.PageRequested != null)
			{
				this.PageRequested(this, args);
			}
		}

		/// <summary>
		/// This and the Fill and Add methods below add no checks of their own, so null arrays or
		/// names reach the provider as given.
		/// </summary>
		public void FillPageStart(int requestId)
		{
			this.GenericVirtualDataProvider.FillPageStart(requestId);
		}

		public void FillPageEnd()
		{
			this.GenericVirtualDataProvider.FillPageEnd();
		}

		public void FillCount(int count)
		{
			this.GenericVirtualDataProvider.FillCount(count);
		}

		public void FillColumnBool(string column, bool[] values)
		{
			this.GenericVirtualDataProvider.FillColumnBool(column, values);
		}

		public void FillColumnInt(string column, int[] values)
		{
			this.GenericVirtualDataProvider.FillColumnInt(column, values);
		}

		public void FillColumnDouble(string column, double[] values)
		{
			this.GenericVirtualDataProvider.FillColumnDouble(column, values);
		}

		public void FillColumnString(string column, string[] values)
		{
			this.GenericVirtualDataProvider.FillColumnString(column, values);
		}

		public void FillColumnDate(string column, DateTime[] values)
		{
			this.GenericVirtualDataProvider.FillColumnDate(column, values);
		}

		public void AddSchemaProperty(string propertyName, GenericDataSourceSchemaPropertyType propertyType)
		{
			this.GenericVirtualDataProvider.AddSchemaProperty(propertyName, propertyType);
		}

		public void FillGroupStart(int startIndex, int endIndex)
		{
			this.GenericVirtualDataProvider.FillGroupStart(startIndex, endIndex);
		}

		public void FillGroupEnd()
		{
			this.GenericVirtualDataProvider.FillGroupEnd();
		}

		public void FillGroupValueInt(string propertyName, int value)
		{
			this.GenericVirtualDataProvider.FillGroupValueInt(propertyName, value);
		}

		public void FillGroupValueDouble(string propertyName, double value)
		{
			this.GenericVirtualDataProvider.FillGroupValueDouble(propertyName, value);
		}

		public void FillGroupValueString(string propertyName, string value)
		{
			this.GenericVirtualDataProvider.FillGroupValueString(propertyName, value);
		}

		public void FillGroupValueDate(string propertyName, DateTime value)
		{
			this.GenericVirtualDataProvider.FillGroupValueDate(propertyName, value);
		}

		public void AddSummaryInt(string propertyName, DataSourceSummaryOperand operand, int value)
		{
			this.GenericVirtualDataProvider.AddSummaryInt(propertyName, operand, value);
		}

		public void AddSummaryDouble(string propertyName, DataSourceSummaryOperand operand, double value)
		{
			this.GenericVirtualDataProvider.AddSummaryDouble(propertyName, operand, value);
		}

		public void AddSummaryString(string propertyName, DataSourceSummaryOperand operand, string value)
		{
			this.GenericVirtualDataProvider.AddSummaryString(propertyName, operand, value);
		}

		public void AddSummaryDate(string propertyName, DataSourceSummaryOperand operand, DateTime value)
		{
			this.GenericVirtualDataProvider.AddSummaryDate(propertyName, operand, value);
		}

		public override IDataSource Clone()
		{
			GenericInternalVirtualDataSource genericInternalVirtualDataSource = new GenericInternalVirtualDataSource();
			genericInternalVirtualDataSource.IsClone = true;
			genericInternalVirtualDataSource.IsAggregationSupported = this.IsAggregationSupported;
			// This copies the subscribers present at clone time; handlers added to the original
			// later do not reach the clone, and if there are none, nothing is added.
			genericInternalVirtualDataSource.PageRequested += this.PageRequested;
			// Base properties are copied last, after the clone's own flags are set.
			base.CloneProperties(genericInternalVirtualDataSource);
			return genericInternalVirtualDataSource;
		}
	}
}
