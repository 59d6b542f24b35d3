using Synetors.Documents;

namespace Synetors.Shared
{
	internal static class StringExtensions
	{
		/// <summary>
		/// The column the text's leading spaces and tabs reach with the given tab extent.
		/// </summary>
		internal static int CalculateIndentColumn(this string text, int tabExtent)
		{
			return TextDocumentUtilities.CalculateIndentColumn(text, tabExtent);
		}
	}
}
