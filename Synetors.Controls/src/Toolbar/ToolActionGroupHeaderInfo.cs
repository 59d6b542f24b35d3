using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Represents a group header in the toolbar. 
	/// </summary>
	public class ToolActionGroupHeaderInfo : ToolActionInfo
	{
		#region ToolActionInfo
		#region PROPERTIES

		/// <summary>
		/// Always GroupHeader; the type alone tells a group header apart from a plain label.
		/// </summary>
		internal override ToolActionType ToolActionType
		{
			get { return ToolActionType.GroupHeader; }
		}
		#endregion // PROPERTIES
		#endregion // ToolActionInfo
	}
}
