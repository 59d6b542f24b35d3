/*
 * Describes the options shared by grid exporters: nine flags that say what an export ignores or
 * includes, plus a file name. The class is abstract, so only derived description types are
 * instantiated; each setter stores its value and passes its C# property name to MarkDirty. The
 * Metadata class fills a static dictionary with one type entry per property plus package and
 * import markers. Its Register gives the context only that dictionary, with no constructor
 * factory.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public abstract class WebExporterOptionsBaseDescription : Description
	{

		/// <summary>
		/// All nine bool fields are false and the file name is null until a setter runs.
		/// </summary>
		private bool _ignoreColumnsVisibility;
		private bool _ignoreFiltering;
		private bool _ignoreColumnsOrder;
		private bool _ignoreSorting;
		private bool _ignoreGrouping;
		private bool _ignoreMultiColumnHeaders;
		private bool _exportSummaries;
		private bool _freezeHeaders;
		private bool _alwaysExportHeaders;
		private string _fileName;

		/// <summary>
		/// Derived descriptions can override this virtual Type; this one returns the name the
		/// metadata is registered under.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "WebExporterOptionsBase";
			}
		}

		public WebExporterOptionsBaseDescription() : base() { }

		[ClientName("ignoreColumnsVisibility")]
		public bool IgnoreColumnsVisibility
		{
			get
			{
				return this._ignoreColumnsVisibility;
			}
			set
			{
				this._ignoreColumnsVisibility = value;
				// A setter marks its property dirty even when the new value equals the old one,
				// since no comparison is made.
				MarkDirty("IgnoreColumnsVisibility");
			}
		}

		[ClientName("ignoreFiltering")]
		public bool IgnoreFiltering
		{
			get
			{
				return this._ignoreFiltering;
			}
			set
			{
				this._ignoreFiltering = value;
				MarkDirty("IgnoreFiltering");
			}
		}

		[ClientName("ignoreColumnsOrder")]
		public bool IgnoreColumnsOrder
		{
			get
			{
				return this._ignoreColumnsOrder;
			}
			set
			{
				this._ignoreColumnsOrder = value;
				MarkDirty("IgnoreColumnsOrder");
			}
		}

		[ClientName("ignoreSorting")]
		public bool IgnoreSorting
		{
			get
			{
				return this._ignoreSorting;
			}
			set
			{
				this._ignoreSorting = value;
				MarkDirty("IgnoreSorting");
			}
		}

		[ClientName("ignoreGrouping")]
		public bool IgnoreGrouping
		{
			get
			{
				return this._ignoreGrouping;
			}
			set
			{
				this._ignoreGrouping = value;
				MarkDirty("IgnoreGrouping");
			}
		}

		[ClientName("ignoreMultiColumnHeaders")]
		public bool IgnoreMultiColumnHeaders
		{
			get
			{
				return this._ignoreMultiColumnHeaders;
			}
			set
			{
				this._ignoreMultiColumnHeaders = value;
				MarkDirty("IgnoreMultiColumnHeaders");
			}
		}

		[ClientName("exportSummaries")]
		public bool ExportSummaries
		{
			get
			{
				return this._exportSummaries;
			}
			set
			{
				this._exportSummaries = value;
				MarkDirty("ExportSummaries");
			}
		}

		[ClientName("freezeHeaders")]
		public bool FreezeHeaders
		{
			get
			{
				return this._freezeHeaders;
			}
			set
			{
				this._freezeHeaders = value;
				MarkDirty("FreezeHeaders");
			}
		}

		[ClientName("alwaysExportHeaders")]
		public bool AlwaysExportHeaders
		{
			get
			{
				return this._alwaysExportHeaders;
			}
			set
			{
				this._alwaysExportHeaders = value;
				MarkDirty("AlwaysExportHeaders");
			}
		}

		[ClientName("fileName")]
		public string FileName
		{
			get
			{
				return this._fileName;
			}
			set
			{
				// The file name is not validated: null or empty is stored as given, and the
				// metadata types it as String.
				this._fileName = value;
				MarkDirty("FileName");
			}
		}

	}
	public class WebExporterOptionsBaseDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			// No dependent types are registered here, because every property is a Boolean or a
			// String.
			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ExporterOptionsBase";
			// __packageNameWC and the import keys place this type in the grids package, like the
			// other exporter types.
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__skipSuffix"] = "Boolean";
			metadata["IgnoreColumnsVisibility"] = "Boolean";
			metadata["IgnoreFiltering"] = "Boolean";
			metadata["IgnoreColumnsOrder"] = "Boolean";
			metadata["IgnoreSorting"] = "Boolean";
			metadata["IgnoreGrouping"] = "Boolean";
			metadata["IgnoreMultiColumnHeaders"] = "Boolean";
			metadata["ExportSummaries"] = "Boolean";
			metadata["FreezeHeaders"] = "Boolean";
			metadata["AlwaysExportHeaders"] = "Boolean";
			metadata["FileName"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// No constructor is registered, so the context gets no factory for this name, though
			// the detail metadata still refers to WebExporterOptionsBase.
			context.Register("WebExporterOptionsBase", _metadata);
		}
	}
}
