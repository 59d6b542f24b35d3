/*
 * Describes a special data source row, such as a section header or summary row. It carries the row
 * type, keys, referenced values, section keys and values, target row, nesting level and summary
 * results. Setters store the value, then call MarkDirty with the property name. Its metadata
 * registration also registers the grid summary result description, because SummaryResults holds
 * instances of that type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors;

namespace Synetors.Controls.Description {
	// DataSourceSpecialRowDescription

	[DontObfuscate]
	[DontHide]
	public class DataSourceSpecialRowDescription : Description {
		public virtual string Type {
			get { return "DataSourceSpecialRow"; }
		}
		private string _rowType;
		[ClientName("rowType")]
	public string RowType {
			get { return _rowType; }
			set { _rowType = value; MarkDirty("RowType"); }
		}
		private string[] _keys;
		[ClientName("keys")]
	public string[] Keys {
			get { return _keys; }
			set { _keys = value; MarkDirty("Keys"); }
		}
		private string _valuesRef;
		[ClientName("valuesRef")]
	public string ValuesRef {
			get { return _valuesRef; }
			set { _valuesRef = value; MarkDirty("ValuesRef"); }
		}
		/// <summary>
		/// SectionKeys and SectionValuesRef mirror Keys and ValuesRef at section level, with
		/// SectionValues named in their own descriptor.
		/// </summary>
		private string[] _sectionKeys;
		[ClientName("sectionKeys")]
	public string[] SectionKeys {
			get { return _sectionKeys; }
			set { _sectionKeys = value; MarkDirty("SectionKeys"); }
		}
		private string _sectionValuesRef;
		[ClientName("sectionValuesRef")]
	public string SectionValuesRef {
			get { return _sectionValuesRef; }
			set { _sectionValuesRef = value; MarkDirty("SectionValuesRef"); }
		}
		private object _targetRow;
		[ClientName("targetRow")]
	public object TargetRow {
			get { return _targetRow; }
			set { _targetRow = value; MarkDirty("TargetRow"); }
		}
		/// <summary>
		/// An int, so an unset level reads as 0. Its descriptor is Number:int.
		/// </summary>
		private int _level;
		[ClientName("level")]
	public int Level {
			get { return _level; }
			set { _level = value; MarkDirty("Level"); }
		}
		/// <summary>
		/// Element type is the grid summary result description, which EnsureMetadata registers with
		/// the context.
		/// </summary>
		private DataGridSummaryResultDescription[] _summaryResults;
		[ClientName("summaryResults")]
	public DataGridSummaryResultDescription[] SummaryResults {
			get { return _summaryResults; }
			set { _summaryResults = value; MarkDirty("SummaryResults"); }
		}
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "DataSourceSpecialRow";
	}

	public class DataSourceSpecialRowDescriptionMetadata {
		static DataSourceSpecialRowDescriptionMetadata() {
		}
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) {
				return;
			}
			// MarkSeen comes before the nested registration. If that chain leads back to this type
			// and HasMetadata then reports the dictionary, EnsureMetadata returns before
			// recursing.
			context.MarkSeen(_metadata);
			DataGridSummaryResultDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["__marshalByValue"] = "Boolean";
			metadata["RowType"] = "ExportedType:string:DataSourceRowType";
			// Seven row type names, Normal through Custom, separated by semicolons, while RowType
			// itself stays a plain string.
			metadata["RowType@names"] = "Normal;SectionHeader;SectionFooter;ShiftedRow;SummaryRowRoot;SummaryRowSection;Custom";
			metadata["Keys"] = "Array:string";
			metadata["ValuesRef"] = "(w:Values,p:Values)DataRef:object";
			metadata["SectionKeys"] = "Array:string";
			metadata["SectionValuesRef"] = "(w:SectionValues,p:SectionValues)DataRef:object";
			metadata["TargetRow"] = "Unknown";
			metadata["Level"] = "Number:int";
			metadata["SummaryResults"] = "Array:DataGridSummaryResultDescription:ISummaryResult";
		}
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourceSpecialRow", delegate() { return new DataSourceSpecialRowDescription(); });
			context.Register("DataSourceSpecialRow", _metadata);
		}
	}
}
