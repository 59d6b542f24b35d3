/*
 * Describes a grid filter cell as a set of properties plus a string-keyed metadata table that a
 * TypeDescriptionContext uses to build and interpret it. Each setter stores its value and then
 * passes the property's name to MarkDirty. FilterCellInfoDescriptionMetadata.Register first
 * registers the base cell metadata. It then fills one static dictionary lazily and registers the
 * types this cell refers to. Last, it registers a constructor and the dictionary under the name
 * "FilterCellInfo". FillMetadata writes the inherited keys before this type's own, so a shared key
 * ends up with this type's value.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FilterCellInfoDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FilterCellInfoDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FilterCellInfoDescription : CellInfoDescription
	{
		#region Fields
	
		/// <summary>
		/// Holds one of the names listed under DataType@names in the metadata as a plain string.
		/// Nothing here checks the value against that list.
		/// </summary>
		private System.String _dataType;
		private FilterExpressionDescription _filterExpression;
		private FilterOperandDescription[] _filterOperands;
		private ColumnFilterConditionDescription _filter;
		private String _operatorType;
		private String _filterValueRef = null;
		/// <summary>
		/// These six coordinates, for the selector, the editor and the clear icon, are doubles that
		/// start at 0. The metadata describes each one as Number:double.
		/// </summary>
		private double _selectorTop;
		private double _selectorLeft;
		private double _editorTop;
		private double _editorLeft;
		private double _clearIconTop;
		private double _clearIconLeft;
		#endregion
		#region Type
		/// <summary>
		/// The returned string must match the key Register uses for the constructor and the
		/// metadata, so change them together.
		/// </summary>
		public override string Type
		{
			get { return "FilterCellInfo"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FilterCellInfoDescription
		/// </summary>
		public  FilterCellInfoDescription()
		{
		}
		#endregion

		//Property Declarations
		#region Properties
		[ClientName("dataType")]
		public System.String DataType
			{
				get { return this._dataType; }
				// No setter compares the old and new values, so assigning the current value again
				// still calls MarkDirty with the property name.
				set { this._dataType = value; MarkDirty("DataType"); }
			}

		/// <summary>
		/// Each property pairs its C# name, which is also its metadata key and MarkDirty argument,
		/// with the camel case name given in ClientName.
		/// </summary>
		[ClientName("filter")]
		public ColumnFilterConditionDescription Filter
		{
			get { return this._filter; }
			set { this._filter= value; MarkDirty("Filter"); }
		}
	
		[ClientName("filterExpression")]
		public FilterExpressionDescription FilterExpression
		{
			get { return _filterExpression; }
			set { this._filterExpression = value; MarkDirty("FilterExpression"); }
		}
		[ClientName("filterOperands")]
		public FilterOperandDescription[] FilterOperands
			{
				get { return this._filterOperands; }
				// The array reference is stored as given, not copied. Later changes to its
				// elements therefore go through no setter and are not reported to MarkDirty.
				set { this._filterOperands = value; MarkDirty("FilterOperands"); }
			}

		[ClientName("operatorType")]
		public System.String OperatorType
		{
			get { return this._operatorType; }
			set { this._operatorType = value; MarkDirty("OperatorType"); }
		}
		[ClientName("filterValueRef")]
		public String FilterValueRef
		{
			get { return this._filterValueRef; }
			set { this._filterValueRef = value; MarkDirty("FilterValueRef"); }
		}

		[ClientName("selectorTop")]
		public double SelectorTop
		{
			get { return this._selectorTop; }
			set{ this._selectorTop = value; MarkDirty("SelectorTop"); }
		}
		[ClientName("selectorLeft")]
		public double SelectorLeft
		{
			get { return this._selectorLeft; }
			set { this._selectorLeft = value; MarkDirty("SelectorLeft"); }
		}
		[ClientName("editorTop")]
		public double EditorTop
		{
			get { return this._editorTop; }
			set { this._editorTop = value; MarkDirty("EditorTop"); }
		}
		[ClientName("editorLeft")]
		public double EditorLeft
		{
			get { return this._editorLeft; }
			set{ this._editorLeft = value; MarkDirty("EditorLeft"); }
		}
		[ClientName("clearIconTop")]
		public double ClearIconTop
		{
			get { return this._clearIconTop; }
			set { this._clearIconTop = value; MarkDirty("ClearIconTop"); }
		}
		[ClientName("clearIconLeft")]
		public double ClearIconLeft
		{
			get { return this._clearIconLeft; }
			set { this._clearIconLeft = value; MarkDirty("ClearIconLeft"); }
		}
		#endregion


		#region Marshalling
	
		/// <summary>
		/// The alias FilterCellModel is a different string from the Type name FilterCellInfo, so
		/// searches by one name will not find the other.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;

		[DontObfuscate]
		static string __marshalByValueAlias = "FilterCellModel";
		#endregion

	}

	#region Description Metadata

	public class FilterCellInfoDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

		/// <summary>
		/// The static dictionary is created and filled on the first call only. The method returns
		/// early if the context already reports that dictionary. Otherwise it marks the dictionary
		/// seen and then registers the types behind Filter, FilterExpression and FilterOperands.
		/// Because the mark comes first, a registration chain that leads back here takes the early
		/// return, provided HasMetadata reports marked dictionaries.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

				
			ColumnFilterConditionDescriptionMetadata.Register(context);
			FilterExpressionDescriptionMetadata.Register(context);
			FilterOperandDescriptionMetadata.Register(context);
		}
			
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base keys are written first. Any key also set below replaces the inherited value
			// through the indexer, so duplicates never throw.
			CellInfoDescriptionMetadata.FillMetadata(metadata);

			metadata["DataType"] = "ExportedType:string:DataSourceSchemaPropertyType";
			// DataType can take 12 semicolon-separated names, starting with StringValue and ending
			// with ObjectValue.
			metadata["DataType@names"] = "StringValue;IntValue;BooleanValue;LongValue;ShortValue;DoubleValue;DecimalValue;SingleValue;DateTimeValue;DateTimeOffsetValue;ByteValue;ObjectValue";
			metadata["Filter"] = "ExportedType:ColumnFilterCondition";
			metadata["FilterExpression"] = "ExportedType:IFilterExpression";
			// This describes a collection, matching the array property. Its element type,
			// FilterOperand, is registered by EnsureMetadata.
			metadata["FilterOperands"] = @"Collection:FilterOperand:GridFilterOperandsCollection:FilterOperand";
			metadata["OperatorType"] = "ExportedType:string:ColumnComparisonConditionOperatorType";
			// OperatorType can take 45 semicolon-separated names, from Equals to Custom. The
			// property stores one of them as a plain string.
			metadata["OperatorType@names"] = "Equals;NotEquals;LessThan;LessThanOrEqualTo;GreaterThan;GreaterThanOrEqualTo;Top;Bottom;TopPercentile;BottomPercentile;True;False;Contains;DoesNotContain;StartsWith;DoesNotStartWith;EndsWith;DoesNotEndWith;Today;Tomorrow;Yesterday;NextWeek;ThisWeek;LastWeek;NextMonth;ThisMonth;LastMonth;NextQuarter;ThisQuarter;LastQuarter;NextYear;ThisYear;LastYear;YearToDate;Q1;Q2;Q3;Q4;Month;Year;Empty;NotEmpty;IsNull;IsNotNull;Custom";
			metadata["FilterValueRef"] = "(w:FilterValue,p:FilterValue)DataRef";
			metadata["SelectorTop"] = @"Number:double";
			metadata["SelectorLeft"] = @"Number:double";
			metadata["EditorTop"] = @"Number:double";
			metadata["EditorLeft"] = @"Number:double";
			metadata["ClearIconTop"] = @"Number:double";
			metadata["ClearIconLeft"] = @"Number:double";				

		}

		/// <summary>
		/// The base cell type is registered before this type's metadata. The constructor and
		/// dictionary registrations run on every call, even when EnsureMetadata returns early
		/// because the context has already seen the dictionary.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			CellInfoDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FilterCellInfo", () => new FilterCellInfoDescription());
			context.Register("FilterCellInfo", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FilterCellInfoDescription
