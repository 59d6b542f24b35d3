/*
 * Two metadata classes for the "WebMRLColumnSizeInfo" and "WebMRLResizeColumnInfo" description
 * types, identical except for their names. Each keeps one static dictionary that is filled on
 * first use and holds only keys prefixed with two underscores. Its Register first makes sure that
 * dictionary exists, then binds the type name both to a factory that creates the matching
 * description and to the dictionary. Neither class registers any other type.
 */
using System.Collections.Generic;
using Synetors.Controls.Description;
using System;

namespace Synetors.Controls.Description
{
	
	public class WebMRLColumnSizeInfoDescriptionMetadata
	{
		
		static WebMRLColumnSizeInfoDescriptionMetadata()
		{
		}
		static Dictionary<string, string> _metadata;

		/// <summary>
		/// The shared dictionary is filled only on the first call across all contexts, and later
		/// calls reuse it. If the context already reports the dictionary, the method returns early;
		/// otherwise it is marked as seen, and no dependent types follow.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if ( context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string,string> metadata)
		{
			
			metadata["__qualifiedNameTS"] = "String:MRLColumnSizeInfo";
			metadata["__packageNameWC"] = "String:grids";
			
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
		}
		/// <summary>
		/// EnsureMetadata must run first, because on the very first call _metadata is still null
		/// before it.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebMRLColumnSizeInfo", delegate { return new WebMRLColumnSizeInfoDescription(); });
			context.Register("WebMRLColumnSizeInfo", _metadata);
		}
	}
	
	
	public class WebMRLResizeColumnInfoDescriptionMetadata
	{
		
		static WebMRLResizeColumnInfoDescriptionMetadata()
		{
		}
		static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if ( context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string,string> metadata)
		{
			
			metadata["__qualifiedNameTS"] = "String:MRLResizeColumnInfo";
			metadata["__packageNameWC"] = "String:grids";
			
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
		}
		/// <summary>
		/// Same order as the column size class: the dictionary is built before the type name is
		/// registered.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebMRLResizeColumnInfo", delegate { return new WebMRLResizeColumnInfoDescription(); });
			context.Register("WebMRLResizeColumnInfo", _metadata);
		}
	}
}
