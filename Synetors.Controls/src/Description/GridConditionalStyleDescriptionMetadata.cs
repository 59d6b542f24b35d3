/*
 * Describes GridConditionalStyle to a TypeDescriptionContext. It builds one static dictionary
 * once, mapping each property name to a type descriptor string, marks that dictionary on the
 * context and pulls in the four types the properties refer to. It then registers a constructor and
 * the dictionary under "GridConditionalStyle". GridConditionalStyleDescriptionModule exposes the
 * same Register as a separate entry point.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;

#pragma warning disable 0169
#pragma warning disable 0649
namespace Synetors.Controls.Description
{
	public class GridConditionalStyleDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// When the context already has this dictionary, the early return skips MarkSeen and
			// the nested registrations, but Register below still registers the constructor and
			// dictionary again.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

			// Registers the types that Properties, Condition, PropertyUpdatedRef and
			// FilterStringErrorsParsingRef refer to, so a context knows them before this type is
			// used.
			Synetors.Controls.Description.GridConditionalStylePropertyDescriptionMetadata.Register(context);
			Synetors.Controls.Description.FilterExpressionDescriptionMetadata.Register(context);
			Synetors.Controls.Description.PropertyUpdatedEventArgsDescriptionMetadata.Register(context);
			Synetors.Controls.Description.GridConditionFilterStringErrorsParsingEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["StyleKey"] = "String";
			metadata["IsTransitionInEnabled"] = "Boolean";
			// This descriptor names GridConditionalStyleProperty and
			// GridConditionalStylePropertyCollection, while the description holds the value as a
			// GridConditionalStylePropertyDescription array.
			metadata["Properties"] = "Collection:GridConditionalStyleProperty:GridConditionalStylePropertyCollection:GridConditionalStyleProperty";
			metadata["ConditionString"] = "String";
			metadata["Condition"] = "ExportedType:IFilterExpression";
			metadata["IsFieldMinimumNeeded"] = "Boolean";
			metadata["IsFieldMaximumNeeded"] = "Boolean";
			metadata["IsFieldSumNeeded"] = "Boolean";
			metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated";
			// Keys ending in "@args" add a companion entry beside the EventRef entry above, naming
			// the event args type.
			metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";
			metadata["FilterStringErrorsParsingRef"] = "EventRef:GridConditionFilterStringErrorsParsingEventHandler:filterStringErrorsParsing";
			metadata["FilterStringErrorsParsingRef@args"] = "GridConditionFilterStringErrorsParsingEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("GridConditionalStyle", () => { return new Synetors.Controls.Description.GridConditionalStyleDescription(); });
			context.Register("GridConditionalStyle", _metadata);
		}
	}
}


namespace Synetors.Controls.Description {
	using System;
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjCAttribute()]
	[DontObfuscateAttribute()]
	public class GridConditionalStyleDescriptionModule {
	    /// <summary>
	    /// Only forwards to GridConditionalStyleDescriptionMetadata.Register.
	    /// </summary>
	    public static void Register(TypeDescriptionContext context) {
			GridConditionalStyleDescriptionMetadata.Register(context);
		}
	}
}
