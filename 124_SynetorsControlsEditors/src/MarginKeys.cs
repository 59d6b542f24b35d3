namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Defines constants for the well-known document view margins.
	/// </summary>
	public static class MarginKeys
	{
		/// <summary>
		/// A key used for a standard line number margin.  The margin with this key must have a RenderWidth greater than zero for the "enable line numbers" command to work properly.
		/// </summary>
		public const string LineNumberMargin = "###LineNumberMargin";
	}
}
