/*
 * Describes the detail of an expression tree event with the same five properties as
 * WebExpressionTreeDescription. Unlike that class, it derives directly from Description, declares
 * its own virtual Type, and builds its metadata without any base type's entries. Setters store
 * values and mark the C# property name dirty. The Metadata class registers the operand element
 * type from EnsureMetadata, then adds a constructor and the dictionary under
 * WebExpressionTreeDetail.
 */
using System.Runtime.CompilerServices;
using Synetors.Web.ClientSurface;
using System.Collections.Generic;
using System;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebExpressionTreeDetailDescription : Description
	{

		/// <summary>
		/// The operand array is held by reference; only assigning a new array through the setter
		/// marks FilteringOperands dirty.
		/// </summary>
		private WebExpressionTreeOrFilteringExpressionDescription[] _filteringOperands;
		private string _operator;
		private string _fieldName;
		private string _entity;
		private string[] _returnFields;

		/// <summary>
		/// Returns the same name that Register uses for the constructor and the metadata.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "WebExpressionTreeDetail";
			}
		}

		public WebExpressionTreeDetailDescription() : base() { }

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
		private static string __marshalByValueAlias = "ExpressionTreeDetail";

	}
	public class WebExpressionTreeDetailDescriptionMetadata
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

			// Because the seen mark is set here, a second Register in the same context still adds
			// the constructor and dictionary again but does not repeat the dependency
			// registration.
			context.MarkSeen(_metadata);
			WebExpressionTreeOrFilteringExpressionDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:ExpressionTreeDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["FilteringOperands"] = "Array:WebExpressionTreeOrFilteringExpressionDescription:ExpressionTreeOrFilteringExpression";
			metadata["Operator"] = "ExportedType:string:FilteringLogic";
			// Unlike WebExpressionTree, Operator here has @names but no @constantValues entry.
			metadata["Operator@names"] = "And;Or";
			metadata["FieldName"] = "String";
			metadata["Entity"] = "String";
			// ReturnFields is typed as an array of strings, which matches the string[] property.
			metadata["ReturnFields"] = "Array:string";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebExpressionTreeDetail", () =>
			{
				return new WebExpressionTreeDetailDescription();
			});
			context.Register("WebExpressionTreeDetail", _metadata);
		}
	}
}
