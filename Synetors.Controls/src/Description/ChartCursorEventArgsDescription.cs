using System;
using System.Runtime.CompilerServices;



namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ChartCursorEventArgsDescription : Description
    {
		private string _itemRef;
		/// <summary>
		/// Series and SeriesViewer hold nested descriptions. Their types are registered in the
		/// context by this class's metadata.
		/// </summary>
		private SeriesDescription _series;
		private SeriesViewerDescription _seriesViewer;
		public virtual string Type
		{
			get
			{
				return "ChartCursorEventArgs";
			}
		}
		public ChartCursorEventArgsDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'ItemRef'
		/// </summary>
		[ClientName("itemRef")]
		public string ItemRef
		{
			// ItemRef holds a reference string to the item; the item is not stored directly.
			get
			{
				return _itemRef;
			}
			set
			{
				_itemRef = value;
				MarkDirty("ItemRef");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'Series'
		/// </summary>
		[ClientName("series")]
		public SeriesDescription Series
		{
			get
			{
				return _series;
			}
			set
			{
				_series = value;
				MarkDirty("Series");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'SeriesViewer'
		/// </summary>
		[ClientName("seriesViewer")]
		public SeriesViewerDescription SeriesViewer
		{
			get
			{
				return _seriesViewer;
			}
			set
			{
				_seriesViewer = value;
				MarkDirty("SeriesViewer");
			}
		}
    }
}
