/*
 * Holds the settings of a date-time grid column as a serializable description object. Each
 * property setter stores its value and then calls MarkDirty with the property's own name, so the
 * base description can tell which values were assigned. Those names match the keys in
 * DateTimeColumnDescriptionMetadata, and ClientName supplies the camel-case name for each.
 * Defaults come from field initializers and are not marked dirty.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Serialization;
using Synetors.Editors;


namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DateTimeColumnDescription : DataGridColumnDescription
	{
		[ClientName("dateTimeFormat")]
		public string DateTimeFormat
		{
			get { return _dateTimeFormat; }
			// MarkDirty runs on every assignment, even when the new value equals the old one, so
			// assigning null or the current value still counts as set.
			set { _dateTimeFormat = value; MarkDirty("DateTimeFormat"); }
		}
		private string _dateTimeFormat = null;

		[ClientName("formatString")]
		public string FormatString
		{
			get { return _formatString; }
			set { _formatString = value; MarkDirty("FormatString"); }
		}
		private string _formatString = null;

		[ClientName("editorFormatString")]
		public string EditorFormatString
		{
			get { return _editorFormatString; }
			set { _editorFormatString = value; MarkDirty("EditorFormatString"); }
		}
		private string _editorFormatString = null;

		[ClientName("formatSpecifiers")]
		public FormatSpecifierDescription[] FormatSpecifiers
		{
			get { return _formatSpecifiers; }
			set { _formatSpecifiers = value; MarkDirty("FormatSpecifiers"); }
		}
		private FormatSpecifierDescription[] _formatSpecifiers = null;

		[ClientName("formatOverrideRef")]
		public string FormatOverrideRef
		{
			get { return _formatOverrideRef; }
			set { _formatOverrideRef = value; MarkDirty("FormatOverrideRef"); }
		}
		private string _formatOverrideRef = null;

		[ClientName("showTodayButton")]
		public bool ShowTodayButton
		{
			get { return _showTodayButton; }
			set { _showTodayButton = value; MarkDirty("ShowTodayButton"); }
		}
		/// <summary>
		/// False is both the default and a value that can be set explicitly; only the dirty mark
		/// tells the two apart.
		/// </summary>
		private bool _showTodayButton = false;

		[ClientName("editorType")]
		public string EditorType
		{
			get { return _editorType; }
			set { _editorType = value; MarkDirty("EditorType"); }
		}
		private string _editorType = null;

		[ClientName("editorDataSourceRef")]
		public string EditorDataSourceRef
		{
			get { return _editorDataSourceRef; }
			set { _editorDataSourceRef = value; MarkDirty("EditorDataSourceRef"); }
		}
		private string _editorDataSourceRef = null;

		[ClientName("dataSource")]
		public BaseDataSourceDescription DataSource
		{
			get { return _dataSource; }
			set { _dataSource = value; MarkDirty("DataSource"); }
		}
		private BaseDataSourceDescription _dataSource = null;

		[ClientName("genericDataSource")]
		public BaseGenericDataSourceDescription GenericDataSource
		{
			get { return _genericDataSource; }
			set { _genericDataSource = value; MarkDirty("GenericDataSource"); }
		}
		private BaseGenericDataSourceDescription _genericDataSource = null;

		[ClientName("editorTextField")]
		public string EditorTextField
		{
			get { return _editorTextField; }
			set { _editorTextField = value; MarkDirty("EditorTextField"); }
		}
		private string _editorTextField = null;

		[ClientName("editorValueField")]
		public string EditorValueField
		{
			get { return _editorValueField; }
			set { _editorValueField = value; MarkDirty("EditorValueField"); }
		}
		private string _editorValueField = null;

		/// <summary>
		/// Must stay equal to the "DateTimeColumn" key used in
		/// DateTimeColumnDescriptionMetadata.Register, which maps that name to this class's
		/// constructor and metadata table.
		/// </summary>
		public override string Type { get { return "DateTimeColumn"; } }

		public DateTimeColumnDescription() : base() { }

		[DontObfuscate]
		private static bool __canMarshalByValue = true;

		[DontObfuscate]
		private static string __marshalByValueAlias = "DateTimeColumn";
	}
}
