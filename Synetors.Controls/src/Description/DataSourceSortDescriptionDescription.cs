/*
 * Describes a data source sort description, a field name plus a sort direction, and registers it
 * under DataSourceSortDescription. Setters store the value, then report the property name through
 * MarkDirty. The metadata dictionary, built once, marks SortDirection as an exported string-backed
 * type whose allowed names are Ascending and Descending.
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
	// DataSourceSortDescriptionDescription

	[DontObfuscate]
	[DontHide]
	public class DataSourceSortDescriptionDescription : Description {
		/// <summary>
		/// Virtual so the group description subclass can report its own name while inheriting these
		/// properties.
		/// </summary>
		public virtual string Type {
			get { return "DataSourceSortDescription"; }
		}
		private string _field;
		[ClientName("field")]
	public string Field {
			get { return _field; }
			set { _field = value; MarkDirty("Field"); }
		}
		private string _sortDirection;
		[ClientName("sortDirection")]
	public string SortDirection {
			get { return _sortDirection; }
			set { _sortDirection = value; MarkDirty("SortDirection"); }
		}
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "DataSourceSortDescription";
	}

	public class DataSourceSortDescriptionDescriptionMetadata {
		static DataSourceSortDescriptionDescriptionMetadata() {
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
			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["__marshalByValue"] = "Boolean";
			metadata["Field"] = "String";
			// SortDirection is a string on the class, but this descriptor ties it to
			// ListSortDirection. The next entry lists the two accepted names, separated by a
			// semicolon.
			metadata["SortDirection"] = "ExportedType:string:ListSortDirection";
			metadata["SortDirection@names"] = "Ascending;Descending";
		}
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourceSortDescription", delegate() { return new DataSourceSortDescriptionDescription(); });
			context.Register("DataSourceSortDescription", _metadata);
		}
	}
}
