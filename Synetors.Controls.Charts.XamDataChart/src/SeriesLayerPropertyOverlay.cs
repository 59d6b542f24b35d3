/*
 * An overlay that supplies a value for one named series property and reports changes to its own
 * settings. Each dependency property change callback goes through RaisePropertyChanged, which
 * marks the overlay dirty before raising PropertyChanged and PropertyUpdated. ResolveValue works
 * out the value to apply: it falls back to an alternate current value when needed and reuses the
 * last result when it is the same instance. It also lets ValueResolving handlers see and replace
 * the value in external form. The series dependency property's type drives the conversion between
 * internal and external forms.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.ComponentModel;

namespace Synetors.Controls.Charts
{
    [Widget]
    public class SeriesLayerPropertyOverlay : Freezable, INotifyPropertyChanged
    {
        /// <summary>
        /// Becomes true after the first change to Value and is never cleared in this class, so it
        /// separates "Value was assigned" from "Value is still the default null".
        /// </summary>
        private bool _hasValue = false;

        #region ctor
        public SeriesLayerPropertyOverlay()
        {
        }
        #endregion

        #region method overrides
        /// <summary>
        /// Creates a new instance of <see cref="SeriesLayerPropertyOverlay"/>.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable's cloning calls this and then copies dependency property values onto the
            // new instance, so plain properties such as IsInternalProperty, Replaces or
            // ProducedValue start at their defaults in the copy.
            SeriesLayerPropertyOverlay instance = new SeriesLayerPropertyOverlay();
            return instance;
        }
        #endregion

        #region Properties

        #region Public Properties

        #region IsSourceOverlay

        /// <summary>
        /// Identifies the IsSourceOverlay dependency property
        /// </summary>
        public static readonly DependencyProperty IsSourceOverlayProperty = DependencyProperty.Register("IsSourceOverlay", typeof(bool), typeof(SeriesLayerPropertyOverlay), new PropertyMetadata(false, (dObj, e) =>
        {
            (dObj as SeriesLayerPropertyOverlay).RaisePropertyChanged("IsSourceOverlay", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// Must match the name passed to Register and to RaisePropertyChanged above, because
        /// listeners of PropertyChanged and PropertyUpdated receive these strings.
        /// </summary>
        internal const string IsSourceOverlayPropertyName = "IsSourceOverlay";

        /// <summary>
        /// Gets or sets whether this is a [property] value overlay onto the series [property] value.
        /// </summary>
        public bool IsSourceOverlay
        {
            get { return (bool)GetValue(SeriesLayerPropertyOverlay.IsSourceOverlayProperty); }
            set { SetValue(SeriesLayerPropertyOverlay.IsSourceOverlayProperty, value); }
        }

        #endregion // IsSourceOverlay

        #region IsAlwaysApplied

        /// <summary>
        /// Identifies the IsAlwaysApplied dependency property
        /// </summary>
        public static readonly DependencyProperty IsAlwaysAppliedProperty = DependencyProperty.Register("IsAlwaysApplied", typeof(bool), typeof(SeriesLayerPropertyOverlay), new PropertyMetadata(false, (dObj, e) =>
        {
            (dObj as SeriesLayerPropertyOverlay).RaisePropertyChanged("IsAlwaysApplied", e.OldValue, e.NewValue);
        }));

        internal const string IsAlwaysAppliedPropertyName = "IsAlwaysApplied";

        /// <summary>
        /// Gets or sets whether this overlay is always applied.
        /// </summary>
        public bool IsAlwaysApplied
        {
            get { return (bool)GetValue(SeriesLayerPropertyOverlay.IsAlwaysAppliedProperty); }
            set { SetValue(SeriesLayerPropertyOverlay.IsAlwaysAppliedProperty, value); }
        }

        #endregion // IsAlwaysApplied

        #region InternalPropertyName

        /// <summary>
        /// Gets the name of the current internal target property.
        /// </summary>
        public string InternalPropertyName
        {
            // When IsInternalProperty is false, PropertyName is treated as the external name and
            // mapped through Series.ToInternalPropertyName; otherwise it is already the internal
            // name. ToInternal and ToExternal use the result to look up the series dependency
            // property.
            get
            {
                if (!IsInternalProperty)
                    return Series.ToInternalPropertyName(PropertyName);
                return PropertyName;
            }
        }
        #endregion // InternalPropertyName

        #region PropertyName

        /// <summary>
        /// Identifies the PropertyName dependency property
        /// </summary>
        public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register("PropertyName", typeof(string), typeof(SeriesLayerPropertyOverlay), new PropertyMetadata(null, (dObj, e) =>
        {
            (dObj as SeriesLayerPropertyOverlay).RaisePropertyChanged("PropertyName", e.OldValue, e.NewValue);
        }));

        internal const string PropertyNamePropertyName = "PropertyName";

        /// <summary>
        /// Gets or sets the name of the target property to receive the overlaid [property] value.
        /// </summary>
        public string PropertyName
        {
            get { return (string)GetValue(SeriesLayerPropertyOverlay.PropertyNameProperty); }
            set { SetValue(SeriesLayerPropertyOverlay.PropertyNameProperty, value); }
        }

        #endregion // PropertyName

        #region CurrentValuePropertyName
        /// <summary>
        /// Identifies the CurrentValuePropertyName dependency property
        /// </summary>
        public static readonly DependencyProperty CurrentValuePropertyNameProperty = DependencyProperty.Register("CurrentValuePropertyName", typeof(string), typeof(SeriesLayerPropertyOverlay), new PropertyMetadata(null, (dObj, e) =>
        {
            (dObj as SeriesLayerPropertyOverlay).RaisePropertyChanged("CurrentValuePropertyName", e.OldValue, e.NewValue);
        }));

        /// <summary>
        /// The setting itself is only checked against null in ResolveValue; any non-null name
        /// allows the alternate current value to be used.
        /// </summary>
        internal const string CurrentValuePropertyNamePropertyName = "CurrentValuePropertyName";

        /// <summary>
        /// Gets or sets the name of the series property whose value to use for the [property]
        /// when a [others] are not specified.
        /// </summary>
        public string CurrentValuePropertyName
        {
            get { return (string)GetValue(SeriesLayerPropertyOverlay.CurrentValuePropertyNameProperty); }
            set { SetValue(SeriesLayerPropertyOverlay.CurrentValuePropertyNameProperty, value); }
        }

        #endregion // CurrentValuePropertyName

        #region Value

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyUpdatedEventHandler PropertyUpdated;

        /// <summary>
        /// Every dependency property callback in this class ends up here, so adding a property
        /// means routing its callback through this method to keep the dirty flag and both events in
        /// step.
        /// </summary>
        private void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            // Runs first so CheckDirty and _hasValue are already updated when event handlers run.
            this.PropertyUpdatedOverride(propertyName, oldValue, newValue);
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            // Unlike PropertyChanged, this event also carries the old and new values.
            if (this.PropertyUpdated != null)
                this.PropertyUpdated(this, new PropertyUpdatedEventArgs(propertyName, oldValue, newValue));
        }


        /// <summary>
        /// Identifies the Value dependency property
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(SeriesLayerPropertyOverlay), new PropertyMetadata(
            (dObj, e) =>
            {
                (dObj as SeriesLayerPropertyOverlay).RaisePropertyChanged("Value", e.OldValue, e.NewValue);
            }));

        internal bool FromEternal { get; set; }
        internal SeriesLayerPropertyOverlay Replaces { get; set; }
        internal bool IsInternalProperty { get; set; }
        /// <summary>
        /// PropertyUpdatedOverride compares against this constant, so it must stay equal to the
        /// string the Value callback passes.
        /// </summary>
        internal const string ValuePropertyName = "Value";
        /// <summary>
        /// Gets or sets the value to use for the [property]
        /// </summary>
        public object Value
        {
            get { return GetValue(SeriesLayerPropertyOverlay.ValueProperty); }
            set { SetValue(SeriesLayerPropertyOverlay.ValueProperty, value); }
        }

        #endregion // Value

        protected bool CheckDirty { get; set; }
        private void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            // Set on any property change, including Value; this class only ever sets it to true.
            CheckDirty = true;

            if(propertyName == SeriesLayerPropertyOverlay.ValuePropertyName)
                _hasValue = true;
        }
        #endregion

        #endregion

        internal object UnderlyingValue { get; set; }
        internal object ProducedValue { get; set; }
        /// <summary>
        /// The result is stored in ProducedValue and is returned without conversion or events on a
        /// later call if the chosen value is that same non-null instance.
        /// </summary>
        internal object ResolveValue(object currentValue, object alternateCurrentValue, Series seriesContext)
        {
            // Keeps the caller's original value before the alternate substitution below can
            // replace it.
            UnderlyingValue = currentValue;
            var value = this.Value;
            // The fallback applies only when there is no current value and a
            // CurrentValuePropertyName is set. If Value is also null, the alternate becomes the
            // candidate value. For example, currentValue null, Value null and alternate X give X.
            if (currentValue == null && this.CurrentValuePropertyName != null)
            {
                currentValue = alternateCurrentValue;
                if (this.Value == null)
                    value = alternateCurrentValue;
            }

            // On object operands == is reference equality, so a boxed number or enum that equals
            // the previous result but is a new box does not take this shortcut.
            if (value == ProducedValue && ProducedValue != null)
            {
                return value;
            }

            if (this.ValueResolving != null)
            {
                // The initializer goes through the Value setter, so ValueChanged is already true
                // here. ToExternal resets it, which makes a later assignment by a handler
                // detectable.
                var resolvingArgs = new SeriesLayerPropertyOverlayValueResolvingEventArgs() { Value = value };
                if (!IsInternalProperty)
                {
                    // Handlers see the value converted to the type of the series dependency
                    // property in external form. If that property is not found, the value passes
                    // unchanged and ValueChanged stays true.
                    ToExternal(resolvingArgs, seriesContext);
                    value = resolvingArgs.Value;
                }
                this.ValueResolving(this, resolvingArgs);
                // Converts a handler-supplied value back into internal form only when the property
                // is external. For an internal property, the value set by the initializer is taken
                // as is.
                if (resolvingArgs.ValueChanged)
                {
                    if (!IsInternalProperty)
                    {
                        ToInternal(resolvingArgs, seriesContext);
                    }
                    value = resolvingArgs.Value;
                }
            }
            else if (!IsInternalProperty)
                value = ToInternalValue(value, seriesContext);

            // Cached for the identity check at the top of the next call.
            ProducedValue = value;
            return value;
        }

        private void ToInternal(SeriesLayerPropertyOverlayValueResolvingEventArgs args, Series seriesContext)
        {
            // When the series has no dependency property with this name, the args are left
            // untouched, including ValueChanged.
            var dp = seriesContext.GetSeriesDP(InternalPropertyName);
            if (dp == null)
                return;
            // The dependency property's declared type drives the conversion.
            var result = PlatformAPIHelper.InternalizePropertyValue(dp.PropertyType, args.Value);
            args.Value = result;
            // Cleared so that assigning args.Value above does not count as a handler change.
            args.ValueChanged = false;
        }
        private object ToInternalValue(object value, Series seriesContext)
        {
            var dp = seriesContext.GetSeriesDP(InternalPropertyName);
            // Falls back to the unconverted value when the series has no matching dependency
            // property.
            if (dp == null)
                return value;
            value = PlatformAPIHelper.InternalizePropertyValue(dp.PropertyType, value);
            return value;
        }
        private void ToExternal(SeriesLayerPropertyOverlayValueResolvingEventArgs args, Series seriesContext)
        {
            var dp = seriesContext.GetSeriesDP(InternalPropertyName);
            if (dp == null)
                return;
            var result = PlatformAPIHelper.ExternalizePropertyValue(dp.PropertyType, args.Value);
            args.Value = result;
            // Reset so ResolveValue can tell whether a ValueResolving handler replaced the
            // externalized value.
            args.ValueChanged = false;
        }
        private object ToExternalValue(object value, Series seriesContext)
        {
            var dp = seriesContext.GetSeriesDP(InternalPropertyName);
            if (dp == null)
                return value;
            value = PlatformAPIHelper.ExternalizePropertyValue(dp.PropertyType, value);
            return value;
        }

        /// <summary>
        /// Raised from ResolveValue only when the identity shortcut does not apply. Handlers
        /// replace the value by assigning SeriesLayerPropertyOverlayValueResolvingEventArgs.Value.
        /// </summary>
        public event SeriesLayerPropertyOverlayValueResolvingEventHandler ValueResolving;
    }
}
