/*
 * Carries the data binding settings of a ToolActionCheckboxListInfo: a data source reference, data
 * and selected member paths, a select-all flag and a primary key array. It holds a subset of
 * ToolActionCheckboxListDescription, without selected keys, index type or colors. Each setter
 * stores the value and calls MarkDirty with the property name. The Type string matches the name
 * its metadata registers.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the expected layout serialization/deserialization for ToolActionCheckboxListInfo objects
	/// </summary>
	[DontHide, DontObfuscate]
	public class ToolActionCheckboxListInfoDescription :
		ToolActionInfoDescription
        {
			private string _dataSourceRef;
			private string _dataMemberPath;
			private string _selectedMemberPath;
			/// <summary>
			/// False until set, because the constructor does not touch it.
			/// </summary>
			private bool _showSelectAll;
			/// <summary>
			/// Stores the caller's array without copying, so editing its elements later does not
			/// call MarkDirty.
			/// </summary>
			private string[] _primaryKey;

		public override string Type
		{
			get
			{
				return "ToolActionCheckboxListInfo";
			}
		}

		public ToolActionCheckboxListInfoDescription()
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
		[ClientName("primaryKey")]
		public string[] PrimaryKey
        {
            get
            {
				return this._primaryKey;
            }
            set
            {
				this._primaryKey = value;
                this.MarkDirty("PrimaryKey");
            }
        }

		/// <summary>
		/// A true flag, and an alias that repeats the Type string ToolActionCheckboxListInfo.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ToolActionCheckboxListInfo";
	}
}
