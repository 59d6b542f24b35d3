/*
 * Describes GridConditionalStyleProperty to a TypeDescriptionContext. The first call fills a
 * static dictionary with one type descriptor per property, plus "@names" entries for the three
 * enum-like strings and an "@args" entry for the event, and later calls reuse it. EnsureMetadata
 * marks the dictionary on the context and registers the expression, font info and event args types
 * that the properties refer to. Register then adds the constructor and dictionary under
 * "GridConditionalStyleProperty".
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;

#pragma warning disable 0169
#pragma warning disable 0649
namespace Synetors.Controls.Description
{
	public class GridConditionalStylePropertyDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			// Marking happens before the three nested Register calls, so if HasMetadata checks
			// these marks, a nested path that leads back here finds this dictionary already
			// marked.
			context.MarkSeen(_metadata);

			// These three calls cover the ExportedType:IFilterExpression,
			// ExportedType:GridConditionalStyleFontInfo and @args entries below;
			// GridConditionalStyleDescriptionMetadata can also reach the filter expression
			// registration for the same context.
			Synetors.Controls.Description.FilterExpressionDescriptionMetadata.Register(context);
			Synetors.Controls.Description.GridConditionalStyleFontInfoDescriptionMetadata.Register(context);
			Synetors.Controls.Description.GridConditionFilterStringErrorsParsingEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["StylingType"] = "ExportedType:string:GridConditionalStylePropertyStylingType";
			// Semicolon-separated: four names for StylingType, while MinimumType and MaximumType
			// below each list two.
			metadata["StylingType@names"] = "DirectSet;ScaledValue;ValueColorGradient;ValueSelector";
			metadata["MinimumType"] = "ExportedType:string:GridConditionalStyleBoundType";
			metadata["MinimumType@names"] = "Value;Percent";
			metadata["MaximumType"] = "ExportedType:string:GridConditionalStyleBoundType";
			metadata["MaximumType@names"] = "Value;Percent";
			metadata["PropertyName"] = "String";
			metadata["InputValueExpression"] = "ExportedType:IFilterExpression";
			metadata["InputValueExpressionString"] = "String";
			metadata["ActualInputValueExpression"] = "ExportedType:IFilterExpression";
			metadata["MinimumInputValueExpression"] = "ExportedType:IFilterExpression";
			metadata["MinimumInputValueExpressionString"] = "String";
			metadata["ActualMinimumInputValueExpression"] = "ExportedType:IFilterExpression";
			metadata["MaximumInputValueExpression"] = "ExportedType:IFilterExpression";
			metadata["MaximumInputValueExpressionString"] = "String";
			metadata["ActualMaximumInputValueExpression"] = "ExportedType:IFilterExpression";
			metadata["SumInputValueExpression"] = "ExportedType:IFilterExpression";
			metadata["SumInputValueExpressionString"] = "String";
			metadata["ActualSumInputValueExpression"] = "ExportedType:IFilterExpression";
			metadata["DoubleValue"] = "Number:double";
			metadata["IntValue"] = "Number:int";
			metadata["BoolValue"] = "Boolean";
			metadata["DateValue"] = "Date";
			metadata["FontValue"] = "ExportedType:GridConditionalStyleFontInfo";
			metadata["ObjectValue"] = "Unknown";
			metadata["StringValue"] = "String";
			metadata["BrushValue"] = "Brush";
			metadata["ShouldSetValue"] = "Boolean";
			metadata["MinimumColor"] = "Brush";
			metadata["MaximumColor"] = "Brush";
			// Data reference entries are a parenthesized prefix:target list followed by DataRef;
			// ValueCollectionRef adds an :object suffix.
			metadata["MinimumInputValueRef"] = "(w:MinimumInputValue,p:MinimumInputValue)DataRef";
			metadata["MaximumInputValueRef"] = "(w:MaximumInputValue,p:MaximumInputValue)DataRef";
			metadata["SumInputValueRef"] = "(w:SumInputValue,p:SumInputValue)DataRef";
			metadata["ColorCollection"] = "BrushCollection:string";
			metadata["ValueCollectionRef"] = "(w:ValueCollection,p:ValueCollection)DataRef:object";
			metadata["FilterStringErrorsParsingRef"] = "EventRef:GridConditionFilterStringErrorsParsingEventHandler:filterStringErrorsParsing";
			metadata["FilterStringErrorsParsingRef@args"] = "GridConditionFilterStringErrorsParsingEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Runs even when EnsureMetadata returned early, so every Register call registers the
			// constructor and dictionary with the context again.
			context.RegisterDescriptionConstructor("GridConditionalStyleProperty", () => { return new Synetors.Controls.Description.GridConditionalStylePropertyDescription(); });
			context.Register("GridConditionalStyleProperty", _metadata);
		}
	}
}


namespace Synetors.Controls.Description {
	using System;
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjCAttribute()]
	[DontObfuscateAttribute()]
	public class GridConditionalStylePropertyDescriptionModule {
	    public static void Register(TypeDescriptionContext context) {
			GridConditionalStylePropertyDescriptionMetadata.Register(context);
		}
	}
}
