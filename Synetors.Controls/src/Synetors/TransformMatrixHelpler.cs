using System.Windows.Media;

namespace Synetors
{
	/// <summary>
	/// Reduces a transform to the matrix it applies.
	/// </summary>
	internal static class TransformMatrixHelpler
	{
		public static Matrix CoerceToMatrix(Transform transform)
		{
			return transform == null ? Matrix.Identity : transform.Value;
		}
	}
}
