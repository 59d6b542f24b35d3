using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Provides information about the Radio tool action
	/// </summary>
	public class ToolActionRadioInfo : ToolActionInfo
	{
		#region Overrides
		/// <summary>
		/// Fixed per subclass so consumers can branch on the action kind without type checks.
		/// </summary>
		internal override ToolActionType ToolActionType { get { return ToolActionType.Radio; } }
		#endregion //Overrides

		#region Properties

		#region IsChecked
		/// <summary>
		/// Gets or sets if the command will have the IsChecked property set.
		/// </summary>
		public bool IsChecked { get; set; }
		#endregion //IsChecked

		#region IsToggleable
		/// <summary>
		/// Gets or sets if the command is toggleable. Once checked the command cannot be unchecked if this is false.
		/// </summary>
		public bool IsToggleable { get; set; }
		#endregion //IsToggleable

		/// <summary>
		/// Gets or sets the channel namespace of this radio tool. Mutual exclusivity is based on the same channel string.
		/// due to limitations in CSS naming, the channel must have no spaces and be alphanumeric, hyphens, underscores, and periods. 
		/// </summary>
		public string Channel { get; set; }

		/// <summary>
		/// Gets or sets the shorthand title of the radio button. 
		/// </summary>
		public string ShorthandTitle { get; set; }


		#endregion //Properties
	}
}
