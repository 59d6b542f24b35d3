using System.Collections.Generic;
using GetDescription = System.Func<object>;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Represents WebQueryBuilderDescriptionMetadata.
	/// </summary>
	public class WebQueryBuilderDescriptionMetadata
	{
		#region Type Identifiers

		#endregion Type Identifiers

		#region Static Vars

		// For performance - share Metadata amongst runs of this processor.
		private static Dictionary<string, string> _metadata;

		#endregion Static Vars

		#region Description State Metadata

		#endregion Description State Metadata

		#region Methods
        /// <summary>
        /// Adds no keys at present. FillMetadata calls it last, so an entry written here overwrites
        /// a generated one with the same key.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            
        }

        /// <summary>
        /// Called only the first time a context sees this metadata, before the nested property
        /// types.
        /// </summary>
        private static void RegisterOtherTypes(TypeDescriptionContext context)
        {
            // WebFilteringExpression backs no property of the query builder; it is registered here
            // so the context holds it alongside the query builder.
            WebFilteringExpressionDescriptionMetadata.Register(context);
        }

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			// Marking first lets the nested types below reach this type again without recursing.
			context.MarkSeen(_metadata);

            // Other Types to Register
            RegisterOtherTypes(context);

            // Nested Entities
            WebEntityTypeDescriptionMetadata.Register(context);

            // Nested ExpressionTree
            WebExpressionTreeDescriptionMetadata.Register(context);

            // Nested ExpressionTreeChange
            WebExpressionTreeEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Description for the this object
			metadata["__qualifiedNameTS"] = "String:QueryBuilder";
			// Unlike the position and search value context types, this one has a web-component
			// tag.
			metadata["__tagNameWC"] = "String:igc-query-builder";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";

			// Description of the item types.
			// The client name for this value is showEntityChangeDialog
			metadata["ShowEntityChangeDialog"] = "Boolean";
			// The client name for this value is entities
			metadata["Entities"] = "Array:WebEntityTypeDescription:EntityType";
			// The client name for this value is expressionTree
			metadata["ExpressionTree"] = "ExportedType:WebExpressionTree";
			// The client name for this value is locale
			metadata["Locale"] = "String";
			// The client name for this value is disableEntityChange
			metadata["DisableEntityChange"] = "Boolean";
			// The client name for this value is searchValueTemplateRef
			metadata["SearchValueTemplateRef"] = "(w:SearchValueTemplate,p:SearchValueTemplate)TemplateRef::object";
			// The client name for this value is disableReturnFieldsChange
			metadata["DisableReturnFieldsChange"] = "Boolean";
			// The client name for this value is queryBuilderHeaderCollection
			metadata["QueryBuilderHeaderCollection"] = "Collection:WebQueryBuilderHeader:QueryBuilderHeaderCollection:WebQueryBuilderHeader";
			// The client name for this value is queryBuilderHeaderCollection
			metadata["QueryBuilderHeaderCollection@ngQueryList"] = "queryBuilderHeaderCollection";
			// The client name for this value is expressionTreeChangeRef
			metadata["ExpressionTreeChangeRef"] = "EventRef::expressionTreeChange:customEvent";

            // Must stay last so entries from RegisterOtherMetadata take precedence.
            RegisterOtherMetadata(metadata);
		}

		/// <summary>
		/// Registers the TypeScript and WebComponents Descriptions for the WebQueryBuilder type.
		/// </summary>
		/// <param name="context">The context used to register the type.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebQueryBuilder", ((GetDescription)(() =>
			{
				return new WebQueryBuilderDescription();
			})));
			// Registered on every call, even for a context that had already seen the metadata.
			context.Register("WebQueryBuilder", _metadata);
		}
		#endregion Methods
	}
}
