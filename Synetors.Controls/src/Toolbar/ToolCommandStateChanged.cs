using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Synetors.Controls.Toolbar
{
	#region ToolCommandStateChanged
	/// <summary>
	/// Notice that one command's state changed, keyed by CommandId.
	/// </summary>
	internal class ToolCommandStateChanged
	{
		/// <summary>
		/// The Id identifier of the command.
		/// </summary>
		public string CommandId { get; set; }

		/// <summary>
		/// Tells how to read State, since State is untyped and may hold a bool or a string.
		/// </summary>
		public ToolCommandStateType StateType { get; set; }

		/// <summary>
		/// Can either be a bool for the checked state or a string for translated text.
		/// </summary>
		public object State { get; set; }
	}

	#endregion //ToolCommandStateChanged
}
