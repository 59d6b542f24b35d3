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
	/// Describes state of a SeriesViewerManipulationEventArgs type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class SeriesViewerManipulationEventArgsDescription : Description
	{
		/// <summary>
		/// All five values are kept independently; nothing here keeps the flags consistent with one
		/// another.
		/// </summary>
		private bool _isZoomPan;
		private bool _isDragZoom;
		private bool _isDragSelect;
		/// <summary>
		/// Null until set; a caller reading the rectangle must allow for no drag selection having
		/// been recorded.
		/// </summary>
		private RectDescription _dragSelectRectangle;
		private bool _isDragSelectCancelled;

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// Must match the registration key used in the metadata class.
				return "SeriesViewerManipulationEventArgs";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="SeriesViewerManipulationEventArgsDescription"/>
		/// </summary>
        public SeriesViewerManipulationEventArgsDescription() : base()
		{
		}
		/// <summary>
		/// Gets / sets the 'IsZoomPan' value.
		/// </summary>
		[ClientName("isZoomPan")]
		public bool IsZoomPan
		{
			get
			{
				return this._isZoomPan;
			}
			set
			{
				// Every set marks the member dirty, so even a write of false is sent on.
				this._isZoomPan = value;
				this.MarkDirty("IsZoomPan");
			}
		}

		/// <summary>
		/// Gets / sets the 'IsDragZoom' value.
		/// </summary>
		[ClientName("isDragZoom")]
		public bool IsDragZoom
		{
			get
			{
				return this._isDragZoom;
			}
			set
			{
				this._isDragZoom = value;
				this.MarkDirty("IsDragZoom");
			}
		}

		/// <summary>
		/// Gets / sets the 'IsDragSelect' value.
		/// </summary>
		[ClientName("isDragSelect")]
		public bool IsDragSelect
		{
			get
			{
				return this._isDragSelect;
			}
			set
			{
				this._isDragSelect = value;
				this.MarkDirty("IsDragSelect");
			}
		}

		/// <summary>
		/// Gets / sets the 'DragSelectRectangle' value.
		/// </summary>
		[ClientName("dragSelectRectangle")]
		public RectDescription DragSelectRectangle
		{
			get
			{
				return this._dragSelectRectangle;
			}
			set
			{
				// The reference is stored as given, so later changes to that object are not
				// tracked here.
				this._dragSelectRectangle = value;
				this.MarkDirty("DragSelectRectangle");
			}
		}

		/// <summary>
		/// Gets / sets the 'IsDragSelectCancelled' value.
		/// </summary>
		[ClientName("isDragSelectCancelled")]
		public bool IsDragSelectCancelled
		{
			get
			{
				return this._isDragSelectCancelled;
			}
			set
			{
				this._isDragSelectCancelled = value;
				this.MarkDirty("IsDragSelectCancelled");
			}
		}
	}
}
