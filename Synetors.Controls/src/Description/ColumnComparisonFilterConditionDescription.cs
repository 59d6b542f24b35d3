using System;
using System.Runtime.CompilerServices;



namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ColumnComparisonFilterConditionDescription : ColumnFilterConditionDescription
    {
		/// <summary>
		/// Operator is kept as a string. It is expected to be one of the names in the metadata's
		/// "Operator@names" list.
		/// </summary>
		private string _operator;
		private string _valueRef;
		/// <summary>
		/// This defaults to false, so comparisons are case-insensitive unless the flag is set.
		/// </summary>
		private bool _isCaseSensitive;
		public override string Type
		{
			get
			{
				return "ColumnComparisonFilterCondition";
			}
		}
		public ColumnComparisonFilterConditionDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'Operator'
		/// </summary>
		[ClientName("operator")]
		public string Operator
		{
			get
			{
				return _operator;
			}
			set
			{
				_operator = value;
				MarkDirty("Operator");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'ValueRef'
		/// </summary>
		[ClientName("valueRef")]
		public string ValueRef
		{
			get
			{
				return _valueRef;
			}
			set
			{
				// ValueRef holds a reference string to the comparison value, which is why the
				// value can be of any type.
				_valueRef = value;
				MarkDirty("ValueRef");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'IsCaseSensitive'
		/// </summary>
		[ClientName("isCaseSensitive")]
		public bool IsCaseSensitive
		{
			get
			{
				return _isCaseSensitive;
			}
			set
			{
				_isCaseSensitive = value;
				MarkDirty("IsCaseSensitive");
			}
		}
    }
}
