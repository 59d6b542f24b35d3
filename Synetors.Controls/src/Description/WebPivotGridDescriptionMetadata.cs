using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description
{
	/// <exclude/>
	public class WebPivotGridDescriptionMetadata
	{
		#if EXCLUDE_FROM_IG_TEST_COVERAGE
		[ExcludeFromCodeCoverage]
		#endif
		private static Dictionary<string, string> _metadata;
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			metadata["__deferAttachWC"] = "Boolean";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
		}

		private static void RegisterOtherTypes(TypeDescriptionContext context)
		{
			WebGridToolbarDescriptionMetadata.Register(context);

			WebGridToolbarActionsDescriptionMetadata.Register(context);

			WebGridToolbarTitleDescriptionMetadata.Register(context);

			WebGridToolbarExporterDescriptionMetadata.Register(context);

			WebGridToolbarHidingDescriptionMetadata.Register(context);

			WebGridToolbarPinningDescriptionMetadata.Register(context);

			WebGridToolbarAdvancedFilteringDescriptionMetadata.Register(context);

			WebGridToolbarBaseActionDescriptionMetadata.Register(context);

			WebGridToolbarContentDescriptionMetadata.Register(context);

		}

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

			RegisterOtherTypes(context);

			WebPivotConfigurationDescriptionMetadata.Register(context);

			WebPivotUISettingsDescriptionMetadata.Register(context);

			WebDimensionsChangeEventArgsDescriptionMetadata.Register(context);

			WebPivotConfigurationChangedEventArgsDescriptionMetadata.Register(context);

			WebPivotDimensionEventArgsDescriptionMetadata.Register(context);

			WebPivotValueEventArgsDescriptionMetadata.Register(context);

			WebSortingExpressionEventArgsDescriptionMetadata.Register(context);

			WebValuesChangeEventArgsDescriptionMetadata.Register(context);

		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			WebGridBaseDirectiveDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:PivotGrid";
			metadata["__tagNameWC"] = "String:igc-pivot-grid";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			if (metadata.ContainsKey("__skipSuffix")) metadata.Remove("__skipSuffix");
			metadata["ValueChipTemplateRef"] = "(w:ValueChipTemplate,p:ValueChipTemplate)TemplateRef::object";
			metadata["RowDimensionHeaderTemplateRef"] = "(w:RowDimensionHeaderTemplate,p:RowDimensionHeaderTemplate)TemplateRef::object";
			metadata["PivotConfiguration"] = "ExportedType:WebPivotConfiguration";
			metadata["PivotConfiguration@mustSetInCode"] = "WebComponents;Blazor;React";
			metadata["AutoGenerateConfig"] = "Boolean";
			metadata["PivotUI"] = "ExportedType:WebPivotUISettings";
			metadata["SuperCompactMode"] = "Boolean";
			metadata["DefaultExpandState"] = "Boolean";
			metadata["DataRef"] = "(w:Data,p:Data)DataRef::object";
			metadata["EmptyPivotGridTemplateRef"] = "(w:EmptyPivotGridTemplate,p:EmptyPivotGridTemplate)TemplateRef::object";
			metadata["DimensionsChangeRef"] = "EventRef::dimensionsChange:customEvent";
			metadata["PivotConfigurationChangeRef"] = "EventRef::pivotConfigurationChange:customEvent";
			metadata["DimensionInitRef"] = "EventRef::dimensionInit:customEvent";
			metadata["ValueInitRef"] = "EventRef::valueInit:customEvent";
			metadata["DimensionsSortingExpressionsChangeRef"] = "EventRef::dimensionsSortingExpressionsChange:customEvent";
			metadata["ValuesChangeRef"] = "EventRef::valuesChange:customEvent";
			RegisterOtherMetadata(metadata);
		}

		public static void Register(TypeDescriptionContext context)
		{
			WebGridBaseDirectiveDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("WebPivotGrid", delegate { return new WebPivotGridDescription(); } );
			context.Register("WebPivotGrid", _metadata);
		}
	}
}
