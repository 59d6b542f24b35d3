using System;
using Synetors.Controls.DataSource.Implementation;

namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// Running minimum for one property, kept as the boxed item value so the result has the
    /// property's own type rather than a converted double.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class MinSummaryCalculator : SummaryCalculator
    {
        #region Members

        /// <summary>
        /// Null means no non-null value has been seen yet; EndCalculation reports null for an empty
        /// or all-null column.
        /// </summary>
        private object _currMin				= null;

        #endregion //Members

        #region Properties

        #region Public

        #region DisplayName

        /// <summary>
        /// Returns a string to display when the result of the calculation is obtained.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Falls back to "Min" when no localized string is found.
                var SummaryMinText = BaseDataSource.GetString("DataSource_Summary_Min");

                return SummaryMinText ?? "Min";
            }
        }
        #endregion //DisplayName

        #region Operand

        /// <summary>
        /// Gets the <see cref="DataSourceSummaryOperand"/> associated with the calculator.
        /// </summary>
        public override DataSourceSummaryOperand Operand
        {
            get { return DataSourceSummaryOperand.Min; }
        }

        #endregion //Operand

        #endregion //Public

        #endregion //Properties

        #region Methods

        #region Public

        /// <summary>
        /// Called before calculation is started.
        /// </summary>
        /// <param name="dataSource">The <see cref="WpfDataSource"/> to which the calculator is bound.</param>
        /// <param name="propertyName">The name of the property on which the calculation should be performed.</param>
        public override void BeginCalculation(IDataSource dataSource, string propertyName)
        {
            // The base call must come first: it sets DataSource, PropertyName and PropertyType,
            // which Minimum reads.
            base.BeginCalculation(dataSource, propertyName);

            // Reset so a calculator reused for a second pass does not carry the old minimum over.
            _currMin				= null;
        }

        /// <summary>
        /// Called when calculation is done.
        /// </summary>
        /// <returns>An <see cref="ISummaryResult"/> implementation with the result of the calculation.</returns>
        public override ISummaryResult EndCalculation()
        {
            return DefaultSummaryResult.CreateWithDisplay(this.PropertyName, DataSourceSummaryOperand.Min, _currMin, this.ShouldDisplay);
        }

        /// <summary>
        /// Aggregates calculation for an item in the bound <see cref="IDataSource"/>
        /// </summary>
        /// <param name="item">Item whose result to aggregate into the overall result.</param>
        public override void Aggregate(object item)
        {
            // Each item can only lower the stored value, so the result does not depend on item
            // order.
            _currMin = Minimum(item, _currMin);
		}

        /// <summary>
        /// Execute when a new item is added to the  bound <see cref="IDataSource"/> to lhave the summary result updated.
        /// </summary>
        /// <param name="item">Item added to the bound <see cref="IDataSource"/></param>
        /// <param name="previousResult"> result before the items was added.</param>
        /// <param name="currentCount">The number of items in the bound <see cref="IDataSource"/> after the item was added.</param>
        /// <returns>An updated <see cref="ISummaryResult"/></returns>
        public override ISummaryResult ItemAdded(object item, ISummaryResult previousResult, int currentCount)
        {
            // With no earlier result the new item's value becomes the minimum, which may itself be
            // null.
            if (previousResult == null)
            {
                var addedItem = Minimum(item, null);
                return DefaultSummaryResult.CreateWithDisplay(this.PropertyName, DataSourceSummaryOperand.Min, addedItem, this.ShouldDisplay);
            }
            else
            {
                // Adding can only keep or lower the minimum, so one comparison with the old value
                // is enough and no rescan is needed.
                object updatedMin = Minimum(item, previousResult.Value);
                return DefaultSummaryResult.CreateWithDisplay(this.PropertyName, DataSourceSummaryOperand.Min, updatedMin, this.ShouldDisplay);
            }
        }

        /// <summary>
        /// Execute when an item in the bound <see cref="IDataSource"/> is removed and the summary result needs to be updated to indicate this.
        /// </summary>
        /// <param name="item">Item removed from the bound <see cref="IDataSource"/></param>
        /// <param name="previousResult"> result before the items was removed.</param>
        /// <param name="currentCount">The number of items in the bound <see cref="IDataSource"/> after the item was removed.</param>
        /// <returns>An updated <see cref="ISummaryResult"/></returns>
        public override ISummaryResult ItemRemoved(object item, ISummaryResult previousResult, int currentCount)
		{
			// Removing a value above the minimum leaves it unchanged. Removing the value equal to
			// it may remove the only minimum, and the next smallest is not known without a full
			// pass, so the summary is flagged dirty and the old result is returned. A null
			// property value counts as equal only to a null minimum.
			if (object.Equals(this.DataSource.GetItemProperty(item, this.PropertyName), previousResult.Value))
				this.IsSummaryDirty = true;

			return previousResult;
        }

        #endregion //Public

        #region Private

        /// <summary>
        /// Returns the smaller of the item's value and reference. A null on either side yields the
        /// other, so nulls never win. For an unlisted property type reference is returned
        /// unchanged, so the first non-null value stays the minimum.
        /// </summary>
        private object Minimum(object item, [System.Runtime.CompilerServices.MutableParameterAttribute] object reference)
	    {
            var val = this.DataSource.GetItemProperty(item, this.PropertyName);

            if (reference == null)
                return val;
            else if (val == null)
                return reference;

            switch (this.PropertyType)
            {
                // string.Compare sorts culture-sensitively, and a null string sorts first; both
                // nulls are already handled above.
                case DataSourceSchemaPropertyType.StringValue:
                    reference = string.Compare((string) val, (string)reference) < 0 ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.DecimalValue:
                    // Each cast must match the boxed type exactly; a value of another numeric type
                    // throws InvalidCastException.
                    reference = (decimal) val < (decimal) reference ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.DoubleValue:
                    // A NaN value never compares less, so NaN only survives as the first value
                    // seen.
                    reference = (double) val < (double) reference ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.IntValue:
                    reference = (int) val < (int) reference ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.LongValue:
                    reference = (long) val < (long) reference ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.ShortValue:
                    reference = (short) val < (short) reference ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.SingleValue:
                    reference = (float) val < (float) reference ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.BooleanValue:
                    // false counts as smaller than true, so any false item makes the minimum
                    // false.
                    reference = !(bool) val ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.ByteValue:
                    reference = (byte) val < (byte) reference ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.DateTimeOffsetValue:
                    // DateTimeOffset.Compare compares instants, so equal times in different
                    // offsets are equal.
                    reference = DateTimeOffset.Compare((DateTimeOffset)val, (DateTimeOffset)reference) < 0 ? val : reference;
                    break;
                case DataSourceSchemaPropertyType.DateTimeValue:
                    // DateTime.Compare looks only at ticks and ignores Kind.
                    reference = DateTime.Compare((DateTime) val, (DateTime) reference) < 0 ? val : reference;
                    break;
            }

            return reference;
	    }

        #endregion //Private

        #endregion //Methods
    }
}
