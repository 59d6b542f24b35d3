/*
 * Adds value-member settings, two fill scales and a value resolver to the properties inherited
 * from ScatterTriangulationSeriesDescription. Each is stored in a field and reported through
 * MarkDirty under its own name. Type returns "ScatterContourSeries", the key under which
 * ScatterContourSeriesDescriptionMetadata registers both a constructor and the metadata for these
 * six properties.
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
// ScatterContourSeriesDescription
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate]
	public class ScatterContourSeriesDescription : ScatterTriangulationSeriesDescription
	{
		private string _valueMemberPath;
		private string _valueMemberAsLegendLabel;
		private string _valueMemberAsLegendUnit;
		/// <summary>
		/// FillScale and ActualFillScale hold nested description objects. Registering this type's
		/// metadata also registers ValueBrushScaleDescription metadata, so the context learns both
		/// types together.
		/// </summary>
		private ValueBrushScaleDescription _fillScale;
		private ValueBrushScaleDescription _actualFillScale;
		/// <summary>
		/// Typed as ContourValueResolverDescription, whose metadata is registered alongside this
		/// type's. Replacing the object calls MarkDirty, but changes made inside the held object do
		/// not pass through this setter.
		/// </summary>
		private ContourValueResolverDescription _valueResolver;
 		public override string Type
		{
			get { return "ScatterContourSeries"; }
		}

 		// ValueMemberPath
 		[ClientName("valueMemberPath")]
 		public string ValueMemberPath
 		{
 			get { return this._valueMemberPath; }
 			set
 			{
 				this._valueMemberPath = value;
 				this.MarkDirty("ValueMemberPath");
 			}
 		}
 		// ValueMemberAsLegendLabel
 		[ClientName("valueMemberAsLegendLabel")]
 		public string ValueMemberAsLegendLabel
 		{
 			get { return this._valueMemberAsLegendLabel; }
 			set
 			{
 				this._valueMemberAsLegendLabel = value;
 				this.MarkDirty("ValueMemberAsLegendLabel");
 			}
 		}
 		// ValueMemberAsLegendUnit
 		[ClientName("valueMemberAsLegendUnit")]
 		public string ValueMemberAsLegendUnit
 		{
 			get { return this._valueMemberAsLegendUnit; }
 			set
 			{
 				this._valueMemberAsLegendUnit = value;
 				this.MarkDirty("ValueMemberAsLegendUnit");
 			}
 		}
 		// FillScale
 		[ClientName("fillScale")]
 		public ValueBrushScaleDescription FillScale
 		{
 			get { return this._fillScale; }
 			set
 			{
 				this._fillScale = value;
 				this.MarkDirty("FillScale");
 			}
 		}
 		// ActualFillScale
 		[ClientName("actualFillScale")]
 		public ValueBrushScaleDescription ActualFillScale
 		{
 			get { return this._actualFillScale; }
 			set
 			{
 				this._actualFillScale = value;
 				this.MarkDirty("ActualFillScale");
 			}
 		}
 		// ValueResolver
 		[ClientName("valueResolver")]
 		public ContourValueResolverDescription ValueResolver
 		{
 			get { return this._valueResolver; }
 			set
 			{
 				this._valueResolver = value;
 				this.MarkDirty("ValueResolver");
 			}
 		}
	}
}
// ScatterContourSeriesDescription Ends
