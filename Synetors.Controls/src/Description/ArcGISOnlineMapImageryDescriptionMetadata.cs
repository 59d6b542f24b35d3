/*
 * Builds and registers the property map for the ArcGISOnlineMapImagery description. FillMetadata
 * lets the GeographicMapImagery metadata fill the dictionary first, then adds eight
 * property-to-type-string entries, so any key the base also sets ends up with the value given
 * here. Register likewise registers the GeographicMapImagery base before ensuring this map, adding
 * the factory and filing the map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace Synetors.Controls.Description
{
/// <exclude />
public class ArcGISOnlineMapImageryDescriptionMetadata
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
		{
			return;
		}
		context.MarkSeen(_metadata);
	}
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
		GeographicMapImageryDescriptionMetadata.FillMetadata(metadata);
		metadata["MapServerUri"] = "String";
		metadata["UserName"] = "String";
		metadata["Password"] = "String";
		metadata["UserToken"] = "String";
		metadata["IsMapPublic"] = "Boolean";
		metadata["DefaultTokenTimeout"] = "Number:int";
		metadata["TokenGenerationEndPoint"] = "String";
		metadata["RefererUri"] = "String";
	}
	/// <exclude />
	public static void Register(TypeDescriptionContext context)
	{
		GeographicMapImageryDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("ArcGISOnlineMapImagery",
			() => 
				{
					return new ArcGISOnlineMapImageryDescription();
				});
		context.Register("ArcGISOnlineMapImagery", _metadata);
	}
}
}
