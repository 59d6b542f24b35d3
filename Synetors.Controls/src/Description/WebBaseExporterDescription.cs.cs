/*
 * Describes the base exporter as an abstract type with three string properties that hold
 * references for its export events. Each property's metadata entry has the form
 * EventRef::name:customEvent, which links it to the exportEnded, rowExporting or columnExporting
 * client event. On the first marking for a context, EnsureMetadata also registers the base event
 * arguments and the row and column exporting event argument types. Register registers no parent
 * type and no constructor, since the class is abstract and derives directly from Description.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public abstract class WebBaseExporterDescription : Description
	{
        /// <summary>
        /// The backing fields are named after the events, while the properties and metadata keys
        /// carry a Ref suffix.
        /// </summary>
        string _exportEnded;
		string _rowExporting;
		string _columnExporting;
        public virtual string Type
		{
			get
			{
				return @"WebBaseExporter";
			}
		}


		public WebBaseExporterDescription()
		{
        }

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("exportEndedRef")]
        public string ExportEndedRef
        {
            get
            {
                return this._exportEnded;
            }
			// Stores the reference text and reports the change under ExportEndedRef, the property
			// name rather than the event name.
			set
            {
                this._exportEnded = value;
                this.MarkDirty("ExportEndedRef");
            }
        }

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("rowExportingRef")]
        public string RowExportingRef
        {
            get
            {
                return this._rowExporting;
            }
			set
            {
                this._rowExporting = value;
                this.MarkDirty("RowExportingRef");
            }
        }

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("columnExportingRef")]
        public string ColumnExportingRef
        {
            get
            {
                return this._columnExporting;
            }
			set
            {
                this._columnExporting = value;
                this.MarkDirty("ColumnExportingRef");
            }
        }

	}

	public class WebBaseExporterDescriptionMetadata
	{
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
			if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
			// These three registrations come after MarkSeen, so they run only the first time this
			// context sees the table. The base event arguments in turn register their detail type.
			WebBaseEventArgsDescriptionMetadata.Register(context);
			WebRowExportingEventArgsDescriptionMetadata.Register(context);
			WebColumnExportingEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:BaseExporter";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
			metadata["ExportEndedRef"] = "EventRef::exportEnded:customEvent";
			metadata["RowExportingRef"] = "EventRef::rowExporting:customEvent";
			metadata["ColumnExportingRef"] = "EventRef::columnExporting:customEvent";
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
            context.Register("WebBaseExporter", _metadata);
        }
	}

}
