using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	public class WebRowExportingEventArgsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
			Synetors.Controls.Description.WebRowExportingEventArgsDetailDescriptionMetadata.Register(context);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:RowExportingEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebRowExportingEventArgsDetail";

		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowExportingEventArgs", () => { return new Synetors.Controls.Description.WebRowExportingEventArgsDescription(); });
			context.Register("WebRowExportingEventArgs", _metadata);
		}
	}


	[DontHide]
	[DontObfuscate]
	public class WebRowExportingEventArgsDescription : Synetors.Controls.Description.Description
		
	{
		#region Description from Namespace

		#region Inherited Properties
		#endregion

		#region Skipped Properties
		#endregion

		#region .NET-only Properties
		#endregion

		#region Custom Properties
		#endregion

		#region Base-class Properties
		#endregion

		#region Skipped Base-class Properties
		#endregion

		#region Inherited Events
		#endregion

		#region Skipped Events
		#endregion

		#region Skipped Base-class Events
		#endregion
		#endregion

		#region Local Properties

		[ClientName("detail")]
		public Synetors.Controls.Description.WebRowExportingEventArgsDetailDescription Detail
		{
			get
			{
				return this._detail;
			}

			set
			{
				this._detail = value;
				this.MarkDirty("Detail");
			}
		}
		private Synetors.Controls.Description.WebRowExportingEventArgsDetailDescription _detail;
		#endregion

		#region Description from Type
		public virtual string Type
		{
			get
			{
				return "WebRowExportingEventArgs";
			}
		}

		#endregion

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RowExportingEventArgs";
	}

	public class WebRowExportingEventArgsDetailDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:RowExportingEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["RowData"] = "Unknown";
			metadata["RowIndex"] = "Number:double";
			metadata["Cancel"] = "Boolean";

		}

		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowExportingEventArgsDetail", () => { return new Synetors.Controls.Description.WebRowExportingEventArgsDetailDescription(); });
			context.Register("WebRowExportingEventArgsDetail", _metadata);
		}
	}

	/// <summary>
	/// Detail of WebRowExportingEventArgs description.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebRowExportingEventArgsDetailDescription : Synetors.Controls.Description.WebBaseEventArgsDetailDescription
		
	{
		#region Description from Namespace

		#region Inherited Properties
		#endregion

		#region Skipped Properties
		#endregion

		#region .NET-only Properties
		#endregion

		#region Custom Properties
		#endregion

		#region Base-class Properties
		#endregion

		#region Skipped Base-class Properties
		#endregion

		#region Inherited Events
		#endregion

		#region Skipped Events
		#endregion

		#region Skipped Base-class Events
		#endregion
		#endregion

		#region Local Properties

		[ClientName("rowData")]
		public object RowData
		{
			get
			{
				return this._rowData;
			}

			set
			{
				this._rowData = value;
				this.MarkDirty("RowData");
			}
		}
		private object _rowData;

		[ClientName("rowIndex")]
		public double RowIndex
		{
			get
			{
				return this._rowIndex;
			}

			set
			{
				this._rowIndex = value;
				this.MarkDirty("RowIndex");
			}
		}
		private double _rowIndex;

		[ClientName("cancel")]
		public bool Cancel
		{
			get
			{
				return this._cancel;
			}

			set
			{
				this._cancel = value;
				this.MarkDirty("Cancel");
			}
		}
		private bool _cancel;
		#endregion

		#region Description from Type
		public override string Type
		{
			get
			{
				return "WebRowExportingEventArgsDetail";
			}
		}

		#endregion

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RowExportingEventArgsDetail";
	}
}
