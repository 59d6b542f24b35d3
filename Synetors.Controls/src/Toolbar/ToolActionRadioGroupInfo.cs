using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Provides information about the RadioGroup tool action
	/// </summary>
	public class ToolActionRadioGroupInfo : ToolActionInfo
	{
		#region Overrides
		/// <summary>
		/// Reports RadioGroup regardless of state; the group only carries shared selected styling.
		/// </summary>
		internal override ToolActionType ToolActionType { get { return ToolActionType.RadioGroup; } }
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
