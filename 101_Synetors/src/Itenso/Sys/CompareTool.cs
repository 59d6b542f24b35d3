using System;

namespace Itenso.Sys
{
	internal static class CompareTool
	{
		// fast non-iComparher based (then Equals based) equality comparison for null values
		public static bool AreEqual(object left, object right)
		{
			// The same reference, including both null, is equal. A null left with a non-null right
			// is unequal.
			return (left == right || (left != null && left.Equals(right)));
		}
	}
}
