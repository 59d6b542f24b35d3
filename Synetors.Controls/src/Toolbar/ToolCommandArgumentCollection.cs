using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Toolbar
{
	#region ToolCommandArgumentCollection

	/// <summary>
	/// Represents a collection of <see cref="ToolCommandArgument"/> objects.
	/// </summary>
	[Widget]
	[WpfIgnoreWidget]
	internal class ToolCommandArgumentCollection : ObservableCollection<ToolCommandArgument>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ToolCommandArgumentCollection class
		/// </summary>
		public ToolCommandArgumentCollection() 
			: base()
		{
		}
		#endregion //Constructors
	}

	#endregion //ToolCommandArgumentCollection
}
