/*
 * Adds a Stiffness double to the shared scatter settings. The setter stores it with no range
 * check, so it stays 0 until assigned, and then calls MarkDirty("Stiffness"). Type returns
 * "ScatterSplineSeries".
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
// ScatterSplineSeriesDescription
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate]
	public class ScatterSplineSeriesDescription : ScatterBaseDescription
	{
		private double _stiffness;
 		public override string Type
		{
			get { return "ScatterSplineSeries"; }
		}

 		// Stiffness
 		[ClientName("stiffness")]
 		public double Stiffness
 		{
 			get { return this._stiffness; }
 			set
 			{
 				this._stiffness = value;
 				this.MarkDirty("Stiffness");
 			}
 		}
	}
}
// ScatterSplineSeriesDescription Ends
