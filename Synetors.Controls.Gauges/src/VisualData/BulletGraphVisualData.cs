/*
 * Adds the bullet graph's target and value paths and tooltip items to the linear graph's visual
 * data. The paths are scaled with the shared viewport, and the extra entries are spliced into the
 * base serialized object.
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
	public class BulletGraphVisualData : LinearGraphVisualData
	{
		public PrimitiveVisualData TargetValuePath { get; set; }
		public PrimitiveVisualData ValuePath { get; set; }
		public BulletGraphTargetValueVisualData TargetValue { get; set; }
		public ValueVisualData Value { get; set; }
		/// <summary>
		/// Base scaling runs first, and the two paths added here use the same Viewport.
		/// </summary>
		public override void ScaleByViewport()
		{
			base.ScaleByViewport();

			if (this.TargetValuePath != null)
				this.TargetValuePath.ScaleByViewport(this.Viewport);
			if (this.ValuePath != null)
				this.ValuePath.ScaleByViewport(this.Viewport);
		}

		/// <summary>
		/// Overrides the base Serialize, so a call through a LinearGraphVisualData reference
		/// also writes the extra entries.
		/// </summary>
		public override string Serialize()
		{
			// The base output ends with a closing brace. That character is dropped, the extra
			// entries are appended, and sb ends with a new brace.
			string serializeResult = base.Serialize();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Base Serialize always writes at least the viewport entry, so this starts false and
			// every added entry is preceded by a comma.
			bool firstItem = serializeResult.Length == 0;
			if (this.TargetValuePath != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("targetValuePath: ");
				sb.AppendLine(this.TargetValuePath.Serialize());
			}
			if (this.TargetValue != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("targetValue: ");
				sb.AppendLine(this.TargetValue.Serialize());
			}
			if (this.ValuePath != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("valuePath: ");
				sb.AppendLine(this.ValuePath.Serialize());
			}
			if (this.Value != null)
			{
				if (firstItem)
					firstItem = false;
				else
					sb.Append(", ");
				sb.Append("value: ");
				sb.AppendLine(this.Value.Serialize());
			}
			// When none of the four members is set, the base string is returned unchanged.
			if (firstItem)
				return serializeResult;

			sb.Append("}");
			// For example, "{…viewport: {…}\n}" becomes "{…viewport: {…}\n, value: {…}\n}".
			return serializeResult.Substring(0, serializeResult.Length - 1) + sb.ToString();
		}
	}
}
