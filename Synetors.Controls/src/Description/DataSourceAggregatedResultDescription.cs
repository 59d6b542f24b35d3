/*
 * Describes an aggregated data source result as a settable bag of item, transaction type, keys and
 * values, and registers it with a type description context under the name
 * DataSourceAggregatedResult. Each setter stores its value, then calls MarkDirty with the
 * property's own name. The metadata class builds one static dictionary of property type
 * descriptors on first use. It hands that dictionary, together with a factory delegate that
 * creates a new description, to the context.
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
	// DataSourceAggregatedResultDescription

	[DontObfuscate]
	[DontHide]
	public class DataSourceAggregatedResultDescription : Description {
		/// <summary>
		/// The returned string equals the key used in Register below, so an instance built by the
		/// registered factory reports the same name it was registered under.
		/// </summary>
		public virtual string Type {
			get { return "DataSourceAggregatedResult"; }
		}
		private object _item;
		[ClientName("item")]
	public object Item {
			get { return _item; }
			set { _item = value; MarkDirty("Item"); }
		}
		private string _transactionType;
		[ClientName("transactionType")]
	public string TransactionType {
			get { return _transactionType; }
			set { _transactionType = value; MarkDirty("TransactionType"); }
		}
		private string[] _keys;
		[ClientName("keys")]
	public string[] Keys {
			get { return _keys; }
			set { _keys = value; MarkDirty("Keys"); }
		}
		private object[] _values;
		[ClientName("values")]
	public object[] Values {
			get { return _values; }
			set { _values = value; MarkDirty("Values"); }
		}
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "DataSourceAggregatedResult";
	}

	public class DataSourceAggregatedResultDescriptionMetadata {
		static DataSourceAggregatedResultDescriptionMetadata() {
		}
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// The dictionary is filled only on the first call in the process. Later calls, even with
		/// another context, reuse that same instance, so HasMetadata and MarkSeen are always given
		/// this one object.
		/// </summary>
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
			metadata["Item"] = "Unknown";
			metadata["TransactionType"] = "ExportedType:string:TransactionType";
			// Allowed transaction type names are listed separated by semicolons, here three: Add,
			// Update and Delete, while TransactionType itself stays a plain string.
			metadata["TransactionType@names"] = "Add;Update;Delete";
			metadata["Keys"] = "Array:string";
			metadata["Values"] = "Array:object";
		}
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourceAggregatedResult", delegate() { return new DataSourceAggregatedResultDescription(); });
			context.Register("DataSourceAggregatedResult", _metadata);
		}
	}
}
