/*
 * Defines the shared data a linear graph exports when its rendered shapes are captured: paths,
 * scale labels, tickmarks, ranges, a tool tip, a name and the Viewport rectangle they were drawn
 * in. A caller fills the properties and may call ScaleByViewport to turn child coordinates into
 * fractions of Viewport. It then calls Serialize, which walks the same children and builds one
 * JavaScript-style object literal with unquoted keys and single-quoted strings. Tool-tip items
 * share the ToolTipItemVisualData base, whose Type string becomes the 'type' field that tells
 * range, needle, value and target items apart. Derived graph types extend both methods and depend
 * on the base text ending in a bare closing brace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData 
{
	#region LinearScaleVisualData
	[DontObfuscate]
	public class LinearScaleVisualData
	{
	}
	#endregion // LinearScaleVisualData

	#region LinearGraphScaleLabelVisualDataList
	[DontObfuscate]
	public class LinearGraphScaleLabelVisualDataList : List<LinearGraphScaleLabelVisualData>
	{
	}
	#endregion //LinearGraphScaleLabelVisualDataList

	#region LabelPositionStrategy
	public enum LabelPositionStrategy
	{
		Position,
		Offset
	}
	#endregion // LabelPositionStrategy

	#region LinearGraphScaleLabelVisualData
	[DontObfuscate]
	public class LinearGraphScaleLabelVisualData
	{
		public object LabelValue { get; set; }
		public SizeData LabelSize { get; set; }
		public PointData LabelPosition { get; set; }
		public LabelAppearanceData Appearance { get; set; }

		/// <summary>
		/// Shifts the position by the viewport's top-left corner and divides it by the viewport
		/// size, then divides the size by the viewport size. With viewport left 10, top 20, width
		/// 200, height 100, a label at (110, 70) sized 40 by 10 becomes position (0.5, 0.5) and
		/// size (0.2, 0.1). Calling it twice scales twice.
		/// </summary>
		public void ScaleByViewport(RectData viewport)
		{
			LabelPosition = new PointData((LabelPosition.X - viewport.Left) / viewport.Width, (LabelPosition.Y - viewport.Top) / viewport.Height);
			LabelSize = new SizeData(LabelSize.Width / viewport.Width, LabelSize.Height / viewport.Height);
		}

		/// <summary>
		/// LabelValue, LabelSize, LabelPosition and Appearance must all be set; a null throws here.
		/// Numbers use invariant-culture formatting.
		/// </summary>
		public string Serialize()
		{
			// Unlike the sizes below, this ToString uses the current culture, so a boxed double
			// such as 2.5 can come out as '2,5' under a culture with a decimal comma.
			string labelValueString = LabelValue.ToString();

			string returnValue = "{ labelValue: " + "'" + labelValueString + "'";
			returnValue += ", labelSize: { width: " + LabelSize.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + LabelSize.Height.ToString(CultureInfo.InvariantCulture) + "}";
			returnValue += ", labelPosition: { x: " + LabelPosition.X.ToString(CultureInfo.InvariantCulture) + ", y: " + LabelPosition.Y.ToString(CultureInfo.InvariantCulture) + "}";
			returnValue += ", appearance: " + Appearance.Serialize() + "}";

			return returnValue;
		}
	}
	#endregion // LinearGraphScaleLabelVisualData

	#region LinearGraphScaleTickmarkVisualDataList
	[DontObfuscate]
	public class LinearGraphScaleTickmarkVisualDataList : List<LinearGraphScaleTickmarkVisualData>
	{
	}
	#endregion //LinearGraphScaleTickmarkVisualDataList

	#region LinearGraphScaleTickmarkVisualData
	[DontObfuscate]
	public class LinearGraphScaleTickmarkVisualData
	{
		public PrimitiveVisualData TickPath { get; set; }

		/// <summary>
		/// TickPath must be set here, whereas ScaleByViewport skips tickmarks whose TickPath is
		/// null.
		/// </summary>
		public string Serialize()
		{
			return "{ tickPath: " + TickPath.Serialize() + "}";
		}
	}
	#endregion // LinearGraphScaleTickmarkVisualData

	#region LinearGraphRangeVisualDataList
	[DontObfuscate]
	public class LinearGraphRangeVisualDataList : List<LinearGraphRangeVisualData>
	{
	}
	#endregion //LinearGraphRangeVisualDataList

	#region LinearGraphRangeVisualData
	[DontObfuscate]
	public class LinearGraphRangeVisualData : ToolTipItemVisualData
	{
		public PrimitiveVisualData RangePath { get; set; }

		/// <summary>
		/// Writes the range path plus the 'range' tag; RangePath must be non-null.
		/// </summary>
		public override string Serialize()
		{
			return "{ rangePath: " + RangePath.Serialize() + ", " + "type: " + "'" + Type + "'" + "}";
		}

		public override string Type
		{
			get
			{
				return "range";
			}
		}
	}
	#endregion // LinearGraphRangeVisualData

	#region LinearGraphToolTipVisualData
	[DontObfuscate]
	public class LinearGraphToolTipVisualData
	{
		public ToolTipItemVisualData Item { get; set; }

		public ColorData Outline { get; set; }
		public ColorData ItemBrush { get; set; }
		public double Thickness { get; set; }

		/// <summary>
		/// A null Item writes "item: null". Outline and ItemBrush must be non-null.
		/// </summary>
		public string Serialize()
		{
			StringBuilder builder = new StringBuilder();
			
			builder.Append("{ item: ");
			if (Item != null)
			{
				builder.Append(Item.Serialize());
			}
			else
			{
				builder.Append("null");
			}

			builder.Append(", ");
			builder.Append("outline: ");
			builder.Append(Outline.Serialize());

			builder.Append(", ");
			builder.Append("itemBrush: ");
			builder.Append(ItemBrush.Serialize());

			builder.Append(", ");
			builder.Append("thickness: ");
			builder.Append(Thickness.ToString(CultureInfo.InvariantCulture));

			builder.Append("}");
			return builder.ToString();
		}
	}
	#endregion // LinearGraphToolTipVisualData

	#region ToolTipItemVisualData
	/// <summary>
	/// Base for anything a tool tip can point at; Type supplies the tag that each Serialize writes
	/// as its 'type' field.
	/// </summary>
	[DontObfuscate]
	public abstract class ToolTipItemVisualData
	{
		public abstract string Type { get; }
		public abstract string Serialize();
	}
	#endregion // ToolTipItemVisualData

	#region LinearGraphVisualData
	/// <summary>
	/// Root of a linear graph's export; null child properties are skipped by both scaling and
	/// serialization.
	/// </summary>
	[DontObfuscate]
	public abstract class LinearGraphVisualData
	{
		#region properties

		public PrimitiveVisualData ScalePath { get; set; }
		public PrimitiveVisualData BackingPath { get; set; }
		public PrimitiveVisualData UnderlayPath { get; set; }
		public PrimitiveVisualData OverlayPath { get; set; }
		public LinearScaleVisualData Scale { get; set; }
		public LinearGraphScaleLabelVisualDataList ScaleLabels { get; set; }
		public LinearGraphScaleTickmarkVisualDataList ScaleTickmarks { get; set; }
		public LinearGraphRangeVisualDataList Ranges { get; set; }
		public LinearGraphToolTipVisualData ToolTip { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Canvas-space rectangle the shapes were drawn in; it is the divisor for ScaleByViewport
		/// and is always written by Serialize.
		/// </summary>
		public RectData Viewport { get; set; }

		#endregion // properties

		#region public

		#region ScaleByViewport
		/// <summary>
		/// Virtual so derived graphs can scale their extra paths after this pass; every child is
		/// mapped against the same Viewport, and list entries with a null path are skipped.
		/// </summary>
		public virtual void ScaleByViewport()
		{
			if (ScalePath != null)
			{
				ScalePath.ScaleByViewport(Viewport);
			}
			if (BackingPath != null)
			{
				BackingPath.ScaleByViewport(Viewport);
			}
			if (UnderlayPath != null)
			{
				UnderlayPath.ScaleByViewport(Viewport);
			}
			if (OverlayPath != null)
			{
				OverlayPath.ScaleByViewport(Viewport);
			}
			if (ScaleLabels != null)
			{
				foreach (LinearGraphScaleLabelVisualData item in ScaleLabels)
				{
					item.ScaleByViewport(Viewport);
				}
			}
			if (ScaleTickmarks != null)
			{
				foreach (LinearGraphScaleTickmarkVisualData item in ScaleTickmarks)
				{
					if (item.TickPath != null)
					{
						item.TickPath.ScaleByViewport(Viewport);
					}
				}
			}
			if (Ranges != null)
			{
				foreach (LinearGraphRangeVisualData item in Ranges)
				{
					if (item.RangePath != null)
					{
						item.RangePath.ScaleByViewport(Viewport);
					}
				}
			}
		}
		#endregion // ScaleByViewport

		#region Serialize
		/// <summary>
		/// Builds text like '{\nscalePath: ...\n, ranges: [...]\n, viewport: {left: 0, top: 0,
		/// width: 300, height: 50}\n}'. The first flag puts ', ' before every field after the first
		/// one written, and first2 does the same inside each array. The final '}' is appended
		/// without a newline; the bullet-graph and linear-gauge overrides cut off exactly that
		/// character to add their fields, so anything appended after it would break them.
		/// </summary>
		public virtual string Serialize()
		{
			StringBuilder builder = new StringBuilder();
			bool first = true;

			builder.AppendLine("{");

			if (ScalePath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("scalePath: ");
				builder.AppendLine(ScalePath.Serialize());
			}
			if (BackingPath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("backingPath: ");
				builder.AppendLine(BackingPath.Serialize());
			}
			if (UnderlayPath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("underlayPath: ");
				builder.AppendLine(UnderlayPath.Serialize());
			}
			if (OverlayPath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("overlayPath: ");
				builder.AppendLine(OverlayPath.Serialize());
			}
			if (ScaleLabels != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				bool first2 = true;

				builder.Append("scaleLabels: [");
				// A present but empty list still writes 'scaleLabels: [' followed by ']'.
				foreach (LinearGraphScaleLabelVisualData label in ScaleLabels)
				{
					if (first2)
					{
						first2 = false;
					}
					else
					{
						builder.Append(", ");
					}

					builder.AppendLine(label.Serialize());
				}
				builder.AppendLine("]");
			}
			if (ScaleTickmarks != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				bool first2 = true;

				builder.Append("scaleTickmarks: [");
				foreach (LinearGraphScaleTickmarkVisualData label in ScaleTickmarks)
				{
					if (first2)
					{
						first2 = false;
					}
					else
					{
						builder.Append(", ");
					}

					builder.AppendLine(label.Serialize());
				}
				builder.AppendLine("]");
			}
			if (Ranges != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}
				bool first2 = true;

				builder.Append("ranges: [");
				foreach (LinearGraphRangeVisualData range in Ranges)
				{
					if (first2)
					{
						first2 = false;
					}
					else
					{
						builder.Append(", ");
					}

					builder.AppendLine(range.Serialize());
				}
				builder.AppendLine("]");
			}
			if (Name != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("name: '");
				builder.Append(Name);
				builder.AppendLine("'");
			}
			if (ToolTip != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}
				builder.Append("toolTip: ");
				builder.Append(ToolTip.Serialize());
			}

			// The viewport is written unconditionally, so the output is never just '{}'; with
			// every other property null it is '{\nviewport: {...}\n}'.
			if (first)
			{
				first = false;
			}
			else
			{
				builder.Append(", ");
			}
			builder.Append("viewport: {");
			builder.Append("left: " + Convert.ToString(this.Viewport.Left, CultureInfo.InvariantCulture) +
								", top: " + Convert.ToString(this.Viewport.Top, CultureInfo.InvariantCulture) +
								", width: " + Convert.ToString(this.Viewport.Width, CultureInfo.InvariantCulture) +
								", height: " + Convert.ToString(this.Viewport.Height, CultureInfo.InvariantCulture));
			builder.AppendLine("}");

			builder.Append("}");

			return builder.ToString();
		}
		#endregion // Serialize

		#endregion // public
	}
	#endregion // LinearGraphVisualData
}
