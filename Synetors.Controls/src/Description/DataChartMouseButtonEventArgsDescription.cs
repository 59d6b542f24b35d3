/*
 * Describes the arguments of a mouse-button event on a data chart as plain values: the flags
 * Handled and CancelSelection, the item reference, the series, two positions and the chart. Each
 * setter stores the value and calls MarkDirty with the property name, matching the keys in
 * DataChartMouseButtonEventArgsDescriptionMetadata.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using Synetors.Controls.Description.Charts;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DataChartMouseButtonEventArgsDescription : Description
	{
		/// <summary>
		/// Declared virtual, not override, because the base here is Description and not a viewer
		/// description. Returns the name used at registration.
		/// </summary>
		public virtual string Type { get { return "DataChartMouseButtonEventArgs"; } }

        public DataChartMouseButtonEventArgsDescription()
        {
        }
		
		bool _handled;
		[ClientName("handled")]
		public bool Handled
		{
			get
			{
				return this._handled;
			}
			set
			{
				this._handled = value;
				MarkDirty("Handled");
			}
		}
		
		bool _cancelSelection;
		[ClientName("cancelSelection")]
		public bool CancelSelection
		{
			get
			{
				return this._cancelSelection;
			}
			set
			{
				this._cancelSelection = value;
				MarkDirty("CancelSelection");
			}
		}
		
		/// <summary>
		/// The item is kept as a string reference. The metadata registers it as DataRef, with
		/// prefixed entries naming Item.
		/// </summary>
		string _itemRef;
		[ClientName("itemRef")]
		public string ItemRef
		{
			get
			{
				return this._itemRef;
			}
			set
			{
				this._itemRef = value;
				MarkDirty("ItemRef");
			}
		}
		
		SeriesDescription _series;
		[ClientName("series")]
		public SeriesDescription Series
		{
			get
			{
				return this._series;
			}
			set
			{
				this._series = value;
				MarkDirty("Series");
			}
		}
		
		/// <summary>
		/// PlotAreaPosition and WorldPosition are separate PointDescription references. Either can
		/// be null while the other is set.
		/// </summary>
		PointDescription _plotAreaPosition;
		[ClientName("plotAreaPosition")]
		public PointDescription PlotAreaPosition
		{
			get
			{
				return this._plotAreaPosition;
			}
			set
			{
				this._plotAreaPosition = value;
				MarkDirty("PlotAreaPosition");
			}
		}
		
		PointDescription _worldPosition;
		[ClientName("worldPosition")]
		public PointDescription WorldPosition
		{
			get
			{
				return this._worldPosition;
			}
			set
			{
				this._worldPosition = value;
				MarkDirty("WorldPosition");
			}
		}
		
		/// <summary>
		/// Typed as SeriesViewerDescription, so it can hold a DataChartDescription or any other
		/// subclass.
		/// </summary>
		SeriesViewerDescription _chart;
		[ClientName("chart")]
		public SeriesViewerDescription Chart
		{
			get
			{
				return this._chart;
			}
			set
			{
				this._chart = value;
				MarkDirty("Chart");
			}
		}
	}
}
