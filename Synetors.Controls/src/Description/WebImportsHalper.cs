/*
 * Resolves which package each imported web type comes from. Each type name may carry a ":package"
 * suffix. The name is reduced to its core (without "Component" and the prefix) and looked up in
 * "__importTypes" metadata keyed by platform; a metadata hit wins over the suffix. With neither,
 * the type is imported from a default package built from the platform and package names.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
#endregion // Using Statements


namespace Synetors.Controls.Description 
{
	internal class WebImportsHalper
	{
		internal static void CollectImportsOverride( CodeGeneratingRendererResult result, string platformLower, string packageName, string prefix, TypeDescriptionContext context, List<string> importedTypes, CodeGeneratingImportManager imports  )
		{
			foreach ( string typeName in importedTypes )
			{
				string simpleTypeName = typeName;
				string fullTypeName = typeName;
				string packageOverride = null;

				//`IgcDataChartComponentNotificationsCallback:Web/Charts/` should move to final as `{ Igc..., ...}from "Web/Charts/Type"`
				// extract package override.
				if ( simpleTypeName.Contains( ":" ) )
				{
					// Only the first two colon-separated parts are used. The import itself is
					// always registered under the name without the suffix.
					var grp = simpleTypeName.Split( ':' );
					simpleTypeName = grp[ 0 ];
					packageOverride = grp[ 1 ];
					fullTypeName = simpleTypeName;
				}

				// Suffix is stripped before the prefix. For example, with prefix "Igr",
				// "IgrDataChartComponent" is looked up as "DataChart".
				if ( simpleTypeName.EndsWith( "Component" ) )
					simpleTypeName = simpleTypeName.Substring( 0, simpleTypeName.Length - "Component".Length );

				if ( simpleTypeName.StartsWith( prefix ) )
					simpleTypeName = simpleTypeName.Substring( prefix.Length );

				packageOverride = GetPackageOverride( simpleTypeName, context, result ) ?? packageOverride;

				if (packageOverride != null)
					imports.AddPackageImport( packageOverride, fullTypeName );
				else
					imports.AddPackageImport( "igniteui-" + platformLower + "-" + packageName, fullTypeName );

			}
		}

		/// <summary>
		/// Tries the name as given, then with "Web" prepended, and returns the matching metadata's
		/// SpecificExternalType, or null when neither exists.
		/// </summary>
		internal static string GetPackageOverride( string typeName, TypeDescriptionContext context, CodeGeneratingRendererResult result )
		{
			string poRet = null;
			Object poObj = context.GetMetadata( typeName, "__importTypes" + result.Platform.ToString() );
			if ( poObj != null )
				poRet = context.GetMetadata( typeName, "__importTypes" + result.Platform.ToString() ).SpecificExternalType;
			else
			{
				poObj = context.GetMetadata( "Web" + typeName, "__importTypes" + result.Platform.ToString() );
				if ( poObj != null )
					poRet = context.GetMetadata( "Web" + typeName, "__importTypes"  + result.Platform.ToString()).SpecificExternalType;
			}
			return poRet;
		}

		/// <summary>
		/// Builds the "type:package" form that CollectImportsOverride splits, using the owning
		/// type's override.
		/// </summary>
		internal static string GetNameWithPackageOverride( CodeGenerationItemBuilderPropertyInfo val, CodeGeneratingRendererResult result  )
		{
			var importTypes = GetPackageOverride( val.MetaData.OwningType, val.MetaData.OwningContext, result );
			if (importTypes != null )
				return val.MetaData.SpecificType + ":" + importTypes;
			else
				return val.MetaData.SpecificType;
		}
		/// <summary>
		/// Plain when "__isPlainObject" is present and "__marshalByValue" is absent.
		/// </summary>
		public virtual bool IsPlainType( string originalType, TypeDescriptionContext context )
		{
			bool isPlain = false;
			Object poObj = context.GetMetadata( originalType, "__isPlainObject" );
			if ( poObj != null )
			{
				var obj = context.GetMetadata( originalType, "__marshalByValue" );
				if (obj == null)
					isPlain = true;
			}
			return isPlain;
		}

	}
}
