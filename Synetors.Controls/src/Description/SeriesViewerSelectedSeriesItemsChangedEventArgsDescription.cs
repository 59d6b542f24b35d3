using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.ComponentModel.Design;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Markup;
using Synetors.Windows.Chart;
using Synetors.Controls.Charts;
using Synetors.AutomationPeers;
using System.Windows.Controls.Primitives;
using Synetors.Windows.Shapes;
using Synetors.Controls.Primitives;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Drawing;
using Synetors.Controls.Maps;
using System.Windows.Controls.DataVisualization;
using Synetors.Windows.DataVisualization;
using Synetors.Windows.DataVisualization.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes state of a SeriesViewerSelectedSeriesItemsChangedEventArgs type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class SeriesViewerSelectedSeriesItemsChangedEventArgsDescription : Description
	{
		/// <summary>
		/// Arrays are kept by reference; replacing an array marks the member dirty, but editing its
		/// elements does not.
		/// </summary>
		private ChartSelectionDescription[] _oldItems;
		private ChartSelectionDescription[] _newItems;
		private ChartSelectionDescription[] _currentItems;

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// Virtual so the Changing subclass can report its own type name.
				return "SeriesViewerSelectedSeriesItemsChangedEventArgs";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="SeriesViewerSelectedSeriesItemsChangedEventArgsDescription"/>
		/// </summary>
        public SeriesViewerSelectedSeriesItemsChangedEventArgsDescription() : base()
		{
		}
		/// <summary>
		/// Gets / sets the 'OldItems' value.
		/// </summary>
		[ClientName("oldItems")]
		public ChartSelectionDescription[] OldItems
		{
			get
			{
				return this._oldItems;
			}
			set
			{
				// Null is accepted and stored as is; it is not turned into an empty array.
				this._oldItems = value;
				this.MarkDirty("OldItems");
			}
		}

		/// <summary>
		/// Gets / sets the 'NewItems' value.
		/// </summary>
		[ClientName("newItems")]
		public ChartSelectionDescription[] NewItems
		{
			get
			{
				return this._newItems;
			}
			set
			{
				this._newItems = value;
				this.MarkDirty("NewItems");
			}
		}

		/// <summary>
		/// Gets / sets the 'CurrentItems' value.
		/// </summary>
		[ClientName("currentItems")]
		public ChartSelectionDescription[] CurrentItems
		{
			get
			{
				return this._currentItems;
			}
			set
			{
				this._currentItems = value;
				this.MarkDirty("CurrentItems");
			}
		}
	}
}
