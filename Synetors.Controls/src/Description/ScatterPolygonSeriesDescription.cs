/*
 * Holds a shape style and a set of marker settings on top of ShapeSeriesBaseDescription rather
 * than ScatterBaseDescription, so settings such as MarkerCollisionAvoidance are declared here
 * again. Each setter stores its value and calls MarkDirty with the property name, which matches
 * the key filled by ScatterPolygonSeriesDescriptionMetadata.FillMetadata. Type returns
 * "ScatterPolygonSeries", the key that metadata registers a constructor under.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Runtime;
using System.Runtime.CompilerServices;
using Synetors.Controls.Skins;
//----------------------------------------------------------------------
// ScatterPolygonSeriesDescription
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate]
	public class ScatterPolygonSeriesDescription : ShapeSeriesBaseDescription
	{
		/// <summary>
		/// Holds a StyleDescription. Registering this type's metadata also registers
		/// StyleDescriptionMetadata.
		/// </summary>
		private StyleDescription _shapeStyle;
		/// <summary>
		/// Allowed names run from Unset through Checkmark, but any string is stored as given.
		/// </summary>
		private string _markerType;
		/// <summary>
		/// Per the metadata, MarkerTemplateRef and ActualMarkerTemplateRef are data references, to
		/// a MarkerTemplate and an ActualMarkerTemplate respectively.
		/// </summary>
		private string _markerTemplateRef;
		/// <summary>
		/// A double with no range check, which stays at zero until set.
		/// </summary>
		private double _markerThickness;
		private string _actualMarkerTemplateRef;
		/// <summary>
		/// Brush and outline values, in both plain and Actual forms, are kept as strings, while the
		/// metadata types them as Brush.
		/// </summary>
		private string _markerBrush;
		private string _actualMarkerBrush;
		private string _markerOutline;
		private string _actualMarkerOutline;
		private string _markerCollisionAvoidance;
		/// <summary>
		/// The allowed names for outline mode are Auto, Normal or MatchMarkerBrush. For fill mode
		/// they are Auto, Normal or MatchMarkerOutline.
		/// </summary>
		private string _markerOutlineMode;
		private string _markerFillMode;
 		public override string Type
		{
			get { return "ScatterPolygonSeries"; }
		}

 		// ShapeStyle
 		[ClientName("shapeStyle")]
 		public StyleDescription ShapeStyle
 		{
 			get { return this._shapeStyle; }
 			set
 			{
 				// Replacing the style object marks ShapeStyle dirty. Edits made inside the
 				// existing StyleDescription do not go through this setter.
 				this._shapeStyle = value;
 				this.MarkDirty("ShapeStyle");
 			}
 		}
 		// MarkerType
 		[ClientName("markerType")]
 		public string MarkerType
 		{
 			get { return this._markerType; }
 			set
 			{
 				this._markerType = value;
 				this.MarkDirty("MarkerType");
 			}
 		}
 		// MarkerTemplateRef
 		[ClientName("markerTemplateRef")]
 		public string MarkerTemplateRef
 		{
 			get { return this._markerTemplateRef; }
 			set
 			{
 				this._markerTemplateRef = value;
 				this.MarkDirty("MarkerTemplateRef");
 			}
 		}
 		// MarkerThickness
 		[ClientName("markerThickness")]
 		public double MarkerThickness
 		{
 			get { return this._markerThickness; }
 			set
 			{
 				this._markerThickness = value;
 				this.MarkDirty("MarkerThickness");
 			}
 		}
 		// ActualMarkerTemplateRef
 		[ClientName("actualMarkerTemplateRef")]
 		public string ActualMarkerTemplateRef
 		{
 			get { return this._actualMarkerTemplateRef; }
 			set
 			{
 				this._actualMarkerTemplateRef = value;
 				this.MarkDirty("ActualMarkerTemplateRef");
 			}
 		}
 		// MarkerBrush
 		[ClientName("markerBrush")]
 		public string MarkerBrush
 		{
 			get { return this._markerBrush; }
 			set
 			{
 				this._markerBrush = value;
 				this.MarkDirty("MarkerBrush");
 			}
 		}
 		// ActualMarkerBrush
 		[ClientName("actualMarkerBrush")]
 		public string ActualMarkerBrush
 		{
 			get { return this._actualMarkerBrush; }
 			set
 			{
 				this._actualMarkerBrush = value;
 				this.MarkDirty("ActualMarkerBrush");
 			}
 		}
 		// MarkerOutline
 		[ClientName("markerOutline")]
 		public string MarkerOutline
 		{
 			get { return this._markerOutline; }
 			set
 			{
 				this._markerOutline = value;
 				this.MarkDirty("MarkerOutline");
 			}
 		}
 		// ActualMarkerOutline
 		[ClientName("actualMarkerOutline")]
 		public string ActualMarkerOutline
 		{
 			get { return this._actualMarkerOutline; }
 			set
 			{
 				this._actualMarkerOutline = value;
 				this.MarkDirty("ActualMarkerOutline");
 			}
 		}
 		// MarkerCollisionAvoidance
 		[ClientName("markerCollisionAvoidance")]
 		public string MarkerCollisionAvoidance
 		{
 			get { return this._markerCollisionAvoidance; }
 			set
 			{
 				this._markerCollisionAvoidance = value;
 				this.MarkDirty("MarkerCollisionAvoidance");
 			}
 		}
 		// MarkerOutlineMode
 		[ClientName("markerOutlineMode")]
 		public string MarkerOutlineMode
 		{
 			get { return this._markerOutlineMode; }
 			set
 			{
 				this._markerOutlineMode = value;
 				this.MarkDirty("MarkerOutlineMode");
 			}
 		}
 		// MarkerFillMode
 		[ClientName("markerFillMode")]
 		public string MarkerFillMode
 		{
 			get { return this._markerFillMode; }
 			set
 			{
 				this._markerFillMode = value;
 				this.MarkDirty("MarkerFillMode");
 			}
 		}
	}
}
// ScatterPolygonSeriesDescription Ends
