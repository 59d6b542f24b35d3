/*
 * Describes one slice entry: its angle span, index, arc, slice and data. The setters are internal,
 * so only this assembly fills them in.
 */
using System;
namespace Synetors.Controls.Charts
{
	public class SliceItem
	{
		public SliceItem()
		{
		}
		public double StartAngle { get; internal set; }
		public double EndAngle { get; internal set; }
		[global::System.Runtime.CompilerServices.WeakAttribute]
		public ArcItem ArcItem { get; internal set; }
		public int Index { get; internal set; }
		internal object Data { get; set; }
		internal bool IsOther { get; set; }
		public Slice Slice { get; internal set; }
	}
}
