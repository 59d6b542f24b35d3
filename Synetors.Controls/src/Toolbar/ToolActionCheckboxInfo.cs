using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Provides information about the Checkbox tool action
	/// </summary>
	public class ToolActionCheckboxInfo : ToolActionInfo
	{
		#region Overrides
		/// <summary>
		/// Fixed per subclass so consumers can branch on the action kind without type checks.
		/// </summary>
		internal override ToolActionType ToolActionType { get { return ToolActionType.Checkbox; } }
		#endregion //Overrides

		#region Properties

		#region IsChecked
		/// <summary>
		/// Gets or sets if the command will have the IsChecked property set.
		/// </summary>
		public bool IsChecked { get; set; }
		#endregion //IsChecked

		/// <summary>
		/// Gets or sets the shorthand title of the checkbox. 
		/// </summary>
		public string ShorthandTitle { get; set; }

		#endregion //Properties
	}
}
