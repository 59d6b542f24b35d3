using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
	[DontObfuscate]
	public class AxisLabelVisualData
	{
		public object LabelValue
		{
			get;
			set;
		}
		public double LabelPosition
		{
			get;
			set;
		}

		public PointData Position
		{
			get;
			set;
		}
		public PointData PanelPosition
		{
			get;
			set;
		}
		public PointData ChartPosition
		{
			get;
			set;
		}
		public LabelAppearanceData Appearance
		{
			get;
			set;
		}
		public SizeData Size
		{
			get;
			set;
		}
		public AxisLabelVisualData()
		{
			// Position, Size and PanelPosition start as NaN so callers can tell an unset value
			// from a real zero. ChartPosition starts null, and Serialize writes it out as null.
			this.Position = new PointData(double.NaN, double.NaN);
			this.Size = new SizeData(double.NaN, double.NaN);
			this.PanelPosition = new PointData(double.NaN, double.NaN);
		}

		public const int ANCHOR_TOP_LEFT = 0;
		public const int ANCHOR_TOP_RIGHT = 1;
		public const int ANCHOR_BOT_RIGHT = 2;
		public const int ANCHOR_BOT_LEFT = 3;
		public const int ANCHOR_START = 4;
		public const int ANCHOR_CENTER = 5;
		public const int ANCHOR_END = 6;

		/// <summary>
		/// 0 = TL
		/// 1 = TR
		/// 2 = BR
		/// 3 = BL
		/// 4 = start
		/// 5 = center
		/// 6 = end
		/// </summary>
		public PointData[] Anchors { get; set; }

		/// <summary>
		/// This builds a JS-style object literal with unquoted keys, not strict JSON. Numbers are
		/// written with the invariant culture, so the decimal separator is always a point.
		/// </summary>
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("{");
			sb.AppendLine("position: { x: " + this.Position.X.ToString(CultureInfo.InvariantCulture) + ", y: " + this.Position.Y.ToString(CultureInfo.InvariantCulture) + "},");
			sb.AppendLine("size: { width: " + this.Size.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + this.Size.Height.ToString(CultureInfo.InvariantCulture) + "},");
			sb.AppendLine("labelPosition: " + this.LabelPosition.ToString(CultureInfo.InvariantCulture) + ",");

			if (this.ChartPosition != null)
				sb.AppendLine("chartPosition: " + this.ChartPosition.Serialize() + ",");
			else
				sb.AppendLine("chartPosition: null,");

			if (this.LabelValue != null)
			{
				// Only strings and DateTime values are quoted. Any other type is written raw, so
				// it has to print as a valid literal.
				if (this.LabelValue is string || this.LabelValue is DateTime)
					sb.AppendLine("labelValue: \"" + this.LabelValue.ToString().Escape() + "\",");
				else
					sb.AppendLine("labelValue: " + Convert.ToString(this.LabelValue, CultureInfo.InvariantCulture) + ",");
			}
			else
				sb.AppendLine("labelValue: null,");

			// panelPosition is left out entirely while its X is still the NaN from the
			// constructor.
			if (!double.IsNaN(this.PanelPosition.X))
				sb.AppendLine("panelPosition: " + this.PanelPosition.Serialize() + ",");


			if (this.Anchors != null && this.Anchors.Length > 0)
			{
				sb.Append("anchors: [");
				// Despite its name, this flag turns true after the first anchor, so a comma goes
				// before every later anchor.
				var first = false;
				foreach (var anchor in this.Anchors)
				{
					if (first)
						sb.Append(",");
					sb.AppendLine(anchor.Serialize());
					first = true;
				}
				sb.AppendLine("],");
			}

			sb.AppendLine("appearance: " + (this.Appearance != null ? this.Appearance.Serialize() : "null"));
			sb.AppendLine("}");
			return sb.ToString();

		}

		/// <summary>
		/// This maps pixel values to fractions of the viewport. For example, with left 100 and
		/// width 200, a position x of 150 becomes 0.25. Size is divided only, without subtracting
		/// an offset. A zero width or height gives Infinity or NaN.
		/// </summary>
		internal void ScaleByViewport(RectData viewport, bool isHorizontal)
		{
			// For a horizontal axis LabelPosition is measured along x, so it is scaled against
			// Left and Width. Otherwise it is scaled against Top and Height.
			if (isHorizontal)
				LabelPosition = ((this.LabelPosition - viewport.Left) / viewport.Width);
			else
				LabelPosition = ((this.LabelPosition - viewport.Top) / viewport.Height);

			var x = ((this.Position.X - viewport.Left) / viewport.Width);
			var y = ((this.Position.Y - viewport.Top) / viewport.Height);
			this.Position = new PointData(x, y);

			var width = this.Size.Width / viewport.Width;
			var height = this.Size.Height / viewport.Height;
			this.Size = new SizeData(width, height);
		}
	}
}
