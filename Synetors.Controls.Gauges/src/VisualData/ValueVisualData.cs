/*
 * Tooltip item carrying a single numeric value, serialized together with its "value" type tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData
{
	[DontObfuscate]
	public class ValueVisualData : ToolTipItemVisualData
	{
		public override string Serialize()
		{
			// The invariant culture keeps the decimal separator a period. For example, Value 2.5
			// gives "{ value: 2.5, type: 'value'}".
			return "{ value: " + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", type: '" + this.Type + "'}";
		}
		public override string Type
		{
            get { return "value"; }
		}

		public double Value { get; set; }
	}
}
