/*
 * Snapshot of a linear gauge's needle for export: the needle's drawn path and its value, added on
 * top of the shared linear-graph data. ScaleByViewport and Serialize extend the base versions.
 * They scale the needle path with the same Viewport and splice needlePath and needle fields into
 * the base object text before its closing brace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData 
{
	[DontObfuscate]
	public class LinearNeedleVisualDataList : List<LinearNeedleVisualData>
	{
	}
	/// <summary>
	/// Needle tool-tip item; a Value of 12 serializes as { value: 12, type: 'needle'}.
	/// </summary>
	[DontObfuscate]
	public class LinearNeedleVisualData : ToolTipItemVisualData
	{
		public double Value { get; set; }

		public override string Serialize()
		{
			return "{ value: " + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + "type: " + "'" + Type + "'" + "}";
		}
		public override string Type
		{
			get
			{
				return "needle";
			}
		}
	}
	[DontObfuscate]
	public class LinearGaugeVisualData : LinearGraphVisualData
	{
		public PrimitiveVisualData NeedlePath { get; set; }
		public LinearNeedleVisualData Needle { get; set; }

		public override void ScaleByViewport()
		{
			base.ScaleByViewport();

			// scale the children as well
			if (NeedlePath != null)
			{
				NeedlePath.ScaleByViewport(Viewport);
			}
		}

		/// <summary>
		/// As in the bullet graph, the base text is never empty, so both fields get a ', ' prefix
		/// and replace the base's final '}' with their own.
		/// </summary>
		public override string Serialize()
		{
			string baseSerialized = base.Serialize();

			StringBuilder builder = new StringBuilder();
			bool first = baseSerialized.Length == 0;

			if (NeedlePath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("needlePath: ");
				builder.AppendLine(NeedlePath.Serialize());
			}
			if (Needle != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("needle: ");
				builder.AppendLine(Needle.Serialize());
			}

			if (first)
			{
				return baseSerialized;
			}
			builder.Append("}");
			return baseSerialized.Substring(0, baseSerialized.Length - 1) + builder.ToString();
		}
	}
}
