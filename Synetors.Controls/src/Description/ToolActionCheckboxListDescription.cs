/*
 * Holds the settings of a ToolActionCheckboxList description: a data source reference and member
 * paths, a primary key with selected key values, a select-all flag, an index type, and checked and
 * unchecked background and border colors. The empty constructor leaves every field at its default,
 * so a property counts as dirty only after its setter runs. Each setter stores the value as given
 * and then calls MarkDirty with the C# property name, while ClientName supplies a camel-case name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide, DontObfuscate]
	public class ToolActionCheckboxListDescription :
		ToolActionDescription
        {
			/// <summary>
			/// Holds a reference string rather than the data itself; the metadata maps it through a
			/// DataRef entry.
			/// </summary>
			private string _dataSourceRef;
			private string _selectedMemberPath;
			/// <summary>
			/// ShowSelectAll reads false until it is set.
			/// </summary>
			private bool _showSelectAll;
			private string _dataMemberPath;
			/// <summary>
			/// The setter keeps the caller's array reference, so changing its elements afterwards
			/// neither copies nor marks anything dirty. Assign a new array to record a change.
			/// </summary>
			private string[] _primaryKey;
			/// <summary>
			/// Follows the same reference rule as PrimaryKey. The metadata types it as a collection
			/// of LayoutPrimaryKeyValue entries.
			/// </summary>
			private LayoutPrimaryKeyValueDescription[] _selectedKeys;
			/// <summary>
			/// A plain string. The metadata lists Selected and DeSelected as its names.
			/// </summary>
			private string _indexType;
			/// <summary>
			/// Each color has a set value and an Actual value stored separately, and setting one
			/// never updates the other.
			/// </summary>
			private string _uncheckedBackgroundColor;
			private string _actualUncheckedBackgroundColor;
			private string _checkedBackgroundColor;
			private string _actualCheckedBackgroundColor;
			private string _uncheckedBorderColor;
			private string _actualUncheckedBorderColor;
			private string _checkedBorderColor;
			private string _actualCheckedBorderColor;

		/// <summary>
		/// The returned name ties instances to the ToolActionCheckboxList constructor and metadata
		/// table that ToolActionCheckboxListDescriptionMetadata registers, so the two must stay
		/// equal.
		/// </summary>
		public override string Type
		{
			get
			{
				return "ToolActionCheckboxList";
			}
		}

		public ToolActionCheckboxListDescription()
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
		[ClientName("selectedMemberPath")]
		public string SelectedMemberPath
        {
            get
            {
				return this._selectedMemberPath;
            }
            set
            {
				this._selectedMemberPath = value;
                this.MarkDirty("SelectedMemberPath");
            }
        }
		/// <summary>
		/// Assigning either false or true marks ShowSelectAll dirty.
		/// </summary>
		[ClientName("showSelectAll")]
		public bool ShowSelectAll
        {
            get
            {
				return this._showSelectAll;
            }
            set
            {
				this._showSelectAll = value;
                this.MarkDirty("ShowSelectAll");
            }
        }
		[ClientName("dataMemberPath")]
		public string DataMemberPath
        {
            get
            {
				return this._dataMemberPath;
            }
            set
            {
				this._dataMemberPath = value;
                this.MarkDirty("DataMemberPath");
            }
        }
		[ClientName("primaryKey")]
		public string[] PrimaryKey
        {
            get
            {
				return this._primaryKey;
            }
            set
            {
				// There is no copy and no equality check: assigning the same array, or an equal
				// one, still marks PrimaryKey dirty.
				this._primaryKey = value;
                this.MarkDirty("PrimaryKey");
            }
        }
		[ClientName("selectedKeys")]
		public LayoutPrimaryKeyValueDescription[] SelectedKeys
        {
            get
            {
				return this._selectedKeys;
            }
            set
            {
				// A null assignment is stored and marked dirty like any other value.
				this._selectedKeys = value;
                this.MarkDirty("SelectedKeys");
            }
        }
		[ClientName("indexType")]
		public string IndexType
        {
            get
            {
				return this._indexType;
            }
            set
            {
				// The value is not checked against the listed names, so any string is stored.
				this._indexType = value;
                this.MarkDirty("IndexType");
            }
        }
		[ClientName("uncheckedBackgroundColor")]
		public string UncheckedBackgroundColor
        {
            get
            {
				return this._uncheckedBackgroundColor;
            }
            set
            {
				this._uncheckedBackgroundColor = value;
                this.MarkDirty("UncheckedBackgroundColor");
            }
        }
		[ClientName("actualUncheckedBackgroundColor")]
		public string ActualUncheckedBackgroundColor
        {
            get
            {
				return this._actualUncheckedBackgroundColor;
            }
            set
            {
				this._actualUncheckedBackgroundColor = value;
                this.MarkDirty("ActualUncheckedBackgroundColor");
            }
        }
		[ClientName("checkedBackgroundColor")]
		public string CheckedBackgroundColor
        {
            get
            {
				return this._checkedBackgroundColor;
            }
            set
            {
				this._checkedBackgroundColor = value;
                this.MarkDirty("CheckedBackgroundColor");
            }
        }
		[ClientName("actualCheckedBackgroundColor")]
		public string ActualCheckedBackgroundColor
        {
            get
            {
				return this._actualCheckedBackgroundColor;
            }
            set
            {
				this._actualCheckedBackgroundColor = value;
                this.MarkDirty("ActualCheckedBackgroundColor");
            }
        }
		[ClientName("uncheckedBorderColor")]
		public string UncheckedBorderColor
        {
            get
            {
				return this._uncheckedBorderColor;
            }
            set
            {
				this._uncheckedBorderColor = value;
                this.MarkDirty("UncheckedBorderColor");
            }
        }
		[ClientName("actualUncheckedBorderColor")]
		public string ActualUncheckedBorderColor
        {
            get
            {
				return this._actualUncheckedBorderColor;
            }
            set
            {
				this._actualUncheckedBorderColor = value;
                this.MarkDirty("ActualUncheckedBorderColor");
            }
        }
		[ClientName("checkedBorderColor")]
		public string CheckedBorderColor
        {
            get
            {
				return this._checkedBorderColor;
            }
            set
            {
				this._checkedBorderColor = value;
                this.MarkDirty("CheckedBorderColor");
            }
        }
		[ClientName("actualCheckedBorderColor")]
		public string ActualCheckedBorderColor
        {
            get
            {
				return this._actualCheckedBorderColor;
            }
            set
            {
				this._actualCheckedBorderColor = value;
                this.MarkDirty("ActualCheckedBorderColor");
            }
        }
	}
}
