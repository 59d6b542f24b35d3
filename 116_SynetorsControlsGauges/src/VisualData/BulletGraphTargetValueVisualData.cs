using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData
{
	[DontObfuscate]
	public class BulletGraphTargetValueVisualData : ToolTipItemVisualData
	{
		public override string Serialize()
		{
			// Value goes through default double-to-string conversion, so the decimal separator
			// follows the current culture.
			return "{ value: " + this.Value + ", type: '" + this.Type + "'}";
		}
		public override string Type
		{
            get { return "targetValue"; }
		}

		/// <summary>
		/// Target value shown in the tooltip; serialized with type 'targetValue'.
		/// </summary>
		public double Value { get; set; }
	}
}
