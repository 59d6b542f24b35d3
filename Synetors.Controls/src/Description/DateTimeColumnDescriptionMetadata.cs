/*
 * Describes the properties of DateTimeColumn for the serialization layer and registers that
 * description. Register chains to DataGridColumnDescriptionMetadata.Register first. It then builds
 * this type's table once, marks it seen on the context, and registers both a factory for
 * DateTimeColumnDescription and the table under "DateTimeColumn".
 */
using System;
using System.Collections.Generic;
using Synetors.Serialization;

namespace Synetors.Controls.Description
{
	public class DateTimeColumnDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Inherited column entries go in first, so the date-time entries below overwrite any
			// base entry that has the same key.
			DataGridColumnDescriptionMetadata.FillMetadata(metadata);

			metadata["DateTimeFormat"] = "ExportedType:string:DateTimeFormats";
			// Each @names entry lists, separated by semicolons, the allowed values for the
			// ExportedType of its base key; here that is six names for DateTimeFormats.
			metadata["DateTimeFormat@names"] = "DateShort;DateLong;TimeShort;TimeLong;DateTimeShort;DateTimeLong";
			metadata["FormatString"] = "String";
			metadata["EditorFormatString"] = "String";
			metadata["FormatSpecifiers"] = "(w:FormatSpecifiers/ObjectArrayTransform,xam:FormatSpecifiers/ObjectArrayTransform,wf:FormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["FormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["FormatOverrideRef"] = "(w:FormatOverride,p:FormatOverride)DataRef";
			metadata["ShowTodayButton"] = "Boolean";
			metadata["EditorType"] = "ExportedType:string:EditorType";
			metadata["EditorType@names"] = "Default;Text;Numeric;Date;Combo";
			// EditorDataSourceRef, DataSource and GenericDataSource share one identical
			// parenthesized prefix list and differ only in the type string after it.
			metadata["EditorDataSourceRef"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)DataRef::object";
			metadata["DataSource"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)ExportedType:BaseDataSource:BaseDataSource";
			metadata["GenericDataSource"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)ExportedType:BaseGenericDataSource:BaseGenericDataSource";
			metadata["EditorTextField"] = "String";
			metadata["EditorValueField"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			DataGridColumnDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor( "DateTimeColumn", () => new DateTimeColumnDescription() );
			context.Register("DateTimeColumn", _metadata);
		}
	}
}
