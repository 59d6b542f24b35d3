using System;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Starting point of the fluent filter builder: leaves (Property, Literal), grouping and the
	/// logical joins. The date wrappers read TodayOverride through the shared Instance.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class FilterFactory
	{
		private static readonly FilterFactory _instance = new FilterFactory();

		public static FilterFactory Instance
		{
			get
			{
				return _instance;
			}
		}

		/// <summary>
		/// The day the date wrappers treat as today; DateTime.MinValue (the default) means the
		/// local clock's date.
		/// </summary>
		public DateTime TodayOverride { get; set; }

		public static FilterExpression Build(DataSourceFilterBuilderBuildCallback build)
		{
			return build(Instance);
		}

		public FilterExpression Property(string propertyName)
		{
			return FilterExpression.Property(propertyName);
		}

		public FilterExpression Literal(object value)
		{
			return FilterExpression.Literal(value);
		}

		public FilterExpression Group(IFilterExpression expression)
		{
			return new OperationFilterExpression(expression, FilterExpressionOperatorType.Grouping, (IFilterExpression)null);
		}

		public FilterExpression And(IFilterExpression left, IFilterExpression right)
		{
			return new OperationFilterExpression(left, FilterExpressionOperatorType.And, right);
		}

		public FilterExpression Or(IFilterExpression left, IFilterExpression right)
		{
			return new OperationFilterExpression(left, FilterExpressionOperatorType.Or, right);
		}
	}
}
