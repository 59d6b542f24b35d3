using System.Linq;

namespace Synetors.Controls.Toolbar
{
	/// <summary>
	/// Represents a number input field which renders a text box from which users can enter a positive number.
	/// </summary>
	public class ToolActionNumberInputInfo : ToolActionInfo
	{
		#region ToolActionInfo

		#region PROPERTIES

		/// <summary>
		/// Always NumberInput; this type alone, not the property values, marks the action as a
		/// number entry field.
		/// </summary>
		internal override ToolActionType ToolActionType
		{
			get { return ToolActionType.NumberInput; }
		}
		#endregion // PROPERTIES
		#endregion // ToolActionInfo

		#region Properties

		#region Public Properties

		#region Value

		/// <summary>
		/// Gets or sets the value of the text box control.
		/// </summary>
		public double Value
		{
			// The setter itself neither checks nor clamps, so zero, negative, NaN and infinity are
			// all stored as given.
			get;
			set;
		}

		#endregion //Value
		#endregion //Public Properties
		#endregion //Properties
	}
}
