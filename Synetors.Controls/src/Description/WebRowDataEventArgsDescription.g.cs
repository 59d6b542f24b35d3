using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	public class WebRowDataEventArgsDescriptionMetadata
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
			Synetors.Controls.Description.WebRowDataEventArgsDetailDescriptionMetadata.Register(context);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:RowDataEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebRowDataEventArgsDetail";

		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowDataEventArgs", () => { return new Synetors.Controls.Description.WebRowDataEventArgsDescription(); });
			context.Register("WebRowDataEventArgs", _metadata);
		}
	}

	/// <summary>
	/// Detail of WebRowDataEventArgs description.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebRowDataEventArgsDetailDescription : Synetors.Controls.Description.WebBaseEventArgsDetailDescription
		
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

		[ClientName("data")]
		public object Data
		{
			get
			{
				return this._data;
			}

			set
			{
				this._data = value;
				this.MarkDirty("Data");
			}
		}
		private object _data;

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

		[ClientName("primaryKey")]
		public object PrimaryKey
		{
			get
			{
				return this._primaryKey;
			}

			set
			{
				this._primaryKey = value;
				this.MarkDirty("PrimaryKey");
			}
		}
		private object _primaryKey;

		[ClientName("rowKey")]
		public object RowKey
		{
			get
			{
				return this._rowKey;
			}

			set
			{
				this._rowKey = value;
				this.MarkDirty("RowKey");
			}
		}
		private object _rowKey;
		#endregion

		#region Description from Type
		public override string Type
		{
			get
			{
				return "WebRowDataEventArgsDetail";
			}
		}

		#endregion

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RowDataEventArgsDetail";
	}

	public class WebRowDataEventArgsDetailDescriptionMetadata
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
			metadata["__qualifiedNameTS"] = "String:RowDataEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Data"] = "Unknown";
			metadata["RowData"] = "Unknown";
			metadata["PrimaryKey"] = "Unknown";
			metadata["RowKey"] = "Unknown";

		}

		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowDataEventArgsDetail", () => { return new Synetors.Controls.Description.WebRowDataEventArgsDetailDescription(); });
			context.Register("WebRowDataEventArgsDetail", _metadata);
		}
	}
}
