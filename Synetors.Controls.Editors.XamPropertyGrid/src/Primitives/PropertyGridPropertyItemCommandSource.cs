using System.Windows.Input;
using Synetors.Controls;
using Synetors.Controls.Editors;
using Synetors.Documents.RichText;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// A command source for executing a <see cref="PropertyGridCommandType"/> on a <see cref="PropertyGridPropertyItem"/>.
	/// </summary>
	/// <seealso cref="PropertyGridPropertyItemCommand"/>
	public class PropertyGridPropertyItemCommandSource : Synetors.Controls.CommandSource
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PropertyGridPropertyItemCommandSource()
		{
		}

		/// <summary>
		/// Identifies the available commands.
		/// </summary>
		public PropertyGridCommandType CommandType { get; set; }

		/// <summary>
		/// Returns the command associated with the CommandType.
		/// </summary>
		/// <returns></returns>
		protected override System.Windows.Input.ICommand ResolveCommand()
		{
			// This source schedules no can-execute notification. Enablement is computed from the
			// item passed as the parameter, and the CommandType is fixed when the command is
			// created.
			return new PropertyGridPropertyItemCommand(this.CommandType);
		}
	}
}
