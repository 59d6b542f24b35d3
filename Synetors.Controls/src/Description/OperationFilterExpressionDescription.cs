/*
 * Defines the serializable description of an operation node in a filter expression tree and
 * registers its metadata under "OperationFilterExpression". Left and Right hold nested
 * FilterExpressionDescription values, so an operation can contain further expressions. Each value
 * has a companion Has* flag that is assigned separately. Setters store the value and call
 * MarkDirty with the C# name. The metadata class layers its entries over the filter expression
 * base and also registers that base the first time a context sees its map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Shared.Serialization;
using Synetors.DragDrop;

namespace Synetors.Controls.Description
{
	[DontHideAttribute]

	[DontObfuscateAttribute]
	public class OperationFilterExpressionDescription : FilterExpressionDescription
	{

		public override string Type
		{
			get {

				return "OperationFilterExpression";
			}
		}

		#region Properties


		private bool _isComparisonOperation;
		[ClientName("isComparisonOperation")]
		public bool IsComparisonOperation
		{
			get
			{
				return _isComparisonOperation;
			}
			set
			{
				this._isComparisonOperation = value;
				this.MarkDirty("IsComparisonOperation");
			}
		}



		private string _propertyName;
		[ClientName("propertyName")]
		public string PropertyName
		{
			get
			{
				return _propertyName;
			}
			set
			{
				this._propertyName = value;
				this.MarkDirty("PropertyName");
			}
		}



		/// <summary>
		/// Each Has* flag is an independent field. Assigning PropertyName leaves HasPropertyName
		/// false until that flag is set too.
		/// </summary>
		private bool _hasPropertyName;
		[ClientName("hasPropertyName")]
		public bool HasPropertyName
		{
			get
			{
				return _hasPropertyName;
			}
			set
			{
				this._hasPropertyName = value;
				this.MarkDirty("HasPropertyName");
			}
		}



		/// <summary>
		/// A string reference tagged as DataRef in FillMetadata, not the value itself.
		/// </summary>
		private string _valueRef;
		[ClientName("valueRef")]
		public string ValueRef
		{
			get
			{
				return _valueRef;
			}
			set
			{
				this._valueRef = value;
				this.MarkDirty("ValueRef");
			}
		}



		private bool _hasValue;
		[ClientName("hasValue")]
		public bool HasValue
		{
			get
			{
				return _hasValue;
			}
			set
			{
				this._hasValue = value;
				this.MarkDirty("HasValue");
			}
		}



		/// <summary>
		/// Typed as the base description, so Left may be another
		/// OperationFilterExpressionDescription. This allows nested trees such as (a &gt; 1) And (b
		/// &lt; 2), built from three operation nodes.
		/// </summary>
		private FilterExpressionDescription _left;
		[ClientName("left")]
		public FilterExpressionDescription Left
		{
			get
			{
				return _left;
			}
			set
			{
				this._left = value;
				this.MarkDirty("Left");
			}
		}



		private bool _hasLeft;
		[ClientName("hasLeft")]
		public bool HasLeft
		{
			get
			{
				return _hasLeft;
			}
			set
			{
				this._hasLeft = value;
				this.MarkDirty("HasLeft");
			}
		}



		private FilterExpressionDescription _right;
		[ClientName("right")]
		public FilterExpressionDescription Right
		{
			get
			{
				return _right;
			}
			set
			{
				this._right = value;
				this.MarkDirty("Right");
			}
		}



		private bool _hasRight;
		[ClientName("hasRight")]
		public bool HasRight
		{
			get
			{
				return _hasRight;
			}
			set
			{
				this._hasRight = value;
				this.MarkDirty("HasRight");
			}
		}



		/// <summary>
		/// A plain string. FillMetadata lists sixteen names for it, from None to Grouping, but the
		/// setter accepts any text.
		/// </summary>
		private string _operator;
		[ClientName("operator")]
		public string Operator
		{
			get
			{
				return _operator;
			}
			set
			{
				this._operator = value;
				this.MarkDirty("Operator");
			}
		}



		private bool _hasOperator;
		[ClientName("hasOperator")]
		public bool HasOperator
		{
			get
			{
				return _hasOperator;
			}
			set
			{
				this._hasOperator = value;
				this.MarkDirty("HasOperator");
			}
		}

		#endregion Properties

		/// <summary>
		/// Static values set when the type loads: a true flag and an alias equal to the Type string
		/// and the registration key.
		/// </summary>
		[DontObfuscateAttribute]
		static bool __marshalByValue = true;

		[DontObfuscateAttribute]
		static string __marshalByValueAlias = "OperationFilterExpression";
	};

}

namespace Synetors.Controls.Description
{
    public class OperationFilterExpressionDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// Fills the map once while null. The steps after the HasMetadata check run only for a
		/// context that has not yet seen this dictionary.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata) == true)
			{
				return;
			}
			context.MarkSeen(_metadata);
			// Register has already called the base Register before EnsureMetadata. On a context's
			// first pass, the base registration is therefore reached twice.
			FilterExpressionDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			FilterExpressionDescriptionMetadata.FillMetadata(metadata);
			metadata["IsComparisonOperation"] = "Boolean";
			metadata["PropertyName"] = "String";
			metadata["HasPropertyName"] = "Boolean";
			metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
			metadata["HasValue"] = "Boolean";
			// Left and Right are described by the IFilterExpression exported type, not by this
			// concrete description type.
			metadata["Left"] = "ExportedType:IFilterExpression";
			metadata["HasLeft"] = "Boolean";
			metadata["Right"] = "ExportedType:IFilterExpression";
			metadata["HasRight"] = "Boolean";
			metadata["Operator"] = "ExportedType:string:FilterExpressionOperatorType";
			metadata["Operator@names"] = "None;Equal;NotEqual;GreaterThan;GreaterThanOrEqual;LessThan;LessThanOrEqual;And;Or;Not;Add;Subtract;Multiply;Divide;Modulo;Grouping";
			metadata["HasOperator"] = "Boolean";
        }

		/// <summary>
		/// Registers the base first, then ensures the map, which may register the base again. The
		/// factory and map are then stored under the Type key.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			FilterExpressionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("OperationFilterExpression", () => new OperationFilterExpressionDescription());
			context.Register("OperationFilterExpression", _metadata);
		}
	}
}
