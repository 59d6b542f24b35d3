using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
	[DontObfuscate]
	public class PointerTooltipVisualData
	{
		public RectangleVisualData BoxShape { get; set; }
		public PolygonVisualData PointerFillShape { get; set; }
		public PolyLineVisualData PointerOutlineShape { get; set; }
		public double OffsetX { get; set; }
		public double OffsetY { get; set; }
		public List<string> CategoryNames { get; set; }
		public Object Content { get; set; }

		/// <summary>
		/// BoxShape, PointerFillShape, PointerOutlineShape and Viewport are all dereferenced
		/// without a null check. Content is serialized only when it implements IVisualData;
		/// otherwise it is written as null.
		/// </summary>
		public string Serialize()
		{
			var catNames = "";
			if (this.CategoryNames != null)
			{
				foreach (var cn in this.CategoryNames)
					catNames += "\""+(cn ?? "").Escape() + "\",";

				if(catNames != "")
				{
					// This removes the trailing comma left by the loop above. The check skips the
					// case where there are no names, since there is then no comma to remove.
					catNames = catNames.Substring(0, catNames.Length - 1);
				}
			}
			var contentString = "null";
			var cd = this.Content as IVisualData;
			if (cd != null)
			{
				contentString = cd.Serialize();
			}
			var sb = new StringBuilder();
			sb.AppendLine("{");
			sb.AppendLine("offsetX: " + this.OffsetX.ToString(CultureInfo.InvariantCulture) + ", ");
			sb.AppendLine("offsetY: " + this.OffsetY.ToString(CultureInfo.InvariantCulture) + ", ");
			sb.AppendLine("boxShape: " + this.BoxShape.Serialize() + ", ");
			sb.AppendLine("pointerFillShape: " + this.PointerFillShape.Serialize() + ", ");
			sb.AppendLine("viewport: { left: " + this.Viewport.Left.ToString(CultureInfo.InvariantCulture) + ", top: " + this.Viewport.Top.ToString(CultureInfo.InvariantCulture) + ", width: " + this.Viewport.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + this.Viewport.Height.ToString(CultureInfo.InvariantCulture) + "}, ");
			sb.AppendLine("pointerOutlineShape: " + this.PointerOutlineShape.Serialize()+", ");
			sb.AppendLine("categoryNames: [" + catNames+"],");
			sb.AppendLine("content: " + contentString+", ");
			sb.AppendLine("}");
			return sb.ToString();
		}

		/// <summary>
		/// The shapes are scaled by the stored Viewport, but the offsets are scaled by the viewport
		/// argument. The two can differ.
		/// </summary>
		public void ScaleByViewport(RectData viewport)
		{
			this.BoxShape.ScaleByViewport(this.Viewport);
			this.PointerFillShape.ScaleByViewport(this.Viewport);
			this.PointerOutlineShape.ScaleByViewport(this.Viewport);
			this.OffsetX = (this.OffsetX - viewport.Left) / viewport.Width;
			this.OffsetY = (this.OffsetY - viewport.Top) / viewport.Height;
		}

		public RectData Viewport
		{
			get;
			set;
		}
	}
}
