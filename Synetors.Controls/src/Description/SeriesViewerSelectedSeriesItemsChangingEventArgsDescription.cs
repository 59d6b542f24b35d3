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
	/// Describes state of a SeriesViewerSelectedSeriesItemsChangingEventArgs type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class SeriesViewerSelectedSeriesItemsChangingEventArgsDescription : SeriesViewerSelectedSeriesItemsChangedEventArgsDescription
	{
		/// <summary>
		/// Adds only the cancel flag; the old, new and current item lists come from the Changed
		/// base.
		/// </summary>
		private bool _cancel;

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public override string Type
		{
			get
			{
				// Overrides the base name so this args type registers and deserializes as its own
				// type.
				return "SeriesViewerSelectedSeriesItemsChangingEventArgs";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="SeriesViewerSelectedSeriesItemsChangingEventArgsDescription"/>
		/// </summary>
        public SeriesViewerSelectedSeriesItemsChangingEventArgsDescription() : base()
		{
		}
		/// <summary>
		/// Gets / sets the 'Cancel' value.
		/// </summary>
		[ClientName("cancel")]
		public bool Cancel
		{
			get
			{
				return this._cancel;
			}
			set
			{
				// Marked dirty under "Cancel" in addition to any members the base marks.
				this._cancel = value;
				this.MarkDirty("Cancel");
			}
		}
	}
}
