using System.Linq;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
	public class StackedSeriesVisualData : SeriesVisualData
	{
		public StackedSeriesVisualData()
		{
			this.FragmentSeries = new SeriesVisualDataList();
		}

		public SeriesVisualDataList FragmentSeries
		{
			get;
			set;
		}

		/// <summary>
		/// Each fragment series is scaled after the base series, so the whole stack ends up in the
		/// same normalized space.
		/// </summary>
		internal override void ScaleByViewport()
		{
			base.ScaleByViewport();

			for (int i = 0; i < this.FragmentSeries.Count; i++)
			{
				this.FragmentSeries[i].ScaleByViewport();
			}
		}

		internal override void SerializeExtraProperties(StringBuilder sb)
		{
			base.SerializeExtraProperties(sb);
			// This starts with a comma because it continues the object written by the base
			// serializer. The key is omitted when there are no fragments.
			if (this.FragmentSeries != null && this.FragmentSeries.Count > 0)
			{
				sb.AppendLine(",");
				sb.AppendLine("fragmentSeries: [");

				for (int i = 0; i < this.FragmentSeries.Count; i++)
				{
					if (i > 0)
					{
						sb.AppendLine(",");
					}
					sb.Append(this.FragmentSeries[i].Serialize());
				}
				sb.AppendLine("]");
			}
		}
	}
}
