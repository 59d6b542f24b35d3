using System.Windows;
using Synetors.Windows.Controls;
using Synetors.Controls.Editors;
using Synetors.Documents.RichText;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// A command for executing a <see cref="PropertyGridCommandType"/> on the specified <see cref="PropertyGridPropertyItem"/>.
	/// </summary>
	/// <seealso cref="PropertyGridPropertyItemCommandSource"/>
	public class PropertyGridPropertyItemCommand : PropertyGridCommandBase
	{
		#region Member Variables

		/// <summary>
		/// Identifies the available commands.
		/// </summary>
		private PropertyGridCommandType	_commandType;

		#endregion Member Variables
		#region Constructor

		/// <summary>
		/// Constructs a new <see cref="PropertyGridPropertyItemCommand"/>.
		/// </summary>
		/// <param name="commandType">The <see cref="PropertyGridCommandType"/></param>
		public PropertyGridPropertyItemCommand( PropertyGridCommandType commandType )
		{
			_commandType = commandType;
		}

		#endregion //Constructor	
		#region Base Class Overrides
		#region CanExecute

		/// <summary>
		/// Unlike the base, this returns false for anything that is not a property item. The
		/// command is disabled rather than left for delegation.
		/// </summary>
		public override bool CanExecute( object parameter )
		{
			var prop = parameter as PropertyGridPropertyItem;

			if ( null == prop )
				return false;

			// Only ResetPropertyValue depends on the item's state. Every other command type is
			// enabled whenever an item is given.
			return ( _commandType != PropertyGridCommandType.ResetPropertyValue )
					|| prop.CanResetValue;
		}

		#endregion //CanExecute	

		#region ExecuteCommand
		protected override void ExecuteCommand( XamPropertyGrid propertyGrid, object parameter )
		{
			var source = this.CommandSource;
			// The grid comes from the base resolution, which checks the source's Target before the
			// item's own PropertyGrid. This grid may therefore differ from the item's grid.
			propertyGrid.ExecuteCommand( _commandType,
										 parameter,
										 null != source
											? source.SourceElement
											: null,
										 true );
		}

		#endregion //ExecuteCommand
		#endregion //Base Class Overrides	
	}
}
