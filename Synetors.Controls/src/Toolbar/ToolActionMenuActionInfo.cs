using System.Windows;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Abstract base info class of represents information about a tool action which contains other actions.
	/// </summary>
	public abstract class ToolActionMenuActionInfo : ToolActionInfo
	{

		#region Properties

		#region Actions

		/// <summary>
		/// Gets/sets an array of ToolActionInfos that the tool action contains.
		/// </summary>
		public ToolActionInfo[] Actions
		{
			// No copy is taken and null is accepted, so callers share the array they assign and
			// must allow for no nested actions.
			get;
			set;
		}

		#endregion // Actions

		#endregion //Properties
	}
}
