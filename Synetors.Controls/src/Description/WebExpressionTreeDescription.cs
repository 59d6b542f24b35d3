/*
 * Describes a filtering expression tree: child operands, a logic operator, a field name, an entity
 * and the fields to return. It derives from
 * WebFilteringExpressionsTreeOrFilteringExpressionDescription and overrides its Type. The Metadata
 * class starts its dictionary from the base type's entries and then writes its own. Register
 * registers the base type with the context before this one, so the base is known first.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebExpressionTreeDescription : WebFilteringExpressionsTreeOrFilteringExpressionDescription
	{

		/// <summary>
		/// The array properties store the caller's array reference. Changing an element in place
		/// bypasses the setter, so MarkDirty is not called for that change.
		/// </summary>
		private WebExpressionTreeOrFilteringExpressionDescription[] _filteringOperands;
		/// <summary>
		/// Operator is kept as a string; the metadata types it as the FilteringLogic string export.
		/// </summary>
		private string _operator;
		private string _fieldName;
		private string _entity;
		private string[] _returnFields;

		public override string Type
		{
			get
			{
				return "WebExpressionTree";
			}
		}

		public WebExpressionTreeDescription() : base() { }

		[ClientName("filteringOperands")]
		public WebExpressionTreeOrFilteringExpressionDescription[] FilteringOperands
		{
			get
			{
				return this._filteringOperands;
			}
			set
			{
				this._filteringOperands = value;
				MarkDirty("FilteringOperands");
			}
		}

		[ClientName("operator")]
		public string Operator
		{
			get
			{
				return this._operator;
			}
			set
			{
				this._operator = value;
				MarkDirty("Operator");
			}
		}

		[ClientName("fieldName")]
		public string FieldName
		{
			get
			{
				return this._fieldName;
			}
			set
			{
				this._fieldName = value;
				MarkDirty("FieldName");
			}
		}

		[ClientName("entity")]
		public string Entity
		{
			get
			{
				return this._entity;
			}
			set
			{
				this._entity = value;
				MarkDirty("Entity");
			}
		}

		[ClientName("returnFields")]
		public string[] ReturnFields
		{
			get
			{
				return this._returnFields;
			}
			set
			{
				this._returnFields = value;
				MarkDirty("ReturnFields");
			}
		}

		[DontObfuscate]
		private static bool __marshalByValue = true;

		[DontObfuscate]
		private static string __marshalByValueAlias = "ExpressionTree";

	}
	public class WebExpressionTreeDescriptionMetadata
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

			context.MarkSeen(_metadata);
			// Operand elements are typed as WebExpressionTreeOrFilteringExpressionDescription, so
			// that type is registered as a dependency.
			WebExpressionTreeOrFilteringExpressionDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base entries go in first so that the keys written below, such as
			// __qualifiedNameTS, replace any base values with the same key.
			WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata.FillMetadata(metadata);
			metadata["__qualifiedNameTS"] = "String:ExpressionTree";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			// __isPlainObject appears here but not in the detail type's metadata, which otherwise
			// lists the same properties.
			metadata["__isPlainObject"] = "Boolean";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["FilteringOperands"] = "Array:WebExpressionTreeOrFilteringExpressionDescription:ExpressionTreeOrFilteringExpression";
			metadata["Operator"] = "ExportedType:string:FilteringLogic";
			metadata["Operator@names"] = "And;Or";
			// Both lists are split by semicolons and hold two entries each, so And sits beside 0
			// and Or beside 1.
			metadata["Operator@constantValues"] = "0;1";
			metadata["FieldName"] = "String";
			metadata["Entity"] = "String";
			metadata["ReturnFields"] = "Array:string";
		}

		public static void Register(TypeDescriptionContext context)
		{
			WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebExpressionTree", () =>
			{
				return new WebExpressionTreeDescription();
			});
			context.Register("WebExpressionTree", _metadata);
		}
	}
}
