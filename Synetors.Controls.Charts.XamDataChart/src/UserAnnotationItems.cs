/*
 * Holds one user annotation for an owning UserAnnotationLayer, together with the chart objects
 * built for it: slice, strip and callout layers, their data contexts and an axis annotation.
 * Assigning UserAnnotation moves the PropertyChanged subscription from the old annotation to the
 * new one. Each later property change reruns UpdateAxisAnnotation, which copies the value, label
 * text, brushes and badge settings onto the AxisAnnotation. The owner supplies the layer ID, the
 * default brushes and brush resolution. Until AxisAnnotation is assigned, updates do nothing.
 */
using System.Windows;

namespace Synetors.Controls.Charts
{
    internal class UserAnnotationItems
    {
        #region Members

        [System.Runtime.CompilerServices.Weak]
        private UserAnnotationLayer _owner;
        private UserBaseAnnotation _userAnnotation;

        #endregion Members

        #region Constructor

        public UserAnnotationItems( UserAnnotationLayer owner )
        {
            this._owner = owner;
        }

        #endregion Constructor

        #region Properties

        public UserBaseAnnotation UserAnnotation
        {
            get
            {
                return this._userAnnotation;
            }
            set
            {
                // The old reference is kept so the change handler can unsubscribe from it;
                // assigning the same annotation again skips that step and so never subscribes
                // twice.
                var original = this._userAnnotation;
                this._userAnnotation = value;

                if ( this._userAnnotation != original )
                {
                    OnUserAnnotationChanged( original, value );
                }
            }
        }

        public void UpdateAxisAnnotation()
        {
            if ( this.AxisAnnotation == null )
            {
                return;
            }

            var aa = this.AxisAnnotation;
            var anno = this.UserAnnotation;

            aa.UserAnnotation = this.UserAnnotation;
            aa.ShowUserAnnotationTooltip = true;
            aa.CreatedBy = this._owner.UserLayerID;

            // Strip annotations are axis annotations too, so the cast holds for them, but their
            // value is then replaced by the midpoint of the range, e.g. start 10 and end 30 give
            // 20.
            aa.Value = ( (UserAxisAnnotation)anno ).Value;
            if ( anno.DataTarget == UserAnnotationTarget.Strip )
            {
                var strip = (UserStripAnnotation)anno;
                aa.Value = (strip.StartValue + strip.EndValue) / 2.0;
            }      

            aa.Text = anno.Label;
            // Foreground and Background are resolved first because the outline falls back to the
            // resolved background and both badge brushes fall back to the resolved foreground.
            aa.Foreground = this._owner.ResolveBrush(anno.LabelColor, this._owner.DefaultAxisAnnoForeground);
            aa.Background = this._owner.ResolveBrush(anno.LabelBackground, this._owner.DefaultAxisAnnoBackground);
            aa.Outline = this._owner.ResolveBrush(anno.LabelBorderColor, aa.Background);

            aa.IsBadgeEnabled = anno.BadgeVisible;
            aa.BadgeOutline = this._owner.ResolveBrush(anno.BadgeOutline, aa.Foreground);
            aa.BadgeBackground = this._owner.ResolveBrush(anno.BadgeBackground, aa.Foreground);
            aa.IsPillShaped = anno.IsPillShaped;

            // Each setting below is copied only when it is set: an empty path, a negative
            // thickness, radius or margin, a size of zero or less, or NaN leaves the axis
            // annotation's current value unchanged.
            if (!string.IsNullOrEmpty(anno.BadgeImagePath))
            {
                aa.BadgeImagePath = anno.BadgeImagePath;
            }

            if (anno.BadgeThickness >= 0.0)
            {
                aa.BadgeOutlineThickness = anno.BadgeThickness;
            }

            if ( anno.BadgeCornerRadius >= 0.0 )
            {
                aa.BadgeCornerRadius = anno.BadgeCornerRadius;
            }

            if ( anno.BadgeMargin >= 0.0)
            {
                aa.BadgeMargin = anno.BadgeMargin;
            }

            if ( anno.BadgeSize > 0.0)
            {
                aa.BadgeSize = anno.BadgeSize;
            }

            if (!double.IsNaN(anno.LabelBorderRadius))
            {
                aa.BackgroundCornerRadius = anno.LabelBorderRadius;
            }


            if ( !double.IsNaN(anno.LabelBorderThickness))
            {
                aa.StrokeThickness = anno.LabelBorderThickness;
            }

            if (!double.IsNaN(anno.LabelPadding))
            {
                // One padding number is applied equally to all four sides.
                aa.BackgroundPadding = new Thickness(anno.LabelPadding);
            }
        }

        private void OnUserAnnotationChanged( UserBaseAnnotation oldValue, UserBaseAnnotation newValue )
        {
            if ( oldValue != null )
            {
                oldValue.PropertyChanged -= this.OnUserAnnotationPropertyChanged;
            }

            if ( newValue != null )
            {
                newValue.PropertyChanged += this.OnUserAnnotationPropertyChanged;
            }
        }

        /// <summary>
        /// The axis annotation is rebuilt from every field on any property change, whichever
        /// property changed.
        /// </summary>
        [System.Runtime.CompilerServices.Weak]
        private void OnUserAnnotationPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
        {
            if ( this.AxisAnnotation != null )
            {
                UpdateAxisAnnotation();
            }
        }

        #endregion Properties

        #region Public Members

        public DataAnnotationSliceLayer SliceLayer { get; set; }
        public UserAnnotationSliceDataContext SliceItem { get; set; }

        public DataAnnotationStripLayer StripLayer { get; set; }
        public UserAnnotationStripDataContext StripItem { get; set; }

        public CalloutLayer CalloutLayer { get; set; }
        public UserAnnotationPointDataContext PointItem { get; set; }

        public UserAnnotationAxisDataContext AxisItem { get; set; }

        /// <summary>
        /// True when any slice, strip or axis data context exists; a point context alone does not
        /// count.
        /// </summary>
        public bool IsAxisBased
        {
            get
            {
                return (this.SliceItem != null || this.StripItem != null
                    || this.AxisItem != null);
            }
        }

        /// <summary>
        /// Only internal code assigns this; until then, property changes on the annotation cause no
        /// update.
        /// </summary>
        public AxisAnnotation AxisAnnotation { get; internal set; }


        #endregion Public Members
    }
}
