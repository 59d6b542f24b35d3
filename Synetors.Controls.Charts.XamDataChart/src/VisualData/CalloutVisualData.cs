using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
	[DontObfuscate]
	public class CalloutVisualData
	{
		public RectangleVisualData Background
		{
			get;
			set;
		}
		public RectangleVisualData Badge
		{
			get;
			set;
		}
		public LabelAppearanceData Text
		{
			get;
			set;
		}
		public LineVisualData Line
		{
			get;
			set;
		}
		public double Left
		{
			get;
			set;
		}
		public double Top
		{
			get;
			set;
		}
		public double MarginLeft
		{
			get;
			set;
		}
		public double MarginTop
		{
			get;
			set;
		}

		/// <summary>
		/// Background, Badge, Text and Line have no null check, so all four must be set before this
		/// is called.
		/// </summary>
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("{");
			sb.AppendLine("left: " + this.Left.ToString(CultureInfo.InvariantCulture) + ",");
			sb.AppendLine("top: " + this.Top.ToString(CultureInfo.InvariantCulture) + ",");
			sb.AppendLine("marginLeft: " + this.MarginLeft.ToString(CultureInfo.InvariantCulture) + ",");
			sb.AppendLine("marginTop: " + this.MarginTop.ToString(CultureInfo.InvariantCulture) + ",");
			sb.AppendLine("background: " + this.Background.Serialize() + ",");
			sb.AppendLine("badge: " + this.Badge.Serialize() + ",");
			sb.AppendLine("text: " + this.Text.Serialize() + ",");
			sb.AppendLine("line: " + this.Line.Serialize());
			sb.AppendLine("}");
			return sb.ToString();
		}

		/// <summary>
		/// Left and Top are positions, so they are shifted by the viewport origin and then divided.
		/// Margins are distances, so they are only divided. Text is not scaled.
		/// </summary>
		public void ScaleByViewport(RectData viewport)
		{
			this.Left = (this.Left - viewport.Left) / viewport.Width;
			this.Top = (this.Top - viewport.Top) / viewport.Height;
			this.MarginLeft /= viewport.Width;
			this.MarginTop /= viewport.Height;

			this.Background.ScaleByViewport(viewport);
			this.Badge.ScaleByViewport(viewport);
			this.Line.ScaleByViewport(viewport);
		}
	}
}
