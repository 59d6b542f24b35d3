using System;
using System.Runtime.CompilerServices;



namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ChartMouseEventArgsDescription : Description
    {
		/// <summary>
		/// Typed as object because the item can be any data record; its metadata kind is "Unknown".
		/// </summary>
		private object _item;
		private string _seriesRef;
		/// <summary>
		/// Both positions are PointDescriptions. The names separate a plot-area position from a
		/// world position, but nothing here converts between them.
		/// </summary>
		private PointDescription _plotAreaPosition;
		private PointDescription _worldPosition;
		/// <summary>
		/// Chart is a SeriesViewerDescription, the same type that ChartCursorEventArgs exposes as
		/// SeriesViewer.
		/// </summary>
		private SeriesViewerDescription _chart;
		public virtual string Type
		{
			get
			{
				return "ChartMouseEventArgs";
			}
		}
		public ChartMouseEventArgsDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'Item'
		/// </summary>
		[ClientName("item")]
		public object Item
		{
			get
			{
				return _item;
			}
			set
			{
				_item = value;
				MarkDirty("Item");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'SeriesRef'
		/// </summary>
		[ClientName("seriesRef")]
		public string SeriesRef
		{
			get
			{
				return _seriesRef;
			}
			// The series is passed as a reference string; unlike ChartCursorEventArgs, this class
			// has no nested Series description.
			set
			{
				_seriesRef = value;
				MarkDirty("SeriesRef");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'PlotAreaPosition'
		/// </summary>
		[ClientName("plotAreaPosition")]
		public PointDescription PlotAreaPosition
		{
			get
			{
				return _plotAreaPosition;
			}
			set
			{
				_plotAreaPosition = value;
				MarkDirty("PlotAreaPosition");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'WorldPosition'
		/// </summary>
		[ClientName("worldPosition")]
		public PointDescription WorldPosition
		{
			get
			{
				return _worldPosition;
			}
			set
			{
				_worldPosition = value;
				MarkDirty("WorldPosition");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'Chart'
		/// </summary>
		[ClientName("chart")]
		public SeriesViewerDescription Chart
		{
			get
			{
				return _chart;
			}
			set
			{
				_chart = value;
				MarkDirty("Chart");
			}
		}
    }
}
