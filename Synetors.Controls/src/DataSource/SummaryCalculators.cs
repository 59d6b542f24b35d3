/*
 * Four summary calculators work out the sum, count, average and maximum of one property across a
 * data source's items. Each offers two paths. In the full pass, BeginCalculation resets the
 * running fields, Aggregate folds in each item, and EndCalculation wraps the running value in a
 * DefaultSummaryResult. In the incremental path, ItemAdded and ItemRemoved build a new result from
 * previousResult and currentCount instead of the running fields. Numeric results go through the
 * base class's double helpers, while the maximum keeps the raw boxed property value.
 */
using Synetors.Controls.DataSource.Implementation;
using System;
namespace Synetors.Controls.DataSource
{
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class SumSummaryCalculator : SummaryCalculator
    {
        /// <summary>
        /// Running total for the full pass. BeginCalculation clears it and EndCalculation reads it;
        /// the incremental methods never touch it.
        /// </summary>
        private double _sum;
        public override string DisplayName
        {
            get
            {
                // Uses the localized label and falls back to the fixed English text only when the
                // lookup returns null, so an empty string is returned as it is.
                string text = BaseDataSource.GetString("DataSource_Summary_Sum");
                if (text == null)
                {
                    return "Sum";
                }
                return text;
            }
        }
        public override DataSourceSummaryOperand Operand
        {
            get
            {
                return DataSourceSummaryOperand.Sum;
            }
        }
        public override void BeginCalculation(IDataSource dataSource, string propertyName)
        {
            base.BeginCalculation(dataSource, propertyName);
            // Clearing the total here lets one instance run several full passes without carrying
            // over an earlier total.
            this._sum = 0.0;
        }
        public override ISummaryResult EndCalculation()
        {
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Sum, base.GetExpectedTypeFromDouble(this._sum), this.ShouldDisplay);
        }
        public override void Aggregate(object item)
        {
            double itemAsDouble = base.GetItemAsDouble(item);
            // Items whose value converts to NaN are skipped, because a single NaN added to a
            // double would turn the whole sum into NaN.
            if (!double.IsNaN(itemAsDouble))
            {
                this._sum += itemAsDouble;
            }
        }
        public override ISummaryResult ItemAdded(object item, ISummaryResult previousResult, int currentCount)
        {
            double itemValue = base.GetItemAsDouble(item);
            // Unlike Aggregate, a NaN value here counts as 0, so the total stays the same: a
            // previous 10 plus a NaN item stays 10.
            if (double.IsNaN(itemValue))
            {
                itemValue = 0.0;
            }
            // With no previous result, the new item's value is the whole sum.
            if (previousResult == null)
            {
                return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Sum, base.GetExpectedTypeFromDouble(itemValue), this.ShouldDisplay);
            }
            double sum = base.GetValueAsDouble(previousResult.Value) + itemValue;
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Sum, base.GetExpectedTypeFromDouble(sum), this.ShouldDisplay);
        }
        public override ISummaryResult ItemRemoved(object item, ISummaryResult previousResult, int currentCount)
        {
            double itemValue = base.GetItemAsDouble(item);
            if (double.IsNaN(itemValue))
            {
                itemValue = 0.0;
            }
            // previousResult is read without a null check, so callers must pass the result that
            // existed before the removal. For example, a previous 10 minus an item of 4 gives 6.
            double sum = base.GetValueAsDouble(previousResult.Value) - itemValue;
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Sum, base.GetExpectedTypeFromDouble(sum), this.ShouldDisplay);
        }
    }
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class CountSummaryCalculator : SummaryCalculator
    {
        private int _count;
        public override string DisplayName
        {
            get
            {
                string text = BaseDataSource.GetString("DataSource_Summary_Count");
                if (text == null)
                {
                    return "Count";
                }
                return text;
            }
        }
        public override DataSourceSummaryOperand Operand
        {
            get
            {
                return DataSourceSummaryOperand.Count;
            }
        }
        public override void BeginCalculation(IDataSource dataSource, string propertyName)
        {
            base.BeginCalculation(dataSource, propertyName);
            // Set after the base call so that the result type is int whatever property is being
            // counted.
            base.PropertyType = DataSourceSchemaPropertyType.IntValue;
            this._count = 0;
        }
        public override ISummaryResult EndCalculation()
        {
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Count, this._count, this.ShouldDisplay);
        }
        public override void Aggregate(object item)
        {
            // The item is never inspected, so every item counts, including ones whose property is
            // null or not numeric.
            this._count++;
        }
        public override ISummaryResult ItemAdded(object item, ISummaryResult previousResult, int currentCount)
        {
            if (previousResult == null)
            {
                return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Count, 1, this.ShouldDisplay);
            }
            // The previous Value is unboxed straight to int, which works for results this class
            // builds because they always carry an int. A previous count of 4 becomes 5.
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Count, (int)previousResult.Value + 1, this.ShouldDisplay);
        }
        public override ISummaryResult ItemRemoved(object item, ISummaryResult previousResult, int currentCount)
        {
            // The item and currentCount are ignored, and the previous count just steps down by
            // one, for example from 5 to 4.
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Count, (int)previousResult.Value - 1, this.ShouldDisplay);
        }
    }
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class AverageSummaryCalculator : SummaryCalculator
    {
        /// <summary>
        /// Total of the non-NaN values in the full pass. _count counts only those same values, so
        /// the divisor matches the sum.
        /// </summary>
        private double _sum;
        private int _count;
        public override string DisplayName
        {
            get
            {
                string text = BaseDataSource.GetString("DataSource_Summary_Avg");
                if (text == null)
                {
                    return "Avg";
                }
                return text;
            }
        }
        public override DataSourceSummaryOperand Operand
        {
            get
            {
                return DataSourceSummaryOperand.Average;
            }
        }
        public override void BeginCalculation(IDataSource dataSource, string propertyName)
        {
            base.BeginCalculation(dataSource, propertyName);
            this._sum = 0.0;
            this._count = 0;
        }
        public override ISummaryResult EndCalculation()
        {
            // A pass with no items, or with only NaN items, yields 0 rather than dividing 0 by 0,
            // which for doubles would give NaN.
            double average = ((double)this._count > 0.0) ? (this._sum / (double)this._count) : 0.0;
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Average, base.GetExpectedTypeFromDouble(average), this.ShouldDisplay);
        }
        public override void Aggregate(object item)
        {
            double itemAsDouble = base.GetItemAsDouble(item);
            if (!double.IsNaN(itemAsDouble))
            {
                this._sum += itemAsDouble;
                // Counting only alongside the sum keeps NaN items from diluting the average: the
                // values 2, NaN, 4 average to 3.
                this._count++;
            }
        }
        public override ISummaryResult ItemAdded(object item, ISummaryResult previousResult, int currentCount)
        {
            double itemValue = base.GetItemAsDouble(item);
            if (double.IsNaN(itemValue))
            {
                // A NaN item counts as 0 and is still included in currentCount, so here it does
                // pull the average down.
                itemValue = 0.0;
            }
            if (previousResult == null)
            {
                return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Average, base.GetExpectedTypeFromDouble(itemValue), this.ShouldDisplay);
            }
            // currentCount is the count after the add, so the previous average times currentCount
            // − 1 rebuilds the old total. For example, an average of 4 with currentCount 3 and a
            // new 7 gives (4×2 + 7)/3 = 5.
            double average = (base.GetValueAsDouble(previousResult.Value) * (double)(currentCount - 1) + itemValue) / (double)currentCount;
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Average, base.GetExpectedTypeFromDouble(average), this.ShouldDisplay);
        }
        public override ISummaryResult ItemRemoved(object item, ISummaryResult previousResult, int currentCount)
        {
            double itemValue = base.GetItemAsDouble(item);
            if (double.IsNaN(itemValue))
            {
                itemValue = 0.0;
            }
            // currentCount is the count after the removal, so the previous average times
            // currentCount + 1 rebuilds the old total. For example, average 5, currentCount 2 and
            // a removed 7 give (5×3 − 7)/2 = 4. Removing the last item (currentCount 0) gives 0.
            double average = (currentCount > 0) ? ((base.GetValueAsDouble(previousResult.Value) * (double)(currentCount + 1) - itemValue) / (double)currentCount) : 0.0;
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Average, base.GetExpectedTypeFromDouble(average), this.ShouldDisplay);
        }
    }
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class MaxSummaryCalculator : SummaryCalculator
    {
        /// <summary>
        /// Largest value seen in the full pass, kept boxed in its own type. It stays null until the
        /// first non-null value arrives.
        /// </summary>
        private object _currMax;
        public override string DisplayName
        {
            get
            {
                string text = BaseDataSource.GetString("DataSource_Summary_Max");
                if (text == null)
                {
                    return "Max";
                }
                return text;
            }
        }
        public override DataSourceSummaryOperand Operand
        {
            get
            {
                return DataSourceSummaryOperand.Max;
            }
        }
        public override void BeginCalculation(IDataSource dataSource, string propertyName)
        {
            base.BeginCalculation(dataSource, propertyName);
            this._currMax = null;
        }
        public override ISummaryResult EndCalculation()
        {
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Max, this._currMax, this.ShouldDisplay);
        }
        public override void Aggregate(object item)
        {
            // Maximum skips null values, so the first non-null value becomes the current maximum.
            this._currMax = this.Maximum(item, this._currMax);
        }
        public override ISummaryResult ItemAdded(object item, ISummaryResult previousResult, int currentCount)
        {
            if (previousResult == null)
            {
                // With no previous result, the item's own value is the maximum, even when that
                // value is null.
                return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Max, this.Maximum(item, null), this.ShouldDisplay);
            }
            object value = this.Maximum(item, previousResult.Value);
            return DefaultSummaryResult.CreateWithDisplay(base.PropertyName, DataSourceSummaryOperand.Max, value, this.ShouldDisplay);
        }
        public override ISummaryResult ItemRemoved(object item, ISummaryResult previousResult, int currentCount)
        {
            // The previous result alone cannot tell which value is next largest once the item
            // holding the maximum is gone, so the summary is flagged dirty and the old result is
            // returned. object.Equals compares the boxed values, so both must box the same type to
            // match. Removing any other item leaves the maximum unchanged.
            if (object.Equals(base.DataSource.GetItemProperty(item, base.PropertyName), previousResult.Value))
            {
                this.IsSummaryDirty = true;
            }
            return previousResult;
        }
        private object Maximum(object item, [System.Runtime.CompilerServices.MutableParameter] object reference)
        {
            // Returns whichever of the item's property value and reference ranks higher under
            // PropertyType; a null on either side yields the other side. Each cast unboxes
            // directly, so both values must be boxed as exactly the type PropertyType names, or
            // the cast throws InvalidCastException. Any PropertyType without a branch below leaves
            // reference unchanged.
            object itemProperty = base.DataSource.GetItemProperty(item, base.PropertyName);
            if (reference == null)
            {
                return itemProperty;
            }
            if (itemProperty == null)
            {
                return reference;
            }
            DataSourceSchemaPropertyType propertyType = this.PropertyType;
            // For Boolean values, true beats false: a true item replaces the reference and a false
            // one keeps it. The result is therefore true as soon as any compared item is true.
            if (propertyType != DataSourceSchemaPropertyType.BooleanValue)
            {
                // Strings are ordered with string.Compare, which is culture-sensitive, so their
                // order follows the current culture rather than raw character codes.
                if (propertyType != DataSourceSchemaPropertyType.StringValue)
                {
                    switch (propertyType)
                    {
                        case DataSourceSchemaPropertyType.DoubleValue:
                            // Comparisons involving NaN are false, so a NaN item never wins, and a
                            // NaN already held as the reference is never replaced.
                            if ((double)itemProperty > (double)reference)
                            {
                                reference = itemProperty;
                            }
                            break;
                        case DataSourceSchemaPropertyType.DateTimeValue:
                            // DateTime.Compare looks only at the ticks and ignores Kind, so local
                            // and UTC values with the same ticks count as equal.
                            if (DateTime.Compare((DateTime)itemProperty, (DateTime)reference) > 0)
                            {
                                reference = itemProperty;
                            }
                            break;
                        case DataSourceSchemaPropertyType.IntValue:
                            if ((int)itemProperty > (int)reference)
                            {
                                reference = itemProperty;
                            }
                            break;
                        case DataSourceSchemaPropertyType.LongValue:
                            if ((long)itemProperty > (long)reference)
                            {
                                reference = itemProperty;
                            }
                            break;
                        case DataSourceSchemaPropertyType.ShortValue:
                            if ((short)itemProperty > (short)reference)
                            {
                                reference = itemProperty;
                            }
                            break;
                        case DataSourceSchemaPropertyType.SingleValue:
                            if ((float)itemProperty > (float)reference)
                            {
                                reference = itemProperty;
                            }
                            break;
                        case DataSourceSchemaPropertyType.DecimalValue:
                            if ((decimal)itemProperty > (decimal)reference)
                            {
                                reference = itemProperty;
                            }
                            break;
                        case DataSourceSchemaPropertyType.ByteValue:
                            if ((byte)itemProperty > (byte)reference)
                            {
                                reference = itemProperty;
                            }
                            break;
                        case DataSourceSchemaPropertyType.DateTimeOffsetValue:
                            // DateTimeOffset.Compare compares the UTC instants, so two values with
                            // different offsets that name the same moment count as equal.
                            if (DateTimeOffset.Compare((DateTimeOffset)itemProperty, (DateTimeOffset)reference) > 0)
                            {
                                reference = itemProperty;
                            }
                            break;
                    }
                }
                else if (string.Compare((string)itemProperty, (string)reference) > 0)
                {
                    reference = itemProperty;
                }
            }
            else if ((bool)itemProperty)
            {
                reference = itemProperty;
            }
            return reference;
        }
    }
}
