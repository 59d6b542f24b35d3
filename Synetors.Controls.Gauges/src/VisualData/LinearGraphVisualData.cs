/*
 * Collects the paths, scale, labels, tickmarks, ranges, tooltip and viewport of a linear graph for
 * export. ScaleByViewport passes Viewport to each non-null path, label, tick path and range path.
 * Serialize writes the non-null members as a brace-delimited, comma-separated object literal with
 * lowercase keys, always ending with the viewport. Subclasses override both methods, call the base
 * first and extend the result.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData
{
	[DontObfuscate]
	public abstract class LinearGraphVisualData
	{
		public PrimitiveVisualData ScalePath {get; set;}
		public PrimitiveVisualData BackingPath {get; set;}
		public PrimitiveVisualData UnderlayPath {get; set;}
		public PrimitiveVisualData OverlayPath { get; set; }
		public LinearScaleVisualData Scale {get; set;}
		public LinearGraphScaleLabelVisualDataList ScaleLabels { get; set; }
		public LinearGraphScaleTickmarkVisualDataList ScaleTickmarks { get; set; }
		public LinearGraphRangeVisualDataList Ranges {get; set;}
		public LinearGraphToolTipVisualData ToolTip { get; set; }
		public string Name { get; set; }

		public virtual void ScaleByViewport()
		{
			if (this.ScalePath != null)
				this.ScalePath.ScaleByViewport(this.Viewport);
			if (this.BackingPath != null)
				this.BackingPath.ScaleByViewport(this.Viewport);
			if (this.UnderlayPath != null)
				this.UnderlayPath.ScaleByViewport(this.Viewport);
			if (this.OverlayPath != null)
				this.OverlayPath.ScaleByViewport(this.Viewport);

			// Labels are scaled as whole items, while tickmarks and ranges scale only their inner
			// paths and skip the null ones.
			if (this.ScaleLabels != null)
				foreach(LinearGraphScaleLabelVisualData d in this.ScaleLabels)
					d.ScaleByViewport(this.Viewport);
			if (this.ScaleTickmarks != null)
				foreach (LinearGraphScaleTickmarkVisualData e in this.ScaleTickmarks)
				{
					if (e.TickPath != null)
						e.TickPath.ScaleByViewport(this.Viewport);
				}
			if (this.Ranges != null)
			{
				foreach (LinearGraphRangeVisualData f in this.Ranges)
				{
					if (f.RangePath != null)
						f.RangePath.ScaleByViewport(this.Viewport);					
				}
			}

			
		}

		/// <summary>
		/// A comma is written before every entry except the first, tracked by firstItem. Each list
		/// is written as [item, item] with its own inner flag, and most entries end with a line
		/// break.
		/// </summary>
		public virtual string Serialize()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			bool firstItem = true;
			sb.AppendLine("{");
			if (this.ScalePath != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("scalePath: ");
				sb.AppendLine(this.ScalePath.Serialize());
			}

			if (this.BackingPath != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("backingPath: ");
				sb.AppendLine(this.BackingPath.Serialize());
			}
			if (this.UnderlayPath != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("underlayPath: ");
				sb.AppendLine(this.UnderlayPath.Serialize());
			}
			if (this.OverlayPath != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("overlayPath: ");
				sb.AppendLine(this.OverlayPath.Serialize());
			}
			if (this.ScaleLabels != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				bool innerFirstItem = true;
				sb.Append("scaleLabels: [");
				foreach (LinearGraphScaleLabelVisualData sl in this.ScaleLabels)
				{
					if (innerFirstItem)
						innerFirstItem = false;
					else
						sb.Append(", ");
					sb.AppendLine(sl.Serialize());
				}
				sb.AppendLine("]");
			}
			if (this.ScaleTickmarks != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				bool innerFirstItem = true;
				sb.Append("scaleTickmarks: [");
				foreach (LinearGraphScaleTickmarkVisualData sl in this.ScaleTickmarks)
				{
					if (innerFirstItem)
						innerFirstItem = false;
					else
						sb.Append(", ");
					sb.AppendLine(sl.Serialize());
				}
				sb.AppendLine("]");
			}
			if (this.Ranges != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				bool innerFirstItem = true;
				sb.Append("ranges: [");
				foreach (LinearGraphRangeVisualData sl in this.Ranges)
				{
					if (innerFirstItem)
						innerFirstItem = false;
					else
						sb.Append(", ");
					sb.AppendLine(sl.Serialize());
				}
				sb.AppendLine("]");
			}
			if (this.Name != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("name: '");
				sb.Append(this.Name);
				sb.AppendLine("'");
			}
			if (this.ToolTip != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("toolTip: ");
				sb.Append(this.ToolTip.Serialize());
			}
			
			// The viewport entry is written unconditionally, so the output is never just "{}".
			// Numbers use the invariant culture, so decimals use a period. For example, Viewport
			// (0, 0, 200, 40) gives "viewport: {left: 0, top: 0, width: 200, height: 40}".
			if (firstItem)
				firstItem = false;
			else
				sb.Append(", ");
			sb.Append("viewport: {");
			sb.Append("left: " + this.Viewport.Left.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", top: " + this.Viewport.Top.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", width: " + this.Viewport.Width.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", height: " + this.Viewport.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
			sb.AppendLine("}");

			// The closing brace must stay the last character, because
			// BulletGraphVisualData.Serialize strips it to append more entries.
			sb.Append("}");
			return sb.ToString();
		}

		/// <summary>
		/// Rect is a struct, so an unset Viewport is the zero rectangle and Serialize writes all
		/// four of its values as 0.
		/// </summary>
		public Rect Viewport { get; set; }
   }
}
