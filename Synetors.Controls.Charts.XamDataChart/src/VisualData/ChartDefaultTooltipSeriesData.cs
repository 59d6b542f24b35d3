using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
	[DontObfuscate]
	public class ChartDefaultTooltipSeriesData
	{
		public string SeriesTitle
		{
			get;
			set;
		}
		public List<string> ValueNames
		{
			get;
			set;
		}
		public List<double> SeriesValues
		{
			get;
			set;
		}
		public string AxisLabel
		{
			get;
			set;
		}
		public string BadgeShape
		{
			get;
			set;
		}
		public BrushAppearanceData BadgeOutline
		{
			get;
			set;
		}
		public BrushAppearanceData BadgeBrush
		{
			get;
			set;
		}
		public BrushAppearanceData BadgeLineBrush
		{
			get;
			set;
		}
		public BrushAppearanceData SeriesTitleBrush
		{
			get;
			set;
		}
		public string StaticText
		{
			get;
			set;
		}

		/// <summary>
		/// Keys are only written when their value is non-null. Every key except valueNames is
		/// followed by a comma, so the output can end with a trailing comma when valueNames is
		/// null.
		/// </summary>
		public string Serialize()
		{
			var sValues = "[";
			if (this.SeriesValues != null)
			{
				bool first = true;
				foreach (var s in this.SeriesValues)
				{
					if (first)
					{
						first = false;
					}
					else
						sValues += ", ";
					// Numeric values are written as quoted strings, using the invariant culture's
					// number format.
					sValues += "\"" + s.ToString(CultureInfo.InvariantCulture) + "\"";
				}
				sValues += "]";
			}

			var sValueNames = "[";
			if (this.ValueNames != null)
			{
				bool first = true;
				foreach (var s in this.ValueNames)
				{
					if (first)
					{
						first = false;
					}
					else
						sValueNames += ", ";
					sValueNames += "\"" + (s ?? "").Escape() + "\"";
				}
				sValueNames += "]";
			}

			var sb = new StringBuilder();
			sb.AppendLine("{");
			if (this.SeriesTitle != null)
			{
				// Text values are placed inside quotes, with backslashes, quotes and line breaks in
				// the text escaped.
				sb.Append("seriesTitle: \"" + this.SeriesTitle.Escape() + "\"");
				sb.AppendLine(", ");
			}

			if (this.AxisLabel != null)
			{
				sb.Append("axisLabel: \"" + this.AxisLabel.Escape() + "\"");
				sb.AppendLine(", ");
			}

			if (this.BadgeShape != null)
			{
				sb.Append("badgeShape: \"" + this.BadgeShape + "\"");
				sb.AppendLine(", ");
			}

			if (this.BadgeBrush != null)
			{
				sb.Append("badgeBrush: " + this.BadgeBrush.Serialize());
				sb.AppendLine(", ");
			}

			if (this.SeriesTitleBrush != null)
			{
				sb.Append("seriesTitleBrush: " + this.SeriesTitleBrush.Serialize());
				sb.AppendLine(", ");
			}

			if (this.BadgeLineBrush != null)
			{
				sb.Append("badgeLineBrush: " + this.BadgeLineBrush.Serialize());
				sb.AppendLine(", ");
			}

			if (this.BadgeOutline != null)
			{
				sb.Append("badgeOutline: " + this.BadgeOutline.Serialize());
				sb.AppendLine(", ");
			}

			if (this.StaticText != null)
			{
				sb.Append("staticText: \"" + this.StaticText.Escape() + "\"");
				sb.AppendLine(", ");
			}

			if (this.SeriesValues != null)
			{
				sb.Append("seriesValues: ");
				sb.AppendLine(sValues + ", ");
			}

			if (this.ValueNames != null)
			{
				sb.Append("valueNames: ");
				sb.AppendLine(sValueNames);
			}

			sb.AppendLine("}");

			return sb.ToString();
		}

		/// <summary>
		/// This does nothing on purpose. A tooltip series entry holds no coordinates that need
		/// scaling.
		/// </summary>
		public void ScaleByViewport(RectData viewport)
		{
		}
	}
}
