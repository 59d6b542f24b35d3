using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Provides information about the CheckboxGroup tool action
	/// </summary>
	public class ToolActionCheckboxGroupInfo : ToolActionInfo
	{
		#region Overrides
		/// <summary>
		/// Reports CheckboxGroup regardless of state; the group only carries shared selected
		/// styling.
		/// </summary>
		internal override ToolActionType ToolActionType { get { return ToolActionType.CheckboxGroup; } }
		#endregion //Overrides

		#region Properties

		/// <summary>
		/// Gets or sets the text style when the command is selected. The css string is scoped only to this command.
		/// </summary>
		public string SelectedTextStyle { get; set; }

		/// <summary>
		/// Gets or sets the text color when the command is selected. The css string is scoped only to this command.
		/// </summary>
		public string SelectedTextColor { get; set; }

		#endregion //Properties
	}
}
