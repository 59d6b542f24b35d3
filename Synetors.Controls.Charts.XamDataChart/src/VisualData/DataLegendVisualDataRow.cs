using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;

namespace Synetors.Controls.Charts.VisualData
{
	/// <summary>
	/// A wrapper class for the data to display for row.
	/// </summary>
	[DontObfuscate]
	public class DataLegendVisualDataRow
	{
		/// <summary>
		/// Gets or sets data-legend row columns
		/// </summary>
		public List<DataLegendVisualDataColumn> Columns { get; set; }

		/// <summary>
		/// Gets or sets index of the row.
		/// </summary>
		public int SeriesIndex { get; set; }

		#region Properties
		#region BadgeBounds

		/// <summary>
		/// Gets or sets badge bounds.
		/// </summary>
		public RectData BadgeBounds { get; set; }

		#endregion // BadgeBounds
		#region BadgeMarginLeft

		/// <summary>
		/// Gets or sets the badge margin left
		/// </summary>
		public double BadgeMarginLeft { get; set; }

		#endregion // BadgeMarginLeft
		#region BadgeMarginTop

		/// <summary>
		/// Gets or sets the badge margin top
		/// </summary>
		public double BadgeMarginTop { get; set; }

		#endregion // BadgeMarginTop
		#region BadgeMarginRight

		/// <summary>
		/// Gets or sets the badge margin right
		/// </summary>
		public double BadgeMarginRight { get; set; }

		#endregion // BadgeMarginRight
		#region BadgeMarginBottom

		/// <summary>
		/// Gets or sets the badge margin bottom
		/// </summary>
		public double BadgeMarginBottom { get; set; }

		#endregion // BadgeMarginBottom

		#region BadgeShape

		/// <summary>
		/// Gets or sets the badge shape.
		/// One of:
		/// Circle
		/// Square
		/// </summary>
		public String BadgeShape { get; set; }

		#endregion // BadgeShape
		#region BadgeAppearance

		/// <summary>
		/// Gets or sets the badge appearance.
		/// </summary>
		public PrimitiveAppearanceData BadgeAppearance { get; set; }

		#endregion // BadgeAppearance
		#region RowBounds

		/// <summary>
		/// Gets or sets the row bounds.
		/// </summary>
		public RectData RowBounds { get; set; }

		#endregion // RowBounds

		#region RowMarginLeft

		/// <summary>
		/// Gets or sets the row margin left.
		/// </summary>
		public double RowMarginLeft { get; set; }

		#endregion // RowMarginLeft
		#region RowMarginTop

		/// <summary>
		/// Gets or sets the row margin top.
		/// </summary>
		public double RowMarginTop { get; set; }

		#endregion // RowMarginTop
		#region RowMarginRight

		/// <summary>
		/// Gets or sets the row margin right.
		/// </summary>
		public double RowMarginRight { get; set; }

		#endregion // RowMarginRight

		#region RowMarginBottom

		/// <summary>
		/// Gets or sets the row margin bottom.
		/// </summary>
		public double RowMarginBottom { get; set; }

		#endregion // RowMarginBottom

		#endregion // Properties

		#region Constructor

		/// <summary>
		/// Instantiates a new instance of the <see cref="DataLegendVisualDataRow"/> class/
		/// </summary>
		public DataLegendVisualDataRow()
		{
			// BadgeShape defaults to "None", so the value is never null unless set to null. The
			// documented choices are Circle and Square.
			this.BadgeShape = "None";
			this.Columns = new List<DataLegendVisualDataColumn> ();

		}

		#endregion // Constructor

		#region Methods
		/// <summary>
		/// Serializes current <see cref="DataLegendVisualDataRow"/> instance to its JavaScript form.
		/// </summary>
		/// <returns>The JavaScript object representation of the current <see cref="DataLegendVisualDataRow"/>.</returns>
		public string Serialize()
		{
			string comma = ", ";
			string indent = "   ";
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("{");
			sb.AppendLine(indent + Prop("badgeMarginLeft") + this.BadgeMarginLeft.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(indent + Prop("badgeMarginTop") + this.BadgeMarginTop.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(indent + Prop("badgeMarginRight") + this.BadgeMarginRight.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(indent + Prop("badgeMarginBottom") + this.BadgeMarginBottom.ToString(CultureInfo.InvariantCulture) + comma);
			// A null BadgeBounds is written as an empty object; RowBounds, by contrast, becomes
			// null.
			if (this.BadgeBounds == null)
			{
				sb.AppendLine(indent + Prop("badgeBounds") + "{}" + comma);
			}
			else
			{
				sb.AppendLine(indent + Prop("badgeBounds") + DataLegendVisualData.Serialize(this.BadgeBounds) + comma);
			}
			sb.AppendLine(indent + Prop("badgeShape") + DataLegendVisualData.Serialize(this.BadgeShape) + comma);
			// When BadgeAppearance is null the badgeAppearance key is left out entirely.
			if (this.BadgeAppearance != null)
			{
				sb.AppendLine(indent + Prop("badgeAppearance") + this.BadgeAppearance.Serialize() + comma);
			}
			sb.AppendLine(indent + Prop("rowBounds") + DataLegendVisualData.Serialize(this.RowBounds) + comma);
			sb.AppendLine(indent + Prop("rowMarginLeft") + this.RowMarginLeft.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(indent + Prop("rowMarginTop") + this.RowMarginTop.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(indent + Prop("rowMarginRight") + this.RowMarginRight.ToString(CultureInfo.InvariantCulture) + comma);
			sb.AppendLine(indent + Prop("rowMarginBottom") + this.RowMarginBottom.ToString(CultureInfo.InvariantCulture) + comma);

			var ser = new List<string>();
			foreach (var column in Columns)
			{
				ser.Add(column.Serialize());
			}
			sb.AppendLine(indent + Prop("columns") + "[");
			// Columns are joined with a comma and an indented newline between them, which leaves
			// no trailing comma after the last column.
			sb.AppendLine(indent + indent + String.Join(", \n" + indent + indent, ser.ToArray()));
			sb.AppendLine(indent + "]");

			sb.AppendLine("}");
			return sb.ToString();
		}

		internal string Prop(string name)
		{
			return name + ": ";
		}
		#endregion // Methods
	}
}
