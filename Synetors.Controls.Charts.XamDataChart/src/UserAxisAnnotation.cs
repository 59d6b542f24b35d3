/*
 * A chart annotation anchored to one axis: it holds the target axis either as a direct reference
 * or as a matcher that picks an axis out of a SeriesViewer, plus a numeric Value for where it
 * sits. When the target axis changes, the annotation moves its PropertyUpdated handler from the
 * old axis to the new one, and it clears its own reference once that axis reports it has left its
 * viewer. EnsureMatcher turns a matcher into a concrete axis only when no axis is set yet.
 * FromJsonProps and ToJsonHelper carry the matcher and Value through the JSON description, writing
 * each key only when it has a value.
 */
namespace Synetors.Controls.Charts
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Effects;
    using Synetors.Controls.Charts.Util;

    [System.Runtime.CompilerServices.WidgetAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class UserAxisAnnotation : UserBaseAnnotation
    {
        #region Members
        /// <summary>
        /// These strings match the names the dependency property callbacks pass to
        /// RaisePropertyChanged, so a rename has to change both places together.
        /// </summary>
        internal const string TargetAxisPropertyName = "TargetAxis";
        internal const string TargetAxisMatcherPropertyName = "TargetAxisMatcher";
        internal const string ValuePropertyName = "Value";
        #endregion 

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UserAxisAnnotation"/> class.
        /// </summary>
        public UserAxisAnnotation()
        {
            // Tells shared annotation code that this instance targets an axis rather than another
            // kind of target.
            this.DataTarget = UserAnnotationTarget.Axis;
        }
        #endregion
        #region Overrides
        /// <summary>
        /// When implemented in a derived class, creates a new instance of the <see cref="T:System.Windows.Freezable"/> derived class.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning starts from a fresh instance, so the constructor's DataTarget
            // setting carries over to the copy.
            return new UserAxisAnnotation();
        }

        /// <summary>
        /// Provides behavior after the property changed has been process and event is ready to be raised.
        /// </summary>
        /// <param name="propertyName">The name of the updated property.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected override void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            // The base handling runs first so the annotation's general update logic sees every
            // change before the axis subscription is adjusted.
            base.PropertyUpdatedOverride(propertyName, oldValue, newValue);

            // Only a TargetAxis change moves the subscription. A TargetAxisMatcher change does
            // not, because the handler is tied to the concrete axis.
            if (propertyName == UserAxisAnnotation.TargetAxisPropertyName)
            {
                // Detaching from the old axis stops its later updates from clearing or touching an
                // annotation that no longer points at it.
                if (oldValue != null)
                {
                    (oldValue as Axis).PropertyUpdated -= new PropertyUpdatedEventHandler(this.Axis_PropertyUpdated);
                }

                // A null new value leaves the annotation with no subscription until another axis
                // is assigned.
                if (newValue != null)
                {
                    (newValue as Axis).PropertyUpdated += new PropertyUpdatedEventHandler(this.Axis_PropertyUpdated);
                }
            }
        }
        /// <summary>
        /// Watches the current target axis. When its SeriesViewer becomes null, the axis has left
        /// its chart, so the reference is dropped. Setting TargetAxis to null then runs the
        /// unsubscribe path in PropertyUpdatedOverride.
        /// </summary>
        [System.Runtime.CompilerServices.WeakAttribute()]
        private void Axis_PropertyUpdated(object sender, PropertyUpdatedEventArgs e)
        {
            string propName = e.PropertyName;
            if (propName == "SeriesViewer" && e.NewValue == null)
            {
                // After this, TargetAxis is null, so a later EnsureMatcher call with a matcher set
                // can resolve a new axis.
                this.TargetAxis = null;
            }
        }
        #endregion
        #region Methods

        internal override void FromJsonProps(Synetors.Controls.Description.JsonDictionaryObject obj)
        {
            base.FromJsonProps(obj);
            // The key is read only when it holds a nested object, so a missing key or a scalar
            // value leaves TargetAxisMatcher unchanged.
            if (obj.ContainsKey("targetAxisMatcher") && obj["targetAxisMatcher"] is Synetors.Controls.Description.JsonDictionaryObject)
            {
                this.TargetAxisMatcher = AxisMatcher.FromJsonHelper((Synetors.Controls.Description.JsonDictionaryObject)obj["targetAxisMatcher"]);
            }
            // An absent or non-numeric "value" keeps the current Value, which defaults to NaN.
            if (obj.HasNumber("value"))
            {
                this.Value = obj.GetNumber("value");
            }
        }

        /// <summary>
        /// A set matcher is written in preference to a direct axis. With only TargetAxis set, the
        /// axis supplies a matcher through ResolveValidMatcher. With neither set, no
        /// "targetAxisMatcher" key is written.
        /// </summary>
        internal override Synetors.Controls.Description.JsonDictionaryObject ToJsonHelper()
        {
            Synetors.Controls.Description.JsonDictionaryObject o = base.ToJsonHelper();
            AxisMatcher matcher = null;
            if (this.TargetAxisMatcher == null && this.TargetAxis != null)
            {
                matcher = this.TargetAxis.ResolveValidMatcher();
            }
            else if (this.TargetAxisMatcher != null)
            {
                matcher = this.TargetAxisMatcher;
            }
            // ResolveValidMatcher may return null, in which case the key is omitted.
            if (matcher != null)
            {
                Synetors.Controls.Description.JsonDictionaryObject axisMatcherObj = matcher.ToJsonHelper();
                o["targetAxisMatcher"] = axisMatcherObj;
            }

            // NaN marks an unset Value and is left out. For example, Value 5 writes "value": 5,
            // while the default NaN writes nothing.
            if (!double.IsNaN(this.Value))
            {
                o["value"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = Synetors.Controls.Description.JsonDictionaryValueType.Number, Value = this.Value };
            }

            return o;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Identifies the <see cref="TargetAxis"/> dependency property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TargetAxisProperty = System.Windows.DependencyProperty.Register("TargetAxis", typeof(Axis), typeof(UserAxisAnnotation),
                    new PropertyMetadata(null,
                        (sender, e) =>
                        {
                            (sender as UserAxisAnnotation).RaisePropertyChanged("TargetAxis", e.OldValue, e.NewValue);
                        }));


        
        /// <summary>
        /// A direct reference to the target axis. Assigning it moves the PropertyUpdated
        /// subscription to the new axis.
        /// </summary>
        [System.Runtime.CompilerServices.WFSuppressWidgetMemberAttribute()]
        [System.Runtime.CompilerServices.JSSuppressWidgetMemberAttribute()]
        [System.Runtime.CompilerServices.JsonAPITreatAsRefAttribute()]
        [System.Runtime.CompilerServices.TSWidgetNameBindingAttribute("bindAxes:axes:Ig*AxisComponent")]
        public Axis TargetAxis
        {
            get
            {
                return (Axis)GetValue(UserAxisAnnotation.TargetAxisProperty);
            }
            set
            {
                SetValue(UserAxisAnnotation.TargetAxisProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="TargetAxisMatcher"/> dependency property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TargetAxisMatcherProperty = System.Windows.DependencyProperty.Register("TargetAxisMatcher", typeof(AxisMatcher), typeof(UserPointAnnotation),
                    new PropertyMetadata(null,
                        (sender, e) =>
                        {
                            (sender as UserAxisAnnotation).RaisePropertyChanged("TargetAxisMatcher", e.OldValue, e.NewValue);
                        }));

        /// <summary>
        /// Gets or sets a matcher to use to find an axis in a target SeriesViewer, if TargetAxis is not set as a direct object reference.
        /// </summary>
        /// <seealso cref="UserAxisAnnotation.TargetAxisProperty"/>
        public AxisMatcher TargetAxisMatcher
        {
            get
            {
                return (AxisMatcher)GetValue(UserAxisAnnotation.TargetAxisMatcherProperty);
            }
            set
            {
                SetValue(UserAxisAnnotation.TargetAxisMatcherProperty, value);
            }
        }

        /// <summary>
        /// Runs against a viewer to resolve TargetAxisMatcher, but only when no direct axis is
        /// already assigned. An existing TargetAxis always takes precedence.
        /// </summary>
        internal override void EnsureMatcher(SeriesViewer target)
        {
            if (this.TargetAxisMatcher != null && this.TargetAxis == null)
            {
                Axis[] matches = AxisMatcherHelper.FindMatches(target, this.TargetAxisMatcher);
                // Null or empty results leave TargetAxis null, so the annotation stays unresolved.
                if (matches != null&&matches.Length > 0)
                {
                    // When several axes match, the first one returned is used.
                    this.TargetAxis = matches[0];
                }
            }
        }

        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ValueProperty = System.Windows.DependencyProperty.Register("Value", typeof(double), typeof(UserAxisAnnotation),
                    new PropertyMetadata(double.NaN,
                        (sender, e) =>
                        {
                            (sender as UserAxisAnnotation).RaisePropertyChanged("Value", e.OldValue, e.NewValue);
                        }));

        /// <summary>
        /// Gets or sets the value defining where the annotation will be placed.
        /// </summary>
        [System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(double.NaN)]
        public double Value
        {
            // The default of NaN means the placement is unset. ToJsonHelper also skips this value
            // while it is NaN.
            get
            {
                return (double)GetValue(UserAxisAnnotation.ValueProperty);
            }
            set
            {
                SetValue(UserAxisAnnotation.ValueProperty, value);
            }
        }



        #endregion
    }
}
