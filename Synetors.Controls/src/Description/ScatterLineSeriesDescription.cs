/*
 * Extends the shared scatter settings with one string, UnknownValuePlotting, whose metadata
 * permits LinearInterpolate or DontPlot. The setter stores any string and marks it dirty under
 * that name. Type returns "ScatterLineSeries", the key the constructor is registered under.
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
// ScatterLineSeriesDescription
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate]
	public class ScatterLineSeriesDescription : ScatterBaseDescription
	{
		private string _unknownValuePlotting;
 		public override string Type
		{
			get { return "ScatterLineSeries"; }
		}

 		// UnknownValuePlotting
 		[ClientName("unknownValuePlotting")]
 		public string UnknownValuePlotting
 		{
 			get { return this._unknownValuePlotting; }
 			set
 			{
 				this._unknownValuePlotting = value;
 				this.MarkDirty("UnknownValuePlotting");
 			}
 		}
	}
}
// ScatterLineSeriesDescription Ends
