using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using Synetors.Controls.Charts.VisualData;

namespace Synetors
{
	/// <summary>
	/// A point of exported visual data, in pixels until it is scaled by a viewport.
	/// </summary>
	[DontObfuscate]
	public class PointData
	{
		public PointData(double x, double y)
		{
			this.X = x;
			this.Y = y;
		}

		public double X { get; private set; }
		public double Y { get; private set; }

		public string Serialize()
		{
			return "{ x: " + this.X.ToString(CultureInfo.InvariantCulture) + ", y: " + this.Y.ToString(CultureInfo.InvariantCulture) + " }";
		}

		internal PointData ScaleByViewport(RectData viewport)
		{
			return new PointData((this.X - viewport.Left) / viewport.Width, (this.Y - viewport.Top) / viewport.Height);
		}
	}

	/// <summary>
	/// A size of exported visual data.
	/// </summary>
	[DontObfuscate]
	public class SizeData
	{
		public SizeData(double width, double height)
		{
			this.Width = width;
			this.Height = height;
		}

		public double Width { get; private set; }
		public double Height { get; private set; }
	}

	/// <summary>
	/// A rectangle of exported visual data; Empty has the values of an empty WPF Rect.
	/// </summary>
	[DontObfuscate]
	public class RectData
	{
		public RectData(double left, double top, double width, double height)
		{
			this.Left = left;
			this.Top = top;
			this.Width = width;
			this.Height = height;
		}

		public double Left { get; private set; }
		public double Top { get; private set; }
		public double Width { get; private set; }
		public double Height { get; private set; }

		public static RectData Empty
		{
			get { return FromRect(Rect.Empty); }
		}

		public static RectData FromRect(Rect rect)
		{
			return new RectData(rect.Left, rect.Top, rect.Width, rect.Height);
		}
	}

	/// <summary>
	/// An ARGB color of exported visual data.
	/// </summary>
	[DontObfuscate]
	public class ColorData
	{
		public byte A { get; set; }
		public byte R { get; set; }
		public byte G { get; set; }
		public byte B { get; set; }

		internal static string Serialize(ColorData color)
		{
			return color == null ? "null" : "{ a: " + color.A + ", r: " + color.R + ", g: " + color.G + ", b: " + color.B + " }";
		}
	}

	/// <summary>
	/// The brush a shape or badge was painted with.
	/// </summary>
	[DontObfuscate]
	public class BrushAppearanceData
	{
		public ColorData Color { get; set; }

		public string Serialize()
		{
			return "{ color: " + ColorData.Serialize(this.Color) + " }";
		}
	}

	/// <summary>
	/// How a shape was painted and where its canvas position was.
	/// </summary>
	[DontObfuscate]
	public class PrimitiveAppearanceData
	{
		public BrushAppearanceData Stroke { get; set; }
		public BrushAppearanceData Fill { get; set; }
		public double StrokeThickness { get; set; }
		public bool Visibility { get; set; }
		public double CanvasLeft { get; set; }
		public double CanvasTop { get; set; }

		public PrimitiveAppearanceData()
		{
			this.Visibility = true;
		}

		/// <summary>
		/// Turns the canvas position into fractions of the viewport; the stroke thickness stays in
		/// pixels.
		/// </summary>
		public void ScaleByViewport(RectData viewport)
		{
			this.CanvasLeft = (this.CanvasLeft - viewport.Left) / viewport.Width;
			this.CanvasTop = (this.CanvasTop - viewport.Top) / viewport.Height;
		}

		public string Serialize()
		{
			return "{ stroke: " + (this.Stroke != null ? this.Stroke.Serialize() : "null") +
				", fill: " + (this.Fill != null ? this.Fill.Serialize() : "null") +
				", strokeThickness: " + this.StrokeThickness.ToString(CultureInfo.InvariantCulture) +
				", visibility: " + (this.Visibility ? "true" : "false") +
				", canvasLeft: " + this.CanvasLeft.ToString(CultureInfo.InvariantCulture) +
				", canvasTop: " + this.CanvasTop.ToString(CultureInfo.InvariantCulture) + " }";
		}
	}

	/// <summary>
	/// The text of a label and how it was written.
	/// </summary>
	[DontObfuscate]
	public class LabelAppearanceData
	{
		public string Text { get; set; }
		public ColorData TextColor { get; set; }
		public string FontFamily { get; set; }
		public double FontSize { get; set; }
		public bool Visibility { get; set; }

		public LabelAppearanceData()
		{
			this.Visibility = true;
		}

		public string Serialize()
		{
			return "{ text: " + (this.Text != null ? "\"" + this.Text.Escape() + "\"" : "null") +
				", textColor: " + ColorData.Serialize(this.TextColor) +
				", fontFamily: " + (this.FontFamily != null ? "\"" + this.FontFamily.Escape() + "\"" : "null") +
				", fontSize: " + this.FontSize.ToString(CultureInfo.InvariantCulture) +
				", visibility: " + (this.Visibility ? "true" : "false") + " }";
		}
	}

	/// <summary>
	/// One drawn shape of exported visual data: its type, name and appearance, then the
	/// shape's own geometry.
	/// </summary>
	[DontObfuscate]
	public abstract class PrimitiveVisualData
	{
		protected PrimitiveVisualData()
		{
			this.Appearance = new PrimitiveAppearanceData();
		}

		public string Name { get; set; }
		public PrimitiveAppearanceData Appearance { get; set; }

		protected abstract string Type { get; }

		/// <summary>
		/// Turns the shape's pixel coordinates into fractions of the viewport.
		/// </summary>
		public void ScaleByViewport(RectData viewport)
		{
			if (this.Appearance != null)
			{
				this.Appearance.ScaleByViewport(viewport);
			}
			this.ScaleGeometry(viewport);
		}

