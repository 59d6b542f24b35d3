/*
 * Describes a checkbox tool action for the client: a checked flag, a short title, and background
 * and border colors for both the unchecked and checked states, each with an Actual* counterpart.
 * Every setter stores its value and passes the PascalCase property name to MarkDirty, matching the
 * keys that ToolActionCheckboxDescriptionMetadata registers. That metadata types every member as
 * String except IsChecked, which is Boolean. Type reports "ToolActionCheckbox", the same name the
 * metadata registers under.
 */
using System;
using System.Runtime.CompilerServices;




namespace Synetors.Controls.Description
{
		/// <summary>
		/// Describes a .NET object of type ToolActionCheckbox for serialization and communication with a client.
		/// </summary>
    /// <remarks>NOTE: This class is only used to describe objects so that client-side components can determine their exact type.</remarks>
        [DontObfuscate, DontHide]
	public class ToolActionCheckboxDescription : ToolActionDescription
	{
		// NOTE: we override Type so we can emit a strongly-typed value for derived types instead of the actual base class name.
		public override string Type
		{
			get
			{
				// This literal must match the name used by RegisterDescriptionConstructor and
				// context.Register in ToolActionCheckboxDescriptionMetadata.
				return "ToolActionCheckbox";
			}
		}
	
        #region Constructor

		/// <summary>
		/// Adds no state; IsChecked starts false and every string starts null.
		/// </summary>
		public ToolActionCheckboxDescription() : base()
		{
		}

        #endregion Constructor

		
		/// <summary>
		/// Because the default is false, a fresh description reads as unchecked until this is set.
		/// </summary>
		private bool _isChecked;
		[ClientName("isChecked")]
		public bool IsChecked
		{
			get { return _isChecked; }
			// MarkDirty is called on every assignment, including one that leaves the value
			// unchanged.
			set { _isChecked = value; MarkDirty("IsChecked"); }
		}
		
		private string _shorthandTitle;
		[ClientName("shorthandTitle")]
		public string ShorthandTitle
		{
			get { return _shorthandTitle; }
			set { _shorthandTitle = value; MarkDirty("ShorthandTitle"); }
		}
		
		/// <summary>
		/// Colors come in pairs, a plain value and an Actual value. This class keeps them in
		/// separate fields and never derives one from the other, so each must be assigned on its
		/// own.
		/// </summary>
		private string _uncheckedBackgroundColor;
		[ClientName("uncheckedBackgroundColor")]
		public string UncheckedBackgroundColor
		{
			get { return _uncheckedBackgroundColor; }
			set { _uncheckedBackgroundColor = value; MarkDirty("UncheckedBackgroundColor"); }
		}
		
		private string _actualUncheckedBackgroundColor;
		[ClientName("actualUncheckedBackgroundColor")]
		public string ActualUncheckedBackgroundColor
		{
			get { return _actualUncheckedBackgroundColor; }
			set { _actualUncheckedBackgroundColor = value; MarkDirty("ActualUncheckedBackgroundColor"); }
		}
		
		private string _checkedBackgroundColor;
		[ClientName("checkedBackgroundColor")]
		public string CheckedBackgroundColor
		{
			get { return _checkedBackgroundColor; }
			set { _checkedBackgroundColor = value; MarkDirty("CheckedBackgroundColor"); }
		}
		
		private string _actualCheckedBackgroundColor;
		[ClientName("actualCheckedBackgroundColor")]
		public string ActualCheckedBackgroundColor
		{
			get { return _actualCheckedBackgroundColor; }
			set { _actualCheckedBackgroundColor = value; MarkDirty("ActualCheckedBackgroundColor"); }
		}
		
		/// <summary>
		/// Border colors follow the same plain/Actual pairing for the unchecked and checked states
		/// as the background colors above.
		/// </summary>
		private string _uncheckedBorderColor;
		[ClientName("uncheckedBorderColor")]
		public string UncheckedBorderColor
		{
			get { return _uncheckedBorderColor; }
			set { _uncheckedBorderColor = value; MarkDirty("UncheckedBorderColor"); }
		}
		
		private string _actualUncheckedBorderColor;
		[ClientName("actualUncheckedBorderColor")]
		public string ActualUncheckedBorderColor
		{
			get { return _actualUncheckedBorderColor; }
			set { _actualUncheckedBorderColor = value; MarkDirty("ActualUncheckedBorderColor"); }
		}
		
		private string _checkedBorderColor;
		[ClientName("checkedBorderColor")]
		public string CheckedBorderColor
		{
			get { return _checkedBorderColor; }
			set { _checkedBorderColor = value; MarkDirty("CheckedBorderColor"); }
		}
		
		private string _actualCheckedBorderColor;
		[ClientName("actualCheckedBorderColor")]
		public string ActualCheckedBorderColor
		{
			get { return _actualCheckedBorderColor; }
			set { _actualCheckedBorderColor = value; MarkDirty("ActualCheckedBorderColor"); }
		}

        
	}
}
