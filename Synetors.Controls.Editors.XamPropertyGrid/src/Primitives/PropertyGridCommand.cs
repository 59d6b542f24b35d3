using System.Windows;
using Synetors.Windows.Controls;
using Synetors.Documents.RichText;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// A command for handling a CommandType.
	/// </summary>
	/// <seealso cref="PropertyGridCommandSource"/>
	public class PropertyGridCommand : PropertyGridCommandBase
	{
		private PropertyGridCommandType _commandType;

		#region Constructor

		/// <summary>
		/// Constructs a new <see cref="PropertyGridCommand"/>
		/// </summary>
		/// <param name="commandType">The <see cref="PropertyGridCommandType"/></param>
		public PropertyGridCommand(PropertyGridCommandType commandType)
		{
			_commandType = commandType;
		}

		#endregion //Constructor	

		#region Base Class Overrides

		#region CanExecute
		public override bool CanExecute(object parameter)
		{
			XamPropertyGrid pg = this.GetPropertyGrid(parameter);

			// if we can't resolve a grid, indicate that the command could apply so the 
			// command source can delegate the request up the logical tree
			if (null == pg)
				return true;

			// Once a grid is resolved, the grid decides whether this command type applies to the
			// parameter.
			return pg.CanExecuteCommand(_commandType, parameter);
		} 
		#endregion //CanExecute

		#region ExecuteCommand

		protected override void ExecuteCommand(XamPropertyGrid propertyGrid, object parameter)
		{
			Synetors.Controls.CommandSource source = this.CommandSource;
			// The raising element is passed along, or null when no command source is attached.
			propertyGrid.ExecuteCommand(_commandType, parameter, null != source ? source.SourceElement : null, true);
		}

		#endregion //ExecuteCommand

		#endregion //Base Class Overrides	
	}
}
