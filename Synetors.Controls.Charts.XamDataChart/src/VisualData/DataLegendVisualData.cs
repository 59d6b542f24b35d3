using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Text;
using System.Globalization;

namespace Synetors.Controls.Charts.VisualData
{
	/// <summary>
	/// Provides all of the needed data to create the visual aspect of DataLegend.
	/// </summary>
	[DontObfuscate]
	public class DataLegendVisualData : IVisualData
	{
		#region Properties

		/// <summary>
		/// Gets or sets the rows of the legend.
		/// </summary>
		public List<DataLegendVisualDataRow> Rows { get; set; }

		/// <summary>
		/// Gets or sets bouds of the visual in pixels.
		/// </summary>
		public RectData Viewport { get; set; }

		/// <summary>
		/// Gets or sets width of the visual.
		/// </summary>
		public double Width { get; set; }

		/// <summary>
		/// Gets or sets height of the visual.
		/// </summary>
		public double Height { get; set; }

		/// <summary>
		/// Gets or sets background color of the visual.
		/// </summary>
		public ColorData Background { get; set; }

		/// <summary>
		/// Gets or sets border color of the visual.
		/// </summary>
		public ColorData BorderBrush { get; set; }

		/// <summary>
		/// Gets or sets border thickness of the top of the visual.
		/// </summary>
		public double BorderThicknessTop { get; set; }

		/// <summary>
		/// Gets or sets border thickness of the left of the visual.
		/// </summary>
		public double BorderThicknessLeft { get; set; }

		/// <summary>
		/// Gets or sets border thickness of the right of the visual.
		/// </summary>
		public double BorderThicknessRight { get; set; }

		/// <summary>
		/// Gets or sets border thickness of the bottom of the visual.
		/// </summary>
		public double BorderThicknessBottom { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Initializes new instance of the <see cref="DataLegendVisualData"/> class.
		/// </summary>
		public DataLegendVisualData()
		{
			// Rows starts empty, so a fresh legend serializes an empty rows array. The border
			// thickness values also start at zero.
			Rows = new List<DataLegendVisualDataRow>();
			BorderThicknessTop = 0;
			BorderThicknessLeft = 0;
			BorderThicknessRight = 0;
			BorderThicknessBottom = 0;
		}

		/// <summary>
		/// Serializes current <see cref="DataLegendVisualData"/> instance to its string representation.
		/// </summary>
		/// <returns>The string representation of the current <see cref="DataLegendVisualData"/>.</returns>
		[DontObfuscate]
		public string Serialize()
		{
            string comma = ", ";
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("{");
            sb.AppendLine(Prop("width") + this.Width.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(Prop("height") + this.Height.ToString(CultureInfo.InvariantCulture) + comma);
			// A null Viewport, Background or BorderBrush falls through to the null branch of
			// Serialize(object) and is written as the bare word null.
			sb.AppendLine(Prop("viewport") + Serialize(this.Viewport) + comma);
			sb.AppendLine(Prop("background") + Serialize(this.Background) + comma);
			sb.AppendLine(Prop("borderBrush") + Serialize(this.BorderBrush) + comma);
			sb.AppendLine(Prop("borderThicknessTop") + this.BorderThicknessTop.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(Prop("borderThicknessLeft") + this.BorderThicknessLeft.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(Prop("borderThicknessRight") + this.BorderThicknessRight.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(Prop("borderThicknessBottom") + this.BorderThicknessBottom.ToString(CultureInfo.InvariantCulture) + comma);

			var ser = new List<string>();
			foreach (var row in Rows)
			{
				ser.Add(row.Serialize());
			}

			sb.AppendLine(Prop("rows") + "[");
			// Rows are joined with ", \n", which leaves no trailing comma after the last row and
			// writes nothing at all when there are no rows.
			sb.AppendLine(string.Join(", \n", ser.ToArray()));
			sb.AppendLine("]");

			sb.AppendLine("}");
			return sb.ToString();
		}

		internal string Prop(string name)
		{
			return name + ": ";
		}

		/// <summary>
		/// The checks run in this order: rect, color, IVisualData, primitive numbers and bools,
		/// then null, and finally anything else as a quoted string. Moving the null test ahead of
		/// the others would change nothing, because the as-casts and the is-tests are false for
		/// null.
		/// </summary>
		internal static string Serialize(Object value)
		{
			var rect = value as RectData;
			if (rect != null)
			{
				return "{ left: " + rect.Left.ToString(CultureInfo.InvariantCulture) + ", top: " + rect.Top.ToString(CultureInfo.InvariantCulture) + ", width: " + rect.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + rect.Height.ToString(CultureInfo.InvariantCulture) + " }";
			}
			var color = value as ColorData;
			if (color != null)
			{
				return "{ a: " + color.A + ", r: " + color.R + ", g: " + color.G + ", b: " + color.B + " }";
			}
			var serializable = value as IVisualData;
			if (serializable != null)
			{

				// The nested serialized text is wrapped in double quotes without escaping, so it
				// is emitted as a string literal rather than as an object.
				return "\"" + serializable.Serialize() + "\"";
			}
			if (value is double || value is int || value is bool)
			{
				// bool.ToString gives "True" or "False" with a capital letter, unlike the
				// lowercase true and false used elsewhere. Doubles use the invariant culture.
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			if (value == null)
			{
				return "null";
			}
			// Other values, strings included, are put between double quotes, with backslashes and
			// quotes escaped.
			return "\"" + (value != null ? value.ToString() : "null").Escape() + "\"";
		}
		#endregion
	}
}
