/*
 * Registers WebCellType, the largest description here, with a type description context.
 * FillMetadata lists type-level flags and sixteen properties. These are booleans such as Selected,
 * Active and EditMode; Unknown for Value, EditValue, CellID and Title; a string Width; a double
 * VisibleColumnIndex; and five ExportedType links. After marking this map seen, EnsureMetadata
 * calls Register for each of those five linked types.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebCellType.
	/// </summary>
	public class WebCellTypeDescriptionMetadata
	{
		#region Members

		private static Dictionary<string, string> _metadata;

		#endregion

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			// The early return comes before MarkSeen and the five dependent Register calls. When
			// the context reports this map as seen, none of the dependents is registered again
			// from this call, even though WebCellTemplateContext and other types lead back here.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
			// These calls follow the order of the ExportedType entries in FillMetadata: Column,
			// Row, Grid, Id, Validation.
			WebColumnDescriptionMetadata.Register(context);
			WebRowTypeDescriptionMetadata.Register(context);
			WebGridBaseDirectiveDescriptionMetadata.Register(context);
			WebGridCellIdentifierDescriptionMetadata.Register(context);
			WebGridValidationStateDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CellType";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["__manageCollectionInMarkup"] = "Boolean";
			metadata["Value"] = "Unknown";
			metadata["EditValue"] = "Unknown";
			metadata["Selected"] = "Boolean";
			metadata["Active"] = "Boolean";
			metadata["Editable"] = "Boolean";
			metadata["EditMode"] = "Boolean";
			metadata["Column"] = "ExportedType:WebColumn";
			metadata["Row"] = "ExportedType:WebRowType";
			metadata["Grid"] = "ExportedType:WebGridBaseDirective";
			metadata["Id"] = "ExportedType:WebGridCellIdentifier";
			metadata["CellID"] = "Unknown";
			metadata["Validation"] = "ExportedType:WebGridValidationState";
			metadata["Readonly"] = "Boolean";
			metadata["Title"] = "Unknown";
			metadata["Width"] = "String";
			metadata["VisibleColumnIndex"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebCellType",()=> new WebCellTypeDescription() );
			context.Register("WebCellType", _metadata);
		}
	}
}
