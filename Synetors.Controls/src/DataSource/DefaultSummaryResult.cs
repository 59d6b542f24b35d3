/*
 * Carries one summary result as plain data. The constructor fixes PropertyName and Operand, while
 * Value, GroupKey, SummaryIndex and ShouldDisplay stay writable so whoever computes or places the
 * result can fill them in afterwards.
 */
namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// One computed summary: the aggregation Operand over the values at PropertyName.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class DefaultSummaryResult : ISummaryResult
	{
		public DefaultSummaryResult(string propertyName, DataSourceSummaryOperand operand, object value)
		{
			this.PropertyName = propertyName;
			this.Operand = operand;
			this.Value = value;
		}

		public static DefaultSummaryResult CreateWithDisplay(string propertyName, DataSourceSummaryOperand operand, object value, bool shouldDisplay)
		{
			DefaultSummaryResult result = new DefaultSummaryResult(propertyName, operand, value);
			// The plain constructor leaves ShouldDisplay false, the bool default, so this factory
			// is the one-call way to create a result that should display.
			result.ShouldDisplay = shouldDisplay;
			return result;
		}

		public object[] GroupKey { get; set; }

		public string PropertyName { get; private set; }

		public DataSourceSummaryOperand Operand { get; private set; }

		public object Value { get; set; }

		public int SummaryIndex { get; set; }

		public bool ShouldDisplay { get; set; }
	}
}
