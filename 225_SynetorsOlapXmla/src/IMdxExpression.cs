namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Defines MDX Expression property and a method to rebuild the expression.
	/// </summary>
	public interface IMdxExpression
	{
		/// <summary>
		/// Returns string representation of the MDX expression.
		/// </summary>
		string MdxExpression { get; }

		/// <summary>
		/// Rebuilds the expression.
		/// </summary>
		void RebuildExpression();
	}
}
