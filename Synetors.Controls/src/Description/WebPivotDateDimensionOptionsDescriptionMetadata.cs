using System;
using System.ComponentModel;
using System.Collections.Generic;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description
{
	/// <exclude/>
	public class WebPivotDateDimensionOptionsDescriptionMetadata
	{
		#if EXCLUDE_FROM_IG_TEST_COVERAGE
		[ExcludeFromCodeCoverage]
		#endif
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
			metadata["__qualifiedNameTS"] = "String:PivotDateDimensionOptions";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Total"] = "Boolean";
			metadata["Years"] = "Boolean";
			metadata["Quarters"] = "Boolean";
			metadata["Months"] = "Boolean";
			metadata["FullDate"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebPivotDateDimensionOptions", delegate { return new WebPivotDateDimensionOptionsDescription(); } );
			context.Register("WebPivotDateDimensionOptions", _metadata);
		}
	}
}
