using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ComboBoxColumnDescription
	// DO NOT EDIT.
	public class ComboBoxColumnDescriptionMetadata  {
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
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
			// GEN-START FILL
			DataGridColumnDescriptionMetadata.FillMetadata(metadata);
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,wc:dataSource,p:ItemsSource)DataRef::object";
			metadata["DataSource"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)ExportedType:BaseDataSource:BaseDataSource";
			metadata["GenericDataSource"] = "(w:ItemsSource,xam:ItemsSource,wc:dataSource,p:ItemsSource)ExportedType:BaseGenericDataSource:BaseGenericDataSource";
			metadata["TextField"] = "String";
			metadata["ValueField"] = "String";
			// GEN-END FILL
		}

		public static void Register(TypeDescriptionContext context) {
			DataGridColumnDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ComboBoxColumn", () => {
				return new ComboBoxColumnDescription();

			});
			context.Register("ComboBoxColumn", _metadata);
		}
	}
}
