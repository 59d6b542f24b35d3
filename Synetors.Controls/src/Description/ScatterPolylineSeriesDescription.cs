/*
 * Adds only a ShapeStyle, held as a StyleDescription, to ShapeSeriesBaseDescription. Its setter
 * stores the object and calls MarkDirty("ShapeStyle"). Type returns "ScatterPolylineSeries", the
 * key its metadata class uses to register a constructor.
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
// ScatterPolylineSeriesDescription
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate]
	public class ScatterPolylineSeriesDescription : ShapeSeriesBaseDescription
	{
		private StyleDescription _shapeStyle;
 		public override string Type
		{
			get { return "ScatterPolylineSeries"; }
		}

 		// ShapeStyle
 		[ClientName("shapeStyle")]
 		public StyleDescription ShapeStyle
 		{
 			get { return this._shapeStyle; }
 			set
 			{
 				this._shapeStyle = value;
 				this.MarkDirty("ShapeStyle");
 			}
 		}
	}
}
// ScatterPolylineSeriesDescription Ends
