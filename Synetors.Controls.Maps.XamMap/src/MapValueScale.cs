using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Media.Animation;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A class derived from <see cref="ValueScale"/> used for scaling <see cref="MapElement.Value"/>
    /// using the distribution of the values.  This scale is primarily used
    /// to get color scaling of <see cref="MapElement"/>.
    /// </summary>
    /// <seealso cref="LinearScale"/>
    /// <seealso cref="LogarithmicScale"/>
    /// <seealso cref="ValueBrushScale"/>
    /// <seealso cref="ValueScale"/>
    public sealed class DistributionScale : ValueScale
    {
        private bool _ignoreValueStopCountChanged = false;

        /// <summary>
        /// Called when the <see cref="ValueScale.MinimumValue"/> property
        /// is changed.  This scale ignores the change.
        /// </summary>
        /// <param name="e">Property change event parameters</param>
        protected override void OnMinimumValueChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Called when the <see cref="ValueScale.MaximumValue"/> property
        /// is changed.  This scale ignores the change.
        /// </summary>
        /// <param name="e">Property change event parameters</param>
        protected override void OnMaximumValueChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Called when the number of value stops changes.  Automatically
        /// calls <see cref="DoAutoRange()"/> so we can recalculat the
        /// value stops.
        /// </summary>
        /// <param name="e">Property change event parameters</param>
        protected override void OnValueStopCountChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only a count set directly recomputes the stops; a count set while syncing from
            // ValueStops is ignored.
            if (!this._ignoreValueStopCountChanged)
            {

                // Without a layer there are no element values to distribute.
                if (this.Layer != null)
                {
                    this.DoAutoRange();
                }
            }
        }

        protected override void OnValueStopsChanged(DependencyPropertyChangedEventArgs e)
        {
            // ValueStopCount is kept in step with the supplied stops, but the flag stops that
            // change from running DoAutoRange, which would replace the stops that were just
            // assigned.
            this._ignoreValueStopCountChanged = true;
            this.ValueStopCount = this.ValueStops != null ? this.ValueStops.Count : 0;
            this._ignoreValueStopCountChanged = false;
            this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
        }

        internal override double GetUnscaledValue(double v)
        {
            // v is clamped to 0..1 first, so 1.0 selects the last stop (index Count-1) and
            // anything below 0 selects the first; with 5 stops, v=0.6 gives floor(0.6*4)=2.
            int index = (int)Math.Floor(MathUtil.Clamp(v, 0.0, 1.0) * (this.ValueStops.Count - 1));
            return this.ValueStops[index];
        }

        internal override double GetScaledValue(double v)
        {
            if (double.IsNaN(v) ||
                double.IsInfinity(v))
            {
                return v;
            }

            // At most two stops leave a single bucket, so every value maps to 0; this also keeps
            // the divisor ValueStopCount-2 below from reaching zero.
            if (this.ValueStops == null || this.ValueStopCount <= 2)
            {
                return 0;
            }

            int valueIndex = ArrayUtil.InsertionIndex(this.ValueStops, v);

            if (valueIndex >= this.ValueStops.Count)
            {
                return 1;
            }

            if (valueIndex <= 0)
            {
                return 0;
            }

            // A value strictly below the stop found belongs to the bucket that starts at the
            // previous stop, and a value on the last stop is folded into the final bucket, so
            // valueIndex ends in 0..Count-2.
            if (valueIndex > 0 && v < this.ValueStops[valueIndex] ||
                valueIndex == this.ValueStops.Count - 1)
            {
                valueIndex--;
            }

            // Buckets 0..Count-2 are spread evenly over 0..1; with stops 0,10,20,30,40, v=25 lands
            // in bucket 2 and scales to 2/3, about 0.667.
            return (double)valueIndex / (double)(this.ValueStopCount - 2);
        }

        internal override Brush GetScaledBrush(double v, BrushCollection brushes)
        {
            Brush brush = null;

            if (brushes == null || this.ValueStops == null || this.ValueStops.Count < 2)
            {
                return null;
            }

            // With more stops than brushes, the stops cannot each own a brush, so the brush is
            // picked by scaled position instead of by bucket.
            if (this.ValueStops.Count > brushes.Count)
            {
                brush = brushes[this.GetScaledValue(v) * (brushes.Count - 1)];
            }
            else
            {
                // reversed logic here because equals is on the low side
                int valueIndex = ArrayUtil.InsertionIndex(this.ValueStops, v);
                // Clamping keeps the index valid for ValueStops when v lies beyond either end.
                valueIndex = Math.Max(0, Math.Min(valueIndex, this.ValueStops.Count - 1));
                if (valueIndex > 0 && v < this.ValueStops[valueIndex])
                {
                    valueIndex--;
                }
                // The modulo wraps the bucket index, so with fewer stops than brushes only the
                // first brushes are used.
                brush = brushes[valueIndex % brushes.Count];
            }
            return brush;
        }

        /// <summary>
        /// Determines a good minimum and maximum value for the scale so that
        /// all of the <see cref="MapElement"/> are displayed nicely using
        /// the scale.
        /// </summary>
        /// <returns>Whether the auto range was successful.</returns>
        public override bool DoAutoRange()
        {
            MapLayer layer = this.Layer;

            if (this.IsAutoRange && layer != null)
            {
                List<double> values = new List<double>();
                List<double> distinctValues = new List<double>();
                List<int> distinctValueCounts = new List<int>();

                foreach (MapElement element in layer.Elements)
                {
                    double d = element.Value;

                    // NaN and infinite values are left out so they cannot become stops or the
                    // range ends.
                    if (!double.IsNaN(d) && !double.IsInfinity(d))
                    {
                        values.Add(d);
                    }
                }

                // if no items, don't auto range
                if (values.Count == 0)
                {
                    // With no usable values the current stops and range are left as they are.
                    return false;
                }

                values.Sort();
                double minimumValue = values.First();
                double maximumValue = values.Last();
                distinctValues.Add(values[0]);
                distinctValueCounts.Add(1);

                for (int i = 1; i < values.Count; i++)
                {
                    // Values are sorted, so equal values are adjacent and comparing against the
                    // last distinct value is enough to group them.
                    if (values[i] == distinctValues.Last())
                    {
                        distinctValueCounts[distinctValues.Count - 1]++;
                    }
                    else
                    {
                        distinctValues.Add(values[i]);
                        distinctValueCounts.Add(1);
                    }
                }

                // if no range, return false
                if (distinctValueCounts.Count == 1)
                {
                    // A single distinct value gives no spread to divide, so the existing stops are
                    // kept.
                    return false;
                }

                // accumluate value counts
                for (int i = 1; i < distinctValueCounts.Count; i++)
                {
                    // Turns per-value counts into running totals, so each entry is how many values
                    // are at or below that distinct value; the last entry equals values.Count.
                    distinctValueCounts[i] += distinctValueCounts[i - 1];
                }

                // recalculate value stops
                DoubleCollection valueStops = new DoubleCollection();
                int steps = this.ValueStopCount - 1;
                // The first and last stops are always the data minimum and maximum; only the inner
                // stops follow the distribution.
                valueStops.Add(distinctValues[0]);

                for (int i = 1; i < steps; i++)
                {
                    double percent = i / (double)steps;
                    // Target cumulative count for this quantile. For values 1,1,2,3,3,3 the
                    // running counts are 2,3,6; with three stops (steps 2) the middle target is
                    // 2+0.5*(6-2)=4, which first falls within value 3, giving stops 1,3,3.
                    double value = distinctValueCounts[0] + percent * (distinctValueCounts.Last() - distinctValueCounts.First());
                    value = Math.Round(value);
                    int index = ArrayUtil.InsertionIndex(distinctValueCounts, (int)value);
                    valueStops.Add(distinctValues[index]);
                }

                valueStops.Add(maximumValue);

                if (minimumValue != maximumValue)
                {
                    // The ignore flags keep the individual property change handlers from reacting
                    // while the three values are set together, so listeners get the single
                    // notification raised below once the scale is consistent.
                    this.ignoreMinimumValueChanged = true;
                    this.ignoreMaximumValueChanged = true;
                    this.ignoreValueStopsChanged = true;
                    this.MinimumValue = minimumValue;
                    this.MaximumValue = maximumValue;
                    this.ValueStops = valueStops;
                    this.ignoreMinimumValueChanged = false;
                    this.ignoreMaximumValueChanged = false;
                    this.ignoreValueStopsChanged = false;

                    this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A class derived from <see cref="ValueScale"/> used for scaling <see cref="MapElement.Value"/>
    /// using a linear mapping.  This scale is primarily used
    /// to get color scaling of <see cref="MapElement"/>.
    /// </summary>
    /// <remarks>
    /// The <see cref="ValueScale.MinimumValue"/> is mapped to 0, the <see cref="ValueScale.MaximumValue"/>
    /// is mapped to 1, and values in between are mapped linearly from 0 to 1.
    /// </remarks>
    /// <seealso cref="DistributionScale"/>
    /// <seealso cref="LogarithmicScale"/>
    /// <seealso cref="ValueBrushScale"/>
    /// <seealso cref="ValueScale"/>
    public sealed class LinearScale : ValueScale
    {
        internal override double GetUnscaledValue(double v)
        {
            double range = this.MaximumValue - this.MinimumValue;
            double unscaled_value = this.MinimumValue + v * range;
            // The result is clamped, so v outside 0..1 returns the range ends.
            return MathUtil.Clamp(unscaled_value, this.MinimumValue, this.MaximumValue);
        }

        internal override double GetScaledValue(double v)
        {
            double range = this.MaximumValue - this.MinimumValue;

            if (double.IsNaN(v) ||
                double.IsInfinity(v))
            {
                return v;
            }

            // Values at or beyond MinimumValue and MaximumValue map to 0 and 1; for a range of
            // 0..200, v=50 gives 0.25.
            return MathUtil.Clamp((v - this.MinimumValue) / range, 0, 1);
        }

        internal override Brush GetScaledBrush(double v, BrushCollection brushes)
        {
            // The 0..1 position is scaled onto brush positions 0..Count-1.
            return brushes[this.GetScaledValue(v) * (brushes.Count - 1)];
        }

        protected override void OnValueStopsChanged(DependencyPropertyChangedEventArgs e)
        {
            this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
        }

        protected override void OnValueStopCountChanged(DependencyPropertyChangedEventArgs e)
        {
            this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
        }

        /// <summary>
        /// Determines a good minimum and maximum value for the scale so that
        /// all of the <see cref="MapElement"/> are displayed nicely using
        /// the scale.
        /// </summary>
        /// <returns>Whether the auto range was successful.</returns>
        public override bool DoAutoRange()
        {
            MapLayer l = this.Layer;

            if (l == null || !this.IsAutoRange)
            {
                return false;
            }

            // Starting at opposite infinities lets the first finite value set both ends.
            double minimum_value = double.PositiveInfinity;
            double maximum_value = double.NegativeInfinity;

            foreach (MapElement element in l.Elements)
            {
                double d = element.Value;

                if (!double.IsNaN(d) && !double.IsInfinity(d))
                {
                    minimum_value = Math.Min(minimum_value, d);
                    maximum_value = Math.Max(maximum_value, d);
                }
            }

            // Both ends stay infinite only when no element had a finite value.
            if (!double.IsInfinity(minimum_value) && !double.IsInfinity(maximum_value))
            {
                if (minimum_value != maximum_value)
                {
                    // Nothing is set or raised when the data range matches the current one, and
                    // the method then returns false.
                    if (minimum_value != this.MinimumValue || maximum_value != this.MaximumValue)
                    {
                        this.ignoreMinimumValueChanged = true;
                        this.ignoreMaximumValueChanged = true;
                        this.MinimumValue = minimum_value;
                        this.MaximumValue = maximum_value;
                        this.ignoreMinimumValueChanged = false;
                        this.ignoreMaximumValueChanged = false;

                        this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A class derived from <see cref="ValueScale"/> used for scaling <see cref="MapElement.Value"/>
    /// using a logarithmic mapping.  This scale is primarily used
    /// to get color scaling of <see cref="MapElement"/>.
    /// </summary>
    /// <remarks>
    /// The <see cref="ValueScale.MinimumValue"/> is mapped to 0, the <see cref="ValueScale.MaximumValue"/>
    /// is mapped to 1, and values in between are mapped logarithmically from 0 to 1.
    /// </remarks>
    /// <seealso cref="DistributionScale"/>
    /// <seealso cref="LinearScale"/>
    /// <seealso cref="ValueBrushScale"/>
    /// <seealso cref="ValueScale"/>
    public sealed class LogarithmicScale : ValueScale
    {
        /// <summary>
        /// Identifies the <see cref="Base"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BaseProperty = DependencyProperty.Register("Base", typeof(double), typeof(ValueScale), new PropertyMetadata(10.0d, OnBaseChanged));

        private double logBase;

        /// <summary>
        /// Constructs a logarithmic scale.
        /// </summary>
        public LogarithmicScale()
        {
            // The default base does not raise OnBaseChanged, so logBase must be computed here; the
            // flags keep the initial 1..10 range from being treated as a user change.
            this.ignoreMinimumValueChanged = true;
            this.ignoreMaximumValueChanged = true;
            this.MinimumValue = 1.0;
            this.MaximumValue = 10.0;
            // logBase caches Math.Log(Base) and must be updated whenever Base changes.
            this.logBase = Math.Log(this.Base);
            this.ignoreMinimumValueChanged = false;
            this.ignoreMaximumValueChanged = false;
        }

        /// <summary>
        /// Determines the base used in logarithmic scaling.  The default is 10.
        /// </summary>
        public double Base
        {
            get
            {
                return (double)this.GetValue(LogarithmicScale.BaseProperty);
            }
            set
            {
                this.SetValue(LogarithmicScale.BaseProperty, value);
            }
        }

        /// <summary>
        /// Called on dependency property changed
        /// </summary>
        /// <param name="d">Object data was changed</param>
        /// <param name="e">Arguments for data changed event</param>
        private static void OnBaseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            double v = (double)e.NewValue;

            // A base at or below 1 would make logBase zero or negative, and NaN or +infinity gives
            // no usable logarithm, so such values are rejected by restoring the old base.
            if (double.IsNaN(v) || double.IsPositiveInfinity(v) || v <= 1.0)
            {
                (d as LogarithmicScale).Base = (double)e.OldValue;
                return;
            }

            (d as LogarithmicScale).logBase = Math.Log(v);
            (d as LogarithmicScale).OnMapScaleChanged(new MapValueScaleChangedEventArgs());
        }

        internal override double GetUnscaledValue(double v)
        {
            // Inverse of GetScaledValue: (Base^v - 1)/(Base - 1) gives the fraction of the range,
            // so v=0 gives MinimumValue and v=1 gives MaximumValue.
            double f = (Math.Pow(Math.E, v * this.logBase) - 1.0) / (this.Base - 1.0);
            return this.MinimumValue + f * (this.MaximumValue - this.MinimumValue);
        }

        internal override double GetScaledValue(double v)
        {
            if (double.IsNaN(v) ||
                double.IsInfinity(v))
            {
                return v;
            }

            // The position within the range is clamped to 0..1 before the logarithm, so values
            // outside the range map to 0 or 1.
            double f = MathUtil.Clamp((v - this.MinimumValue) / (this.MaximumValue - this.MinimumValue), 0, 1);

            // log(1+(Base-1)f)/log(Base) maps f=0 to 0 and f=1 to 1 while stretching the low end;
            // with base 10, f=0.5 gives log10(5.5), about 0.740.
            return MathUtil.Clamp(Math.Log(1.0 + (this.Base - 1.0) * f) / this.logBase, 0, 1);
        }

        internal override Brush GetScaledBrush(double v, BrushCollection brushes)
        {
            return brushes[this.GetScaledValue(v) * (brushes.Count - 1)];
        }

        protected override void OnValueStopsChanged(DependencyPropertyChangedEventArgs e)
        {
            this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
        }

        protected override void OnValueStopCountChanged(DependencyPropertyChangedEventArgs e)
        {
            this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
        }

        /// <summary>
        /// Determines a good minimum and maximum value for the scale so that
        /// all of the <see cref="MapElement"/> are displayed nicely using
        /// the scale.
        /// </summary>
        /// <returns>Whether the auto range was successful.</returns>
        public override bool DoAutoRange()
        {
            MapLayer l = this.Layer;

            if (l == null || !this.IsAutoRange)
            {
                return false;
            }

            double minimum_value = double.PositiveInfinity;
            double maximum_value = double.NegativeInfinity;

            foreach (MapElement element in l.Elements)
            {
                double d = element.Value;

                if (!double.IsNaN(d) && !double.IsInfinity(d))
                {
                    minimum_value = Math.Min(minimum_value, d);
                    maximum_value = Math.Max(maximum_value, d);
                }
            }

            if (!double.IsInfinity(minimum_value) && !double.IsInfinity(maximum_value))
            {
                if (minimum_value != maximum_value)
                {
                    if (minimum_value != this.MinimumValue || maximum_value != this.MaximumValue)
                    {
                        this.ignoreMinimumValueChanged = true;
                        this.ignoreMaximumValueChanged = true;
                        this.MinimumValue = minimum_value;
                        this.MaximumValue = maximum_value;
                        this.ignoreMinimumValueChanged = false;
                        this.ignoreMaximumValueChanged = false;

                        this.OnMapScaleChanged(new MapValueScaleChangedEventArgs());
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
