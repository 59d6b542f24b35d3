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
			// Value is converted with the invariant culture, so the decimal separator
			// is always a period.
			return "{ value: " + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", type: '" + this.Type + "'}";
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
