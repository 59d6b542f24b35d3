using System.Runtime.CompilerServices;
using System.Windows;


namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Event arguments for events raised by <see cref="DataChart"/>
	/// </summary>
	[WFWidget]
	[XamWidget]
	[UwpWidget]
	[DontObfuscate]
	public class FilterStringErrorsParsingEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FilterStringErrorsParsingEventArgs"/> class.
		/// </summary>
		internal FilterStringErrorsParsingEventArgs()
		{

		}

		/// <summary>
		/// Gets the name of the property or column for which the filter parsing is occurring.
		/// </summary>
		public string PropertyName
		{
			get;
			// Filled in by the library after construction, so both values are null until it sets
			// them.
			internal set;
		}

		/// <summary>
		/// Gets the errors that are encountered when the filter string is parsed.
		/// </summary>
		public string Errors
		{
			get;
			internal set;
		}
	}
}
