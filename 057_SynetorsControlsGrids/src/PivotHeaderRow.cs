using Synetors.Collections;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Represents a single row in the <see cref="XamPivotGrid"/>'s header area.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <see cref="PivotHeaderRow"/> class is used to describe the headers of a particular row in the 
	/// <see cref="XamPivotGrid"/>'s data layout.
	/// </para>
	/// </remarks>
	public class PivotHeaderRow : PivotRowBase
	{
		/// <summary>
		/// Creates a new instance of the <see cref="PivotHeaderRow"/> class.
		/// </summary>
		/// <param name="gridLayout">The <see cref="PivotGridLayout"/> that owns this row.</param>
		public PivotHeaderRow(PivotGridLayout gridLayout)
			: base(gridLayout)
		{
		}
	}
}
