using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Base class for mappers that will apply an amount relative to values that are given to them. 
	/// </summary>
	public abstract class RangeMapper : ValueMapper
    {

        #region Members
        /// <summary>
        /// These start inverted, with the minimum at MaxValue and the maximum at MinValue, so the
        /// first value passed to UpdateDataRange replaces both.
        /// </summary>
        private double _actualDataMinimum = double.MaxValue;
        private double _actualDataMaximum = double.MinValue;
        #endregion
        #region Constructors
        ///<summary>
        ///Protected constructor for subclassing.
        ///</summary>
        protected RangeMapper()
            : base()
        { }
        #endregion

        #region Properties

        #region DataMinimum
        /// <summary>
        /// Identifies the <see cref="DataMinimum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DataMinimumProperty = DependencyProperty.Register(
            "DataMinimum", typeof(double), typeof(RangeMapper), new PropertyMetadata(double.NaN, OnDataMinimumChanged));

        /// <summary>
        /// Returns or sets the minimum value to apply to the relative proportions when returning a mapped value.
        /// </summary>
        /// <remarks>
        /// <para class="body">This setting defines the minimum value on the range. For example with a range of 0-10 a value of
        /// 5 would result in a relative value of 0.5. Hence, in the <see cref="ColorMapper"/> if the From
        /// was set to Red and the To was set to White, a value of 5 given the above range would produce a color
        /// with the Red, Green, Blue components 255, 127, 127.
        /// </para>
        /// <para class="body">
        /// If this property is not set, the value will be automatically determined based on the mapped nodes.
        /// The <see cref="ActualDataMinimum"/> contains the determined value.
        /// </para>
        /// </remarks>
        public double DataMinimum
        {
            get
            {
                return (double)GetValue(DataMinimumProperty);
            }
            set
            {
                SetValue(DataMinimumProperty, value);
            }
        }

        private static void OnDataMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RangeMapper)d).OnDataMinimumChanged(e);
        }
        ///<summary>
        ///Invoked when the value of the DataMinimum property changes.
        ///</summary>
        ///<param name="e">The parameter is not used.</param>
        protected virtual void OnDataMinimumChanged(DependencyPropertyChangedEventArgs e)
        {
            if (Treemap != null)
            {
                List<ValueMapper> dependentMappers = new List<ValueMapper>();
                dependentMappers.Add(this);
                Treemap.UpdateMappings(dependentMappers);
            }
        }
        #endregion DataMinimum

        #region DataMaximum
        /// <summary>
        /// Identifies the <see cref="DataMaximum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DataMaximumProperty = DependencyProperty.Register(
            "DataMaximum", typeof(double), typeof(RangeMapper), new PropertyMetadata(double.NaN, OnDataMaximumChanged));

        /// <summary>
        /// Returns or sets the maximum value to apply to the relative proportions when returning a mapped value.
        /// </summary>
        /// <remarks>
        /// <para class="body">This setting defines the maximum value on the range. For example with a range of 0-10 a value of
        /// 5 would result in a relative value of 0.5. Hence, in the <see cref="ColorMapper"/> if the From
        /// was set to Red and the To was set to White, a value of 5 given the above range would produce a color
        /// with the Red, Green, Blue components 255, 127, 127.
        /// </para>
        /// <para class="body">
        /// If this property is not set, the value will be automatically determined based on the mapped nodes.
        /// The <see cref="ActualDataMaximum"/> contains the determined value.
        /// </para>
        /// </remarks>
        public double DataMaximum
        {
            get
            {
                return (double)GetValue(DataMaximumProperty);
            }
            set
            {
                SetValue(DataMaximumProperty, value);
            }
        }

        private static void OnDataMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RangeMapper)d).OnDataMaximumChanged(e);
        }
        ///<summary>
        ///Invoked when the value of the DataMaximum property changes.
        ///</summary>
        ///<param name="e">The parameter is not used.</param>
        protected virtual void OnDataMaximumChanged(DependencyPropertyChangedEventArgs e)
        {
            if (Treemap != null)
            {
                List<ValueMapper> dependentMappers = new List<ValueMapper>();
                dependentMappers.Add(this);
                Treemap.UpdateMappings(dependentMappers);
            }
        }
        #endregion DataMaximum

        #region ActualDataMinimum
        ///<summary>
        ///Gets the actual value used for the minimum value when mapping a value to this mapper.
        ///</summary>
        /// <remarks>
        /// <para class="body">
        /// The <see cref="DataMinimum"/> sets the minimum value that will be used when determining the output
        /// from a mapped value. If this is not set, then the colors will be limited to the maximum and minimum
        /// values of the range on an per request basis. Only one range can exist at a time, so if this is not set
        /// and 3 nodes are mapped to this mapping, then there would be 3 ranges. If the range were not preset
        /// (meaning it would be automatically determined) then, the minimum would be the smallest value in the
        /// collection and the maximum would be the largest value in the collection.
        /// </para>
        /// </remarks>
        public double ActualDataMinimum
        {
            get { return _actualDataMinimum; }
            internal set { _actualDataMinimum = value; }
        }
        #endregion // ActualDataMinimum

        #region ActualDataMaximum
        ///<summary>
        ///Gets the actual value used for the maximum value when mapping a value to this mapper.
        ///</summary>
        ///<remarks>
        /// <para class="body">
        /// The <see cref="DataMaximum"/> sets the maximum value that will be used when determining the output
        /// from a mapped value. If this is not set, then the colors will be limited to the maximum and minimum
        /// values of the range on an per request basis. Only one range can exist at a time, so if this is not set
        /// and 3 nodes are mapped to this mapping, then there would be 3 ranges. If the range were not preset
        /// (meaning it would be automatically determined) then, the minimum would be the smallest value in the
        /// collection and the maximum would be the largest value in the collection.
        /// </para>
        /// </remarks>
        public double ActualDataMaximum
        {
            get { return _actualDataMaximum; }
            internal set { _actualDataMaximum = value; }
        }
        #endregion ActualDataMaximum

        internal override bool IsGroupMapping
        {
            get { return false; }
        }

        internal virtual double GetRelativeValue(double value)
        {
            double relativeValue = 0;

            // An explicit DataMinimum or DataMaximum wins; NaN means the bound is taken from the
            // data.
            double doubleMin = double.IsNaN(DataMinimum) ? ActualDataMinimum : DataMinimum;
            double doubleMax = double.IsNaN(DataMaximum) ? ActualDataMaximum : DataMaximum;

            // Reversed bounds are handled by measuring from the smaller one, so the result does
            // not flip.
            if (doubleMax > doubleMin)
            {
                // For example, a range of 0-10 and a value of 5 give 0.5.
                relativeValue = (value - doubleMin) / (doubleMax - doubleMin);
            }
            else if (doubleMin > doubleMax)
            {
                relativeValue = (value - doubleMax) / (doubleMin - doubleMax);
            }
            else
            {
                // The given amounts are equal, so just resize to the minimum.
                relativeValue = 0;
            }

            // Values outside the bounds are clamped to 0..1, so an explicit range narrower than
            // the data saturates at the From or To end.
            if (relativeValue < 0)
            {
                relativeValue = 0;
            }
            if (relativeValue > 1)
            {
                relativeValue = 1;
            }
            return relativeValue;
        }

        internal double GetRelativeValue(TreemapNodeInfo node)
        {
            double nodeValue = GetDoubleValue(node.DataContext);
            return GetRelativeValue(nodeValue);
        }

        /// <summary>
        /// This must run before the PrepareMapping pass, or the old range from the last pass would
        /// stay and widen the new one.
        /// </summary>
        internal override void ResetMappingValues()
        {
            ActualDataMinimum = double.MaxValue;
            ActualDataMaximum = double.MinValue;
        }

        internal override void PrepareMapping(TreemapNodeInfo nodeInfo)
        {
            // When both bounds are set explicitly, the data is not scanned at all.
            if (!double.IsNaN(DataMinimum) && !double.IsNaN(DataMaximum))
                return;

            if (nodeInfo.DataContext != null)
            {
                double dblValue = GetDoubleValue(nodeInfo.DataContext);
                // NaN values are skipped so they do not affect the range.
                if (!double.IsNaN(dblValue))
                {
                    UpdateDataRange(dblValue);
                }
            }
        }

        internal virtual void UpdateDataRange(double value)
        {
            // Each bound is widened only while it is not set explicitly, so one bound can be fixed
            // while the other follows the data.
            if (double.IsNaN(DataMinimum))
            {
                if (ActualDataMinimum > value)
                {
                    ActualDataMinimum = value;
                }
            }

            if (double.IsNaN(DataMaximum))
            {
                if (ActualDataMaximum < value)
                {
                    ActualDataMaximum = value;
                }
            }
        }

        #endregion // Properties	

        #region Methods

        internal override bool IsCustomMapper()
		{
			return true;
		}
		#endregion // Methods

	}
}
