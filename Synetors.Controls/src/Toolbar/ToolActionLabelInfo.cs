using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Represents a label in the toolbar. 
	/// </summary>
	public class ToolActionLabelInfo : ToolActionInfo
	{
		#region ToolActionInfo

		#region PROPERTIES

		/// <summary>
		/// Fixed per subclass, so a label is always reported as the Label action type whatever its
		/// other settings.
		/// </summary>
		internal override ToolActionType ToolActionType
		{
			get { return ToolActionType.Label; }
		}
		#endregion // PROPERTIES
		#endregion // ToolActionInfo
	}
}
