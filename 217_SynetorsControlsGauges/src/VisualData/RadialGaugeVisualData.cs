/*
 * Holds the export snapshot of a radial gauge. It covers the scale, needle, backing, underlay and
 * overlay paths, lists of scale labels, tickmarks and ranges, the needle item, a name and the
 * Viewport they were drawn in. ScaleByViewport rewrites each child's coordinates relative to
 * Viewport, and Serialize writes the whole set as one JavaScript-style object literal. The layout
 * mirrors the linear graph's but has its own field set. Unlike the linear types, nothing here is
 * virtual, and the output ends with a newline after the closing brace.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData 
{
	#region GaugeVisualData
	/// <summary>
	/// Filled by XamRadialGaugeView.ExportViewShapes, which only adds to Needle, ScaleLabels,
	/// ScaleTickmarks and Ranges, so they must be created beforehand.
	/// </summary>
	[DontObfuscate]
	public class GaugeVisualData
	{
		#region Properties

		public PrimitiveVisualData ScalePath { get; set; }
		public PrimitiveVisualData NeedlePath { get; set; }
		public PrimitiveVisualData BackingPath { get; set; }
		public PrimitiveVisualData UnderlayPath { get; set; }
		public PrimitiveVisualData OverlayPath { get; set; }

		public ScaleVisualData Scale { get; set; }
		public ScaleLabelVisualDataList ScaleLabels { get; set; }
		public ScaleTickmarkVisualDataList ScaleTickmarks { get; set; }
		public NeedleVisualData Needle { get; set; }
		public RangeVisualDataList Ranges { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Canvas-space rectangle used as the divisor in ScaleByViewport; Serialize reads it
		/// unconditionally.
		/// </summary>
		public RectData Viewport { get; set; }

		#endregion // Properties

		#region Public

		#region ScaleByViewport
		/// <summary>
		/// Each path and list entry is mapped once against the same Viewport; a second call scales
		/// the already-relative values again. Null paths, including null tickmark and range paths,
		/// are skipped, and Needle is not scaled here.
		/// </summary>
		public void ScaleByViewport()
		{
			if (ScalePath != null)
			{
				ScalePath.ScaleByViewport(Viewport);
			}
			if (NeedlePath != null)
			{
				NeedlePath.ScaleByViewport(Viewport);
			}
			if (BackingPath != null)
			{
				BackingPath.ScaleByViewport(Viewport);
			}
			if (UnderlayPath != null)
			{
				UnderlayPath.ScaleByViewport(Viewport);
			}
			if (OverlayPath != null)
			{
				OverlayPath.ScaleByViewport(Viewport);
			}
			if (ScaleLabels != null)
			{
				foreach (ScaleLabelVisualData item in ScaleLabels)
				{
					item.ScaleByViewport(Viewport);
				}
			}
			if (ScaleTickmarks != null)
			{
                foreach (ScaleTickmarkVisualData item in ScaleTickmarks)
				{
					if (item.TickPath != null)
					{
						item.TickPath.ScaleByViewport(Viewport);
					}
				}
			}
			if (Ranges != null)
			{
				foreach (RangeVisualData item in Ranges)
				{
					if (item.RangePath != null)
					{
						item.RangePath.ScaleByViewport(Viewport);
					}
				}
			}
		}
		#endregion // ScaleByViewport

		#region Serialize
		/// <summary>
		/// A null property writes nothing; first puts ', ' before every field after the first one
		/// written, and first2 does so within arrays. Field order is scalePath, needlePath,
		/// backingPath, underlayPath, overlayPath, scaleLabels, scaleTickmarks, needle, ranges,
		/// name, viewport. An empty list writes an empty array, e.g. 'ranges: []'.
		/// </summary>
		public string Serialize()
		{
			StringBuilder builder = new StringBuilder();
			bool first = true;

			builder.AppendLine("{");

			if (ScalePath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}
				
				builder.Append("scalePath: ");
				builder.AppendLine(ScalePath.Serialize());
			}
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
			if (BackingPath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("backingPath: ");
				builder.AppendLine(BackingPath.Serialize());
			}
			if (UnderlayPath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("underlayPath: ");
				builder.AppendLine(UnderlayPath.Serialize());
			}
			if (OverlayPath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("overlayPath: ");
				builder.AppendLine(OverlayPath.Serialize());
			}
			if (ScaleLabels != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				bool first2 = true;
								
				builder.Append("scaleLabels: [");
				foreach (ScaleLabelVisualData label in ScaleLabels)
				{
					if (first2)
					{
						first2 = false;
					}
					else
					{
						builder.Append(", ");
					}

					builder.AppendLine(label.Serialize());
				}
				builder.AppendLine("]");
			}
			if (ScaleTickmarks != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				bool first2 = true;
								
				builder.Append("scaleTickmarks: [");
                foreach (ScaleTickmarkVisualData label in ScaleTickmarks)
				{
					if (first2)
					{
						first2 = false;
					}
					else
					{
						builder.Append(", ");
					}

					builder.AppendLine(label.Serialize());
				}
				builder.AppendLine("]");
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
			if (Ranges != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}
				bool first2 = true;
				
				builder.Append("ranges: [");
				foreach (RangeVisualData range in Ranges)
				{
					if (first2)
					{
						first2 = false;
					}
					else
					{
						builder.Append(", ");
					}

					builder.AppendLine(range.Serialize());
				}
				builder.AppendLine("]");
			}				
			if (Name != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				// Name goes between single quotes exactly as stored.
				builder.Append("name: '");
                builder.Append(Name);
                builder.AppendLine("'");
			}

			if (first)
			{
				first = false;
			}
			else
			{
				builder.Append(", ");
			}
			builder.Append("viewport: {");
			// The viewport numbers use the invariant culture, so a width of 250.5 is written as
			// 250.5 in every locale.
			builder.Append("left: " + this.Viewport.Left.ToString(System.Globalization.CultureInfo.InvariantCulture) +
								", top: " + this.Viewport.Top.ToString(System.Globalization.CultureInfo.InvariantCulture) +
								", width: " + this.Viewport.Width.ToString(System.Globalization.CultureInfo.InvariantCulture) +
								", height: " + this.Viewport.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
			builder.AppendLine("}");
						
			// Unlike the linear base, the closing brace here is followed by a newline.
			builder.AppendLine("}");

			return builder.ToString();
		}
		#endregion // Serialize

		#endregion // Public
	}
	#endregion GaugeVisualData

	#region CommonData
	[DontObfuscate]
	public class CommonData
	{
		public string BorderBrush { get; set; }
		public string BorderThickness { get; set; }
	}
	#endregion // CommonData

	#region ScaleVisualData
	[DontObfuscate]
	public class ScaleVisualData
	{
	}
	#endregion // ScaleVisualData

	#region ScaleLabelVisualDataList
	[DontObfuscate]
	public class ScaleLabelVisualDataList : List<ScaleLabelVisualData>
	{
	}
	#endregion //ScaleLabelVisualDataList
}
