using System;

namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// Base for per-column summaries. The data layer calls BeginCalculation, then Aggregate once
    /// per item, then GetResults; ItemAdded and ItemRemoved update a result after that without a
    /// full pass.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public abstract class SummaryCalculator
    {
        #region Members

        /// <summary>
        /// Only read by the base Operand getter, so a subclass that does not override Operand
        /// reports Custom.
        /// </summary>
        private   DataSourceSummaryOperand _operand      = DataSourceSummaryOperand.Custom;

        #endregion //Members

        #region Properties

        #region Public
        
        #region DisplayName

        /// <summary>
        /// Returns a string to display when the the result of the calculation is obtained.
        /// </summary>
        public abstract string DisplayName {get;}

        #endregion //DisplayName

        #region PropertyName

        /// <summary>
        /// Gets the name of the property on which the calculation is performed.
        /// </summary>
        public string PropertyName
        {
            get;
            internal set;
        }

        #endregion //PropertyName

        #region PropertyType

        /// <summary>
        /// Gets the data type of the property on which the calculation is performed
        /// </summary>
        public DataSourceSchemaPropertyType PropertyType
        {
            get;
            internal set;
        }

        #endregion //PropertyType

        #region DataSource

        /// <summary>
        /// The data source on which the summary is performed.
        /// </summary>
        public IDataSource DataSource
        {
            get;
            internal set;
        }

        #endregion //DataSource

        #region IsSummaryDirty

        /// <summary>
        /// Returns true if the summary results is not valid.
        /// </summary>
        public bool IsSummaryDirty { get; protected set; }

        #endregion //IsSummaryDirty

        #region Operand
        
        /// <summary>
        /// Returns <see cref="DataSourceSummaryOperand.Custom"/>
        /// </summary>
        public virtual DataSourceSummaryOperand Operand
        {
            get { return _operand; }
        }
        #endregion //Operand

        #region ShouldDisplay
        /// <summary>
        /// A flag indicating whether the calculator's results should be displayed in an UltraDataGrid/UltraDataBar.
        /// </summary>
        public bool ShouldDisplay { get; internal set; }
        #endregion //ShouldDisplay

        #endregion //Public

        #endregion //Properties

        #region Methods

        #region Public

        /// <summary>
        /// Called before calculation is started.
        /// </summary>
        /// <param name="dataSource">The <see cref="WpfDataSource"/> to which the calculator is bound.</param>
        /// <param name="propertyName">The name of the property on which the calculation should be performed.</param>
        public virtual void BeginCalculation(IDataSource dataSource, string propertyName)
        {
            // Stored before the type is resolved, and used by the helpers that read item values.
            this.DataSource     = dataSource;
            this.PropertyName   = propertyName;

            // With no property name, PropertyType keeps its previous value, which is the enum
            // default on a new calculator.
            if(this.PropertyName != null)
                this.PropertyType   = dataSource.ResolveSchemaPropertyType(this.PropertyName);

            // A new pass makes any earlier dirty flag stale.
            this.IsSummaryDirty = false;
        }

        /// <summary>
        /// Called when calculation is done.
        /// </summary>
        /// <returns>A <see cref="ISummaryResult"/> implementation with the result of the calculation</returns>
        public ISummaryResult GetResults()
        {
            // Copies ShouldDisplay onto the result. A null from EndCalculation means no result
            // and is returned as is.
            ISummaryResult result = EndCalculation();
            if (result != null)
                result.ShouldDisplay = this.ShouldDisplay;
            return result;
        }

        #endregion //Public

        #region Protected

        /// <summary>
        /// Called when calculation is done.
        /// </summary>
        /// <returns>A <see cref="ISummaryResult"/> implementation with the result of the calculation.</returns>
        public virtual ISummaryResult EndCalculation()
        {
            // Default for calculators that produce no result.
            return null;
        }

        /// <summary>
        /// Aggregates calculation for an item in the bound <see cref="WpfDataSource"/>
        /// </summary>
        /// <param name="item">Item whose result to aggregate into the overall result.</param>
        public virtual void Aggregate(object item)
        {
        }

        /// <summary>
        /// Execute when a new item is added to the bound <see cref="WpfDataSource"/> and the summary result needs to be updated to reflect this.
        /// </summary>
        /// <param name="item">Item added to the bound <see cref="WpfDataSource"/></param>
        /// <param name="previousResult"> result before the items was added.</param>
        /// <param name="currentCount">The number of items in the bound <see cref="WpfDataSource"/> after the item was added.</param>
        /// <returns>An updated <see cref="ISummaryResult"/></returns>
        public virtual ISummaryResult ItemAdded(object item, ISummaryResult previousResult, int currentCount)
        {
            // By default the result is left as is; subclasses override this for incremental
            // updates.
            return previousResult;
        }

        /// <summary>
        /// Execute when an item in the bound <see cref="WpfDataSource"/> is removed and the summry result needs to be updated to indicate this.
        /// </summary>
        /// <param name="item">Item removed from the bound <see cref="WpfDataSource"/></param>
        /// <param name="previousResult"> result before the items was removed.</param>
        /// <param name="currentCount">The number of items in the bound <see cref="WpfDataSource"/> after the item was removed.</param>
        /// <returns>An updated <see cref="ISummaryResult"/></returns>
        public virtual ISummaryResult ItemRemoved(object item, ISummaryResult previousResult, int currentCount)
        {
            return previousResult;
        }

        #endregion //Protected

        #region Helper Methods

        #region GetItemAsDouble
        /// <summary>
        /// Gets the specified items as a double.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>The specified item as a double.</returns>
        protected double GetItemAsDouble(object item)
        {
            // NaN marks "no usable value" so callers can skip it without a null check.
            if (this.DataSource == null)
                return double.NaN;

            var val = this.DataSource.GetItemProperty(item, this.PropertyName);

            if (val == null)
                return double.NaN;

            return GetValueAsDouble(val);
        }
        #endregion //GetItemAsDouble

        #region GetValueAsDouble
        /// <summary>
        /// Gets the specified value as a double.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>The specified value as a double.</returns>
        protected double GetValueAsDouble(object value)
        {
            if (value == null)
                return double.NaN;

            // Each cast must match the boxed runtime type exactly or an InvalidCastException is
            // thrown. Only ObjectValue swallows conversion errors.
            switch (this.PropertyType)
            {
                case DataSourceSchemaPropertyType.DecimalValue:
                    return (double)(decimal)value;
                case DataSourceSchemaPropertyType.DoubleValue:
                    return (double)value;
                case DataSourceSchemaPropertyType.IntValue:
                    return (int)value;
                case DataSourceSchemaPropertyType.LongValue:
                    return (long)value;
                case DataSourceSchemaPropertyType.ShortValue:
                    return (short)value;
                case DataSourceSchemaPropertyType.SingleValue:
                    return (float)value;
                case DataSourceSchemaPropertyType.DateTimeValue:
                    DateTime dateValue = (DateTime)value;
					// OLE Automation date: whole days since the base date plus a day fraction, so
					// 1.5 means noon of day 1.
					return dateValue.ToOADate();
                case DataSourceSchemaPropertyType.ObjectValue:
                    double result;

                    try
                    {
                        result = Convert.ToDouble(value);
                    }
                    catch
                    {
                        // Values that cannot be converted become NaN instead of failing the whole
                        // summary.
                        result = double.NaN;
                    }
                    return result;

                default:
                    // Strings, booleans, bytes and DateTimeOffset count as 0 here, not NaN.
                    return 0;
            }
        }
        #endregion //GetValueAsDouble

        #region GetExpectedTypeFromDouble

        /// <summary>
        /// Gets the value as the type of the item.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>The specified value as the type of the item.</returns>
        protected object GetExpectedTypeFromDouble(double value)
        {
            // The reverse of GetValueAsDouble. Casting to int, long or short truncates toward
            // zero, so 2.7 becomes 2, and an out-of-range or NaN double gives an unspecified value
            // rather than an exception.
            switch (this.PropertyType)
            {
                case DataSourceSchemaPropertyType.DecimalValue:
                    // A NaN or out-of-range double throws OverflowException when cast to decimal.
                    return (decimal)value;
                case DataSourceSchemaPropertyType.DoubleValue:
                    return value;
                case DataSourceSchemaPropertyType.IntValue:
                    return (int)value;
                case DataSourceSchemaPropertyType.LongValue:
                    return (long)value;
                case DataSourceSchemaPropertyType.ShortValue:
                    return (short)value;
                case DataSourceSchemaPropertyType.SingleValue:
                    return (float)value;
                case DataSourceSchemaPropertyType.DateTimeValue:
                    return DateTime.FromOADate(value);
                default:
                    // Types with no mapping come back as a boxed double.
                    return value;
            }
        }

        #endregion //GetExpectedTypeFromDouble

        #endregion //Helper Methods

        #endregion //Methods
    }
}
