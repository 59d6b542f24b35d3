using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	public class WebRowDragStartEventArgsDescriptionMetadata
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
			Synetors.Controls.Description.WebRowDragStartEventArgsDetailDescriptionMetadata.Register(context);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:RowDragStartEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebRowDragStartEventArgsDetail";

		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowDragStartEventArgs", () => { return new Synetors.Controls.Description.WebRowDragStartEventArgsDescription(); });
			context.Register("WebRowDragStartEventArgs", _metadata);
		}
	}


	[DontHide]
	[DontObfuscate]
	public class WebRowDragStartEventArgsDescription : Synetors.Controls.Description.Description
		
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
		public Synetors.Controls.Description.WebRowDragStartEventArgsDetailDescription Detail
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
		private Synetors.Controls.Description.WebRowDragStartEventArgsDetailDescription _detail;
		#endregion

		#region Description from Type
		public virtual string Type
		{
			get
			{
				return "WebRowDragStartEventArgs";
			}
		}

		#endregion

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RowDragStartEventArgs";
	}

	public class WebRowDragStartEventArgsDetailDescriptionMetadata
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
			Synetors.Controls.Description.WebRowTypeDescriptionMetadata.Register(context);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:RowDragStartEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["DragDirective"] = "Unknown";
			metadata["DragData"] = "ExportedType:WebRowType";
			metadata["Cancel"] = "Boolean";
			metadata["Owner"] = "Unknown";

		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowDragStartEventArgsDetail", () => { return new Synetors.Controls.Description.WebRowDragStartEventArgsDetailDescription(); });
			context.Register("WebRowDragStartEventArgsDetail", _metadata);
		}
	}

	/// <summary>
	/// Detail of WebRowDragStartEventArgs description.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebRowDragStartEventArgsDetailDescription : Synetors.Controls.Description.Description
		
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

		[ClientName("dragDirective")]
		public object DragDirective
		{
			get
			{
				return this._dragDirective;
			}

			set
			{
				this._dragDirective = value;
				this.MarkDirty("DragDirective");
			}
		}
		private object _dragDirective;

		[ClientName("dragData")]
		public Synetors.Controls.Description.WebRowTypeDescription DragData
		{
			get
			{
				return this._dragData;
			}

			set
			{
				this._dragData = value;
				this.MarkDirty("DragData");
			}
		}
		private Synetors.Controls.Description.WebRowTypeDescription _dragData;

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

		[ClientName("owner")]
		public object Owner
		{
			get
			{
				return this._owner;
			}

			set
			{
				this._owner = value;
				this.MarkDirty("Owner");
			}
		}
		private object _owner;
		#endregion

		#region Description from Type
		public virtual string Type
		{
			get
			{
				return "WebRowDragStartEventArgsDetail";
			}
		}

		#endregion

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RowDragStartEventArgsDetail";
	}
}
