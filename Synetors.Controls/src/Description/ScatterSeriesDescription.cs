/*
 * Adds nothing to ScatterBaseDescription except a concrete Type, "ScatterSeries", under which a
 * constructor is registered. Its metadata is exactly the inherited scatter entries.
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
// ScatterSeriesDescription
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate]
	public class ScatterSeriesDescription : ScatterBaseDescription
	{
 		public override string Type
		{
			get { return "ScatterSeries"; }
		}

	}
}
// ScatterSeriesDescription Ends
