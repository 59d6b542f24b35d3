using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	public class WebRowDragEndEventArgsDescriptionMetadata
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
			Synetors.Controls.Description.WebRowDragEndEventArgsDetailDescriptionMetadata.Register(context);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:RowDragEndEventArgs";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebRowDragEndEventArgsDetail";

		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowDragEndEventArgs", () => { return new Synetors.Controls.Description.WebRowDragEndEventArgsDescription(); });
			context.Register("WebRowDragEndEventArgs", _metadata);
		}
	}


	[DontHide]
	[DontObfuscate]
	public class WebRowDragEndEventArgsDescription : Synetors.Controls.Description.Description
		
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
		public Synetors.Controls.Description.WebRowDragEndEventArgsDetailDescription Detail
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
		private Synetors.Controls.Description.WebRowDragEndEventArgsDetailDescription _detail;
		#endregion

		#region Description from Type
		public virtual string Type
		{
			get
			{
				return "WebRowDragEndEventArgs";
			}
		}

		#endregion

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RowDragEndEventArgs";
	}

	public class WebRowDragEndEventArgsDetailDescriptionMetadata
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
			Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:RowDragEndEventArgsDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["DragDirective"] = "Unknown";
			metadata["DragData"] = "ExportedType:WebRowType";
			metadata["Animation"] = "Boolean";

		}

		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowDragEndEventArgsDetail", () => { return new Synetors.Controls.Description.WebRowDragEndEventArgsDetailDescription(); });
			context.Register("WebRowDragEndEventArgsDetail", _metadata);
		}
	}

	/// <summary>
	/// Detail of WebRowDragEndEventArgs description.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebRowDragEndEventArgsDetailDescription : Synetors.Controls.Description.WebBaseEventArgsDetailDescription
		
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

		[ClientName("animation")]
		public bool Animation
		{
			get
			{
				return this._animation;
			}

			set
			{
				this._animation = value;
				this.MarkDirty("Animation");
			}
		}
		private bool _animation;
		#endregion

		#region Description from Type
		public override string Type
		{
			get
			{
				return "WebRowDragEndEventArgsDetail";
			}
		}

		#endregion

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "RowDragEndEventArgsDetail";
	}
}
