/*
 * Describes a grid row directive for the description system. The metadata class builds one static
 * dictionary, on first use, that maps setting names and the five row property names to type tags.
 * Register adds that dictionary and a factory for the description to a TypeDescriptionContext.
 * Each property setter on the description stores its value and then calls MarkDirty with the
 * property's name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	public class WebRowDirectiveDescriptionMetadata
	{
		/// <summary>
		/// Static, so one dictionary is shared by every context and is filled only once.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// If the context already reports this dictionary, the method returns without calling
			// MarkSeen again.
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

		}

		/// <summary>
		/// Keys with a double underscore are settings; the other keys name properties of
		/// WebRowDirectiveDescription and must match them exactly, for example "Index" with the tag
		/// "Number:double".
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:RowDirective";
			metadata["__tagNameWC"] = "String:igc-row-directive";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
			metadata["__manageCollectionInMarkup"] = "Boolean";
			metadata["Data"] = "Unknown";
			metadata["Index"] = "Number:double";
			metadata["Disabled"] = "Boolean";
			metadata["Pinned"] = "Boolean";
			metadata["Expanded"] = "Boolean";

		}

		public static void Register(TypeDescriptionContext context)
		{
			// This must run first, so that _metadata is not null when it is passed to
			// context.Register below.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRowDirective", () => { return new Synetors.Controls.Description.WebRowDirectiveDescription(); });
			context.Register("WebRowDirective", _metadata);
		}
	}

	/// <summary>
	/// Directive for managing the row's appearance and behavior.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class WebRowDirectiveDescription : Synetors.Controls.Description.Description
		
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
				// MarkDirty takes the C# property name "Data", not the client name "data".
				this.MarkDirty("Data");
			}
		}
		private object _data;

		[ClientName("index")]
		public double Index
		{
			get
			{
				return this._index;
			}

			set
			{
				this._index = value;
				this.MarkDirty("Index");
			}
		}
		private double _index;

		[ClientName("disabled")]
		public bool Disabled
		{
			get
			{
				return this._disabled;
			}

			set
			{
				this._disabled = value;
				this.MarkDirty("Disabled");
			}
		}
		private bool _disabled;

		[ClientName("pinned")]
		public bool Pinned
		{
			get
			{
				return this._pinned;
			}

			set
			{
				this._pinned = value;
				this.MarkDirty("Pinned");
			}
		}
		private bool _pinned;

		[ClientName("expanded")]
		public bool Expanded
		{
			get
			{
				return this._expanded;
			}

			set
			{
				this._expanded = value;
				this.MarkDirty("Expanded");
			}
		}
		private bool _expanded;
		#endregion

		#region Description from Type
		/// <summary>
		/// Returns the same key that Register uses for the factory and the metadata.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "WebRowDirective";
			}
		}

		#endregion
	}
}
