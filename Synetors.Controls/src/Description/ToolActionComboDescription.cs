/*
 * Holds the binding settings of a ToolActionCombo description: a data source reference, display
 * and value member paths, and the selected values. Each setter stores the value and then calls
 * MarkDirty with the property name; nothing is validated or copied.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide, DontObfuscate]
	public class ToolActionComboDescription :
		ToolActionDescription
        {
			private string _dataSourceRef;
			private string _displayMemberPath;
			private string _valueMemberPath;
			/// <summary>
			/// Typed object[] so that selected values of any type fit. The metadata describes it as
			/// a collection of Object items.
			/// </summary>
			private object[] _selectedValues;

		public override string Type
		{
			get
			{
				return "ToolActionCombo";
			}
		}

		public ToolActionComboDescription()
		{
		}

		[ClientName("dataSourceRef")]
		public string DataSourceRef
        {
            get
            {
				return this._dataSourceRef;
            }
            set
            {
				this._dataSourceRef = value;
                this.MarkDirty("DataSourceRef");
            }
        }
		[ClientName("displayMemberPath")]
		public string DisplayMemberPath
        {
            get
            {
				return this._displayMemberPath;
            }
            set
            {
				this._displayMemberPath = value;
                this.MarkDirty("DisplayMemberPath");
            }
        }
		[ClientName("valueMemberPath")]
		public string ValueMemberPath
        {
            get
            {
				return this._valueMemberPath;
            }
            set
            {
				this._valueMemberPath = value;
                this.MarkDirty("ValueMemberPath");
            }
        }
		[ClientName("selectedValues")]
		public object[] SelectedValues
        {
            get
            {
				return this._selectedValues;
            }
            set
            {
				// The array reference is kept as given, so editing its elements afterwards leaves
				// SelectedValues unmarked.
				this._selectedValues = value;
                this.MarkDirty("SelectedValues");
            }
        }
	}
}
