using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
	[DontObfuscate]
	public class ChartDefaultTooltipData
	{
		public double OffsetX
		{
			get;
			set;
		}
		public double OffsetY
		{
			get;
			set;
		}
		public List<ChartDefaultTooltipSeriesData> SeriesData { get; set; }
		/// <summary>
		/// When SeriesData is null the seriesData key is left out completely, rather than written
		/// as null or an empty array.
		/// </summary>
		public string Serialize()
		{
			var seriesDataString = "[";
			if (this.SeriesData != null)
			{
				bool isFirst = true;
				foreach (var series in this.SeriesData)
				{
					if (isFirst)
						isFirst = false;
					else
						seriesDataString += ", ";
					seriesDataString += series.Serialize();
				}
				seriesDataString += "]";
			}

			var sb = new StringBuilder();
			sb.AppendLine("{");
			if (this.SeriesData != null)
			{
				sb.Append("seriesData: ");
				sb.AppendLine(seriesDataString + ", ");
			}
			sb.AppendLine("offsetX: " + OffsetX.ToString(CultureInfo.InvariantCulture) + ", ");
			sb.AppendLine("offsetY: " + OffsetY.ToString(CultureInfo.InvariantCulture));
			sb.AppendLine("}");
			return sb.ToString();
		}

		/// <summary>
		/// This turns the offsets into viewport fractions. For example, with top 50 and height 100,
		/// an OffsetY of 75 becomes 0.25. The Viewport property itself is not used here.
		/// </summary>
		public void ScaleByViewport(RectData viewport)
		{
			this.OffsetX = (OffsetX - viewport.Left) / viewport.Width;
			this.OffsetY = (OffsetY - viewport.Top) / viewport.Height;
		}

		public RectData Viewport
		{
			get;
			set;
		}
	}
}
