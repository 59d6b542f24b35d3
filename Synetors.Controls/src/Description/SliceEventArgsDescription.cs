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
	/// Describes state of a SliceEventArgs type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class SliceEventArgsDescription : Description
	{
		private bool _isSelected;
		private bool _isExploded;
		/// <summary>
		/// A point in pixels, per the "PixelPoint" entry in its metadata.
		/// </summary>
		private PointDescription _position;
		/// <summary>
		/// A reference string to the triggering event's data, not the event object itself.
		/// </summary>
		private string _originalEventRef;

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "SliceEventArgs";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="SliceEventArgsDescription"/>
		/// </summary>
        public SliceEventArgsDescription() : base()
		{
		}
		/// <summary>
		/// Gets / sets the 'IsSelected' value.
		/// </summary>
		[ClientName("isSelected")]
		public bool IsSelected
		{
			get
			{
				return this._isSelected;
			}
			set
			{
				this._isSelected = value;
				this.MarkDirty("IsSelected");
			}
		}

		/// <summary>
		/// Gets / sets the 'IsExploded' value.
		/// </summary>
		[ClientName("isExploded")]
		public bool IsExploded
		{
			get
			{
				return this._isExploded;
			}
			set
			{
				this._isExploded = value;
				this.MarkDirty("IsExploded");
			}
		}

		/// <summary>
		/// Gets / sets the 'Position' value.
		/// </summary>
		[ClientName("position")]
		public PointDescription Position
		{
			get
			{
				return this._position;
			}
			set
			{
				this._position = value;
				this.MarkDirty("Position");
			}
		}

		/// <summary>
		/// Gets / sets the 'OriginalEventRef' value.
		/// </summary>
		[ClientName("originalEventRef")]
		public string OriginalEventRef
		{
			get
			{
				return this._originalEventRef;
			}
			set
			{
				// Every set marks the member dirty, including a set to null.
				this._originalEventRef = value;
				this.MarkDirty("OriginalEventRef");
			}
		}
	}
}
