using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;

namespace Synetors.Controls.Charts.VisualData
{
	/// <summary>
	/// A wrapper class for the data to display for column.
	/// </summary>
	[DontObfuscate]
	public class DataLegendVisualDataColumn
	{
		#region Properties
		#region MarginLeft

		/// <summary>
		/// Get or set the margin left.
		/// </summary>
		public double MarginLeft { get; set; }

		#endregion // MarginLeft
		#region MarginRight

		/// <summary>
		/// Get or set the margin right;.
		/// </summary>
		public double MarginRight { get; set; }

		#endregion // MarginRight

		#region MarginTop

		/// <summary>
		/// Get or set the margin top
		/// </summary>
		public double MarginTop { get; set; }

		#endregion // MarginTop
		#region MarginBottom

		/// <summary>
		/// Get or sets the margin Bottom
		/// </summary>
		public double MarginBottom { get; set; }

		#endregion // MarginBottom

		/// <summary>
		/// The text of the column.
		/// </summary>
		public string Text { get; set; }


		/// <summary>
		/// Gets or sets the bounds of the column.
		/// </summary>
		public RectData Bounds { get; set; }

		/// <summary>
		/// The color of the text.
		/// </summary>
		public ColorData TextColor { get; set; }


		/// <summary>
		/// The font family of the text.
		/// </summary>
		public string FontFamily { get; set; }

		/// <summary>
		/// The font size of the text.
		/// </summary>
		public double FontSize { get; set; }

		/// <summary>
		/// The font weight of the text.
		/// </summary>
		public string FontWeight { get; set; }


		/// <summary>
		/// The font style of the text.
		/// </summary>
		public string FontStyle { get; set; }

		/// <summary>
		/// The font stretch of the text.
		/// </summary>
		public string FontStretch { get; set; }

		#endregion // Properties

		#region Constructor

		/// <summary>
		/// Instantiates a new instance of the <see cref="DataLegendVisualDataColumn"/> class/
		/// </summary>
		public DataLegendVisualDataColumn() 
		{
			// Bounds starts as RectData.Empty, so it is never null unless assigned null. A null
			// Bounds would serialize as null.
			this.Bounds = RectData.Empty;
		}

		#endregion // Constructor
		#region Methods	

		/// <summary>
		/// Serializes current <see cref="DataLegendVisualDataColumn"/> instance to its JavaScript form.
		/// </summary>
		/// <returns>The JavaScript object representation of the current <see cref="DataLegendVisualDataColumn"/>.</returns>
		public string Serialize()
		{
            string comma = ", ";

            string indent = "      ";
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("{");
			sb.AppendLine(indent + Prop("bounds") + DataLegendVisualData.Serialize(this.Bounds) + comma);
			sb.AppendLine(indent + Prop("text") + DataLegendVisualData.Serialize(this.Text) + comma);
			sb.AppendLine(indent + Prop("textColor") + DataLegendVisualData.Serialize(this.TextColor) + comma);
			sb.AppendLine(indent + Prop("marginTop") + DataLegendVisualData.Serialize(this.MarginTop) + comma);
			sb.AppendLine(indent + Prop("marginLeft") + DataLegendVisualData.Serialize(this.MarginLeft) + comma);
			sb.AppendLine(indent + Prop("marginRight") + DataLegendVisualData.Serialize(this.MarginRight) + comma);
			sb.AppendLine(indent + Prop("marginBottom") + DataLegendVisualData.Serialize(this.MarginBottom) + comma);

            // Double quotes inside the family name are turned into single quotes so the quoted
            // value stays intact. A null family writes the string "null" in quotes, not a literal
            // null.
            string fontFamily = "\"" + (FontFamily != null ? this.FontFamily.Replace("\"", "'") : "null") + "\"";

			sb.AppendLine(indent + Prop("fontFamily") + fontFamily + comma);
			sb.AppendLine(indent + Prop("fontSize") + DataLegendVisualData.Serialize(this.FontSize) + comma);
			sb.AppendLine(indent + Prop("fontWeight") + DataLegendVisualData.Serialize(this.FontWeight) + comma);
			sb.AppendLine(indent + Prop("fontStyle") + DataLegendVisualData.Serialize(this.FontStyle) + comma);
			// fontStretch is written last with no comma, which closes the object cleanly.
			sb.AppendLine(indent + Prop("fontStretch") + DataLegendVisualData.Serialize(this.FontStretch));


			sb.AppendLine(indent + "}");
			return sb.ToString();
		}

		internal string Prop(string name)
		{
			return name + ": ";
		}

		#endregion // Methods
	}
}
