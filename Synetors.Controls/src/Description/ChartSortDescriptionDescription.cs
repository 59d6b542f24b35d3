/*
 * Describes a chart sort as two strings, a field and a direction, and registers that shape with a
 * TypeDescriptionContext. Register builds a shared metadata dictionary once and marks it seen in
 * the context. It then adds a constructor and the metadata under the key "ChartSortDescription",
 * which is the same key Type returns.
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
	// ChartSortDescriptionDescription

	[DontObfuscate]
	[DontHide]
	public class ChartSortDescriptionDescription : Description {
		public virtual string Type {
			get { return "ChartSortDescription"; }
		}
		private string _field;
		[ClientName("field")]
	public string Field {
			get { return _field; }
			// The setter stores the value first and then passes the C# property name, not the
			// ClientName, to MarkDirty.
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
		private static string __marshalByValueAlias = "ChartSortDescription";
	}

	public class ChartSortDescriptionDescriptionMetadata {
		static ChartSortDescriptionDescriptionMetadata() {
		}
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context) {
			// The dictionary is built on the first call and reused for every later call and every
			// context.
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			// A context that already holds this dictionary returns early. Register still adds the
			// constructor and metadata again after this method returns.
			if (context.HasMetadata(_metadata)) {
				return;
			}
			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["__marshalByValue"] = "Boolean";
			metadata["Field"] = "String";
			metadata["SortDirection"] = "ExportedType:string:ListSortDirection";
			metadata["SortDirection@names"] = "Ascending;Descending";
		}
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChartSortDescription", delegate() { return new ChartSortDescriptionDescription(); });
			context.Register("ChartSortDescription", _metadata);
		}
	}
}
