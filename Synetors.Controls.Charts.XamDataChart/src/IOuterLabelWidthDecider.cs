/*
 * Computes a single width from a column of outer label information.
 */
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
	public interface IOuterLabelWidthDecider
	{
		double DecideWidth(ObjectColumn labelinfos);
	}
}
