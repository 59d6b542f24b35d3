using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Toolbar
{
	#region ToolCommand 

	/// <summary>
	/// Represents a command that must be processed by the application that consumes the <see cref="XamToolbar"/> intance.
	/// </summary>
	/// <remarks>
	/// The <b>ToolCommand</b> object will be returned <i>eg</i>. through the handler of the toolbar's <see cref="XamToolbar.CommandExecuted"/> event and can contain any predefined information and state data necessary for the respective action. Please note that the <i>eg</i>. command structure of the XamToolbar control is not predefined and can be used by developers as desired.
	/// <para/>
	/// The ToolCommand object is a collection of <see cref="ToolCommandArgument"/> objects and can be extended with custom objects such as <see cref="ToolActionInfo"/> or by using native data types.
	/// </remarks>
	[DontObfuscate]
	[DontHide]
	[JsonAPIMarshalByValue]
	[JsonAPIWidget]
	public class ToolCommand
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolCommand"/> class.
		/// </summary>
		public ToolCommand()
		{
			// A new command starts with no arguments, so readers must treat a null ArgumentsList
			// as empty rather than index it.
			this.ArgumentsList = null;
		}
		#endregion //Constructor

		#region Properties

		#region Public Properties

		#region CommandId

		/// <summary>
		/// Gets or sets the ID of the command which will be executed. Some predefined command IDs can be found in the <see cref="ToolActions.ToolbarActionId"/> constants class.	
		/// </summary>
		public string CommandId
		{
			// Free-form string with no check made here; null, empty or duplicate ids are all
			// accepted.
			get;
			set;
		}

		#endregion
		#region ArgumentsList

		/// <summary>
		/// Gets or sets a <see cref="ToolCommandArgument"/> collection.
		/// </summary>
		[JsonAPITreatAsCollection("ToolCommandArgument")]
		public ToolCommandArgument[] ArgumentsList
		{
			// Only code in this assembly can replace the array, but callers holding it can still
			// change its elements in place.
			get;
			internal set;
		}
		#endregion
		#endregion //Public Properties

		#endregion //Properties
	}

	#endregion //ToolCommand

	#region ToolCommandArgument

	/// <summary>
	/// Represents a command argument object.
	/// </summary>
	/// <seealso cref="ToolCommand"/>
	[DontObfuscate]
	[DontHide]
	[JsonAPIMarshalByValue]
	[JsonAPIWidget]
	public class ToolCommandArgument
	{
		#region Properties

		/// <summary>
		/// Gets or Sets the name of the argument.
		/// </summary>
		public string ArgumentName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or Sets the object that holds the value of Argument.
		/// </summary>
		[JsonAPIPrimitiveValue]
		public object Value
		{
			// Typed as object so an argument can carry a number, a string or a ToolActionInfo;
			// readers must check and cast the type themselves.
			get;
			set;
		}

		#endregion
	}

	#endregion
}
