/*
 * Holds the bullet-graph parts of a linear graph's visual snapshot and writes them as a
 * JavaScript-style object literal. BulletGraphVisualData reuses the linear graph's ScaleByViewport
 * and Serialize, then adds its own three paths and two tool-tip items. Scaling passes the same
 * Viewport down to the extra paths. Serializing splices the extra fields into the base text just
 * before its closing brace. The two small item classes each write their Value plus a fixed type
 * tag that tells the reader which tool-tip item it is.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData 
{
	/// <summary>
	/// Tool-tip item for the target marker; a Value of 42.5 serializes as { value: 42.5, type:
	/// 'targetValue'}.
	/// </summary>
	[DontObfuscate]
	public class BulletGraphTargetValueVisualData : ToolTipItemVisualData
	{
		public double Value { get; set; }

		public override string Serialize()
		{
			// Value is formatted with the invariant culture, so the number is always written
			// with a decimal point.
			return "{ value: " + this.Value.ToString(CultureInfo.InvariantCulture) + ", " + "type: " + "'" + Type + "'" + "}";
		}
		public override string Type
		{
			get
			{
				return "targetValue";
			}
		}
	}
	/// <summary>
	/// Same shape as the target item but tagged 'value', e.g. { value: 3, type: 'value'}.
	/// </summary>
	[DontObfuscate]
	public class ValueVisualData : ToolTipItemVisualData
	{
		public double Value { get; set; }

		public override string Serialize()
		{
			return "{ value: " + this.Value.ToString(CultureInfo.InvariantCulture) + ", " + "type: " + "'" + Type + "'" + "}";
		}
		public override string Type
		{
			get
			{
				return "value";
			}
		}
	}
	[DontObfuscate]
	public class BulletGraphVisualData : LinearGraphVisualData
	{
		public PrimitiveVisualData TargetValuePath { get; set; }
		public PrimitiveVisualData ValuePath { get; set; }
		public PrimitiveVisualData ScaleBackgroundPath { get; set; }

		public BulletGraphTargetValueVisualData TargetValue { get; set; }
		public ValueVisualData Value { get; set; }

		/// <summary>
		/// Runs the base scaling first, then maps each bullet-specific path with the same Viewport;
		/// null paths are skipped.
		/// </summary>
		public override void ScaleByViewport()
		{
			base.ScaleByViewport();

			// scale the children as well
			if (TargetValuePath != null)
			{
				TargetValuePath.ScaleByViewport(Viewport);
			}
			if (ValuePath != null)
			{
				ValuePath.ScaleByViewport(Viewport);
			}
			if (ScaleBackgroundPath != null)
			{
				ScaleBackgroundPath.ScaleByViewport(Viewport);
			}
		}

		/// <summary>
		/// The base output ends with a single '}' that LinearGraphVisualData.Serialize appends last
		/// with no newline. Dropping that character and appending the new fields plus a fresh '}'
		/// extends the same object: '{ ... viewport: {...}\n}' becomes '{ ... viewport: {...}\n,
		/// valuePath: ...\n}'.
		/// </summary>
		public override string Serialize()
		{
			string baseSerialized = base.Serialize();

			StringBuilder builder = new StringBuilder();
			// The base text is never empty, so first starts false here and every added field is
			// led by ', '.
			bool first = baseSerialized.Length == 0;

			if (TargetValuePath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("targetValuePath: ");
				builder.AppendLine(TargetValuePath.Serialize());
			}
			if (TargetValue != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("targetValue: ");
				builder.AppendLine(TargetValue.Serialize());
			}
			if (ValuePath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("valuePath: ");
				builder.AppendLine(ValuePath.Serialize());
			}
			if (Value != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("value: ");
				builder.AppendLine(Value.Serialize());
			}
			if (ScaleBackgroundPath != null)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append("scaleBackgroundPath: ");
				builder.AppendLine(ScaleBackgroundPath.Serialize());
			}

			if (first)
			{
				return baseSerialized;
			}

			builder.Append("}");
			return baseSerialized.Substring(0, baseSerialized.Length - 1) + builder.ToString();
		}
	}
}