		protected abstract void ScaleGeometry(RectData viewport);

		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{ type: \"" + this.Type + "\", name: " + (this.Name != null ? "\"" + this.Name.Escape() + "\"" : "null"));
			sb.Append(", appearance: " + (this.Appearance != null ? this.Appearance.Serialize() : "null"));
			this.SerializeGeometry(sb);
			sb.Append(" }");
			return sb.ToString();
		}

		protected abstract void SerializeGeometry(StringBuilder sb);

		internal static List<PointData> ScalePoints(List<PointData> points, RectData viewport)
		{
			List<PointData> scaled = new List<PointData>();
			foreach (PointData point in points)
			{
				scaled.Add(point.ScaleByViewport(viewport));
			}
			return scaled;
		}

		internal static string SerializePoints(List<PointData> points)
		{
			List<string> items = new List<string>();
			foreach (PointData point in points)
			{
				items.Add(point.Serialize());
			}
			return "[" + string.Join(", ", items.ToArray()) + "]";
		}
	}

	/// <summary>
	/// A rectangle; its position is the appearance's canvas position.
	/// </summary>
	[DontObfuscate]
	public class RectangleVisualData : PrimitiveVisualData
	{
		public double Width { get; set; }
		public double Height { get; set; }

		protected override string Type { get { return "rectangle"; } }

		protected override void ScaleGeometry(RectData viewport)
		{
			this.Width /= viewport.Width;
			this.Height /= viewport.Height;
		}

		protected override void SerializeGeometry(StringBuilder sb)
		{
			sb.Append(", width: " + this.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + this.Height.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// A straight line from (X1, Y1) to (X2, Y2).
	/// </summary>
	[DontObfuscate]
	public class LineVisualData : PrimitiveVisualData
	{
		public double X1 { get; set; }
		public double Y1 { get; set; }
		public double X2 { get; set; }
		public double Y2 { get; set; }

		protected override string Type { get { return "line"; } }

		protected override void ScaleGeometry(RectData viewport)
		{
			this.X1 = (this.X1 - viewport.Left) / viewport.Width;
			this.Y1 = (this.Y1 - viewport.Top) / viewport.Height;
			this.X2 = (this.X2 - viewport.Left) / viewport.Width;
			this.Y2 = (this.Y2 - viewport.Top) / viewport.Height;
		}

		protected override void SerializeGeometry(StringBuilder sb)
		{
			sb.Append(", x1: " + this.X1.ToString(CultureInfo.InvariantCulture) + ", y1: " + this.Y1.ToString(CultureInfo.InvariantCulture) + ", x2: " + this.X2.ToString(CultureInfo.InvariantCulture) + ", y2: " + this.Y2.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// An open line through its points.
	/// </summary>
	[DontObfuscate]
	public class PolyLineVisualData : PrimitiveVisualData
	{
		public PolyLineVisualData()
		{
			this.Points = new List<PointData>();
		}

		public List<PointData> Points { get; set; }

		protected override string Type { get { return "polyline"; } }

		protected override void ScaleGeometry(RectData viewport)
		{
			this.Points = ScalePoints(this.Points, viewport);
		}

		protected override void SerializeGeometry(StringBuilder sb)
		{
			sb.Append(", points: " + SerializePoints(this.Points));
		}
	}

	/// <summary>
	/// A closed, filled shape through its points.
	/// </summary>
	[DontObfuscate]
	public class PolygonVisualData : PrimitiveVisualData
	{
		public PolygonVisualData()
		{
			this.Points = new List<PointData>();
		}

		public List<PointData> Points { get; set; }

		protected override string Type { get { return "polygon"; } }

		protected override void ScaleGeometry(RectData viewport)
		{
			this.Points = ScalePoints(this.Points, viewport);
		}

		protected override void SerializeGeometry(StringBuilder sb)
		{
			sb.Append(", points: " + SerializePoints(this.Points));
		}
	}

	/// <summary>
	/// The outline of a pie slice as the chart draws it (see SliceCoords): A and D on the inner
	/// radius, B and C on the outer radius, joined by arcs of the outer and inner sizes.
	/// </summary>
	[DontObfuscate]
	public class PieSliceVisualData : PrimitiveVisualData
	{
		public PointData A { get; set; }
		public PointData B { get; set; }
		public PointData C { get; set; }
		public PointData D { get; set; }
		public SizeData OuterSize { get; set; }
		public SizeData InnerSize { get; set; }
		public bool IsLargeArc { get; set; }

		protected override string Type { get { return "pieSlice"; } }

		protected override void ScaleGeometry(RectData viewport)
		{
			this.A = this.A.ScaleByViewport(viewport);
			this.B = this.B.ScaleByViewport(viewport);
			this.C = this.C.ScaleByViewport(viewport);
			this.D = this.D.ScaleByViewport(viewport);
			this.OuterSize = new SizeData(this.OuterSize.Width / viewport.Width, this.OuterSize.Height / viewport.Height);
			this.InnerSize = new SizeData(this.InnerSize.Width / viewport.Width, this.InnerSize.Height / viewport.Height);
		}

		protected override void SerializeGeometry(StringBuilder sb)
		{
			sb.Append(", a: " + this.A.Serialize() + ", b: " + this.B.Serialize() + ", c: " + this.C.Serialize() + ", d: " + this.D.Serialize());
			sb.Append(", outerSize: { width: " + this.OuterSize.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + this.OuterSize.Height.ToString(CultureInfo.InvariantCulture) + " }");
			sb.Append(", innerSize: { width: " + this.InnerSize.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + this.InnerSize.Height.ToString(CultureInfo.InvariantCulture) + " }");
			sb.Append(", isLargeArc: " + (this.IsLargeArc ? "true" : "false"));
		}
	}
}
