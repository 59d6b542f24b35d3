/*
 * Copies the display settings of one chart axis onto a companion axis, one named property at a
 * time. For each setting, a companion-specific value on this axis wins over this axis's own value
 * when that companion value counts as set. CloneAxisProperty matches a property name to the copy
 * that handles it. The label-settings name fans out through CloneAxisLabelSettings into one
 * CloneAxisLabelProperty call per label property. The static Resolve helpers pick between a
 * priority value and a fallback, treating NaN, null, null-or-empty, or FeatureState.Unset as "not
 * set". The ResolveCompanionAxis methods add mirroring: if no explicit companion value is set and
 * CompanionAxisLabelOpposite is true, alignments and locations flip to the opposite side.
 */
namespace Synetors.Controls.Charts
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public abstract partial class Axis : Control, INotifyPropertyChanged
    {
        #region Methods

        #region Clone Copying  

        /// <summary>
        /// Writes onto otherAxis only the setting whose name constant equals propertyName, and
        /// returns at once for a null target. The checks are separate if statements, not else-if,
        /// so every comparison runs. A name that matches no constant changes nothing.
        /// </summary>
        internal virtual void CloneAxisProperty(Axis otherAxis, string propertyName)
        {
            if (otherAxis == null)
            {
                return;
            }

            Axis that = this;

            // The title is copied only when CompanionAxisTitle was set by the user, and then the
            // companion title replaces the target's. Otherwise the target keeps its own title,
            // because there is no fallback to this axis's Title.
            if (propertyName == TitlePropertyName && this.IsUserPropSet(Axis.CompanionAxisTitlePropertyName))
            {
                otherAxis.Title = that.CompanionAxisTitle;
            }

            if (propertyName == LabelPropertyName)
            {
                otherAxis.Label = that.Label;
            }

            if (propertyName == IsInvertedPropertyName)
            {
                // A FeatureState of On or Off overrides IsInverted; Unset falls back to it. For
                // example, CompanionAxisIsInverted Off with IsInverted true gives false, and Unset
                // gives true.
                otherAxis.IsInverted = ResolveFeatureState(that.CompanionAxisIsInverted, that.IsInverted);
            }

            if (propertyName == CrossingAxisPropertyName)
            {
                // A non-null companion crossing axis wins; otherwise the target crosses the same
                // axis as this one.
                otherAxis.CrossingAxis = that.CompanionAxisCrossingAxis != null ? that.CompanionAxisCrossingAxis : that.CrossingAxis;
            }

            if (propertyName == CrossingValuePropertyName)
            {
                double nonCompanionAxisValue = Convert.ToDouble(CrossingValue);
                otherAxis.CrossingValue = ResolveValue(that.CompanionAxisCrossingValue, nonCompanionAxisValue);
            }

            if (propertyName == EnhancedIntervalPreferMoreCategoryLabelsPropertyName)
            {
                otherAxis.EnhancedIntervalPreferMoreCategoryLabels = that.EnhancedIntervalPreferMoreCategoryLabels;
            }

            if (propertyName == EnhancedIntervalMinimumCharactersPropertyName)
            {
                otherAxis.EnhancedIntervalMinimumCharacters = that.EnhancedIntervalMinimumCharacters;
            }

            if (propertyName == UseEnchancedIntervalManagementPropertyName)
            {
                otherAxis.UseEnhancedIntervalManagement = that.UseEnhancedIntervalManagement;
            }

            if (propertyName == UsePerLabelHeightMeasurementPropertyName)
            {
                otherAxis.UsePerLabelHeightMeasurement = that.UsePerLabelHeightMeasurement;
            }

            if (propertyName == LabelSettingsPropertyName)
            {
                // The label-settings name is not a single value; it copies every label property
                // through CloneAxisLabelSettings.
                this.CloneAxisLabelSettings(otherAxis);
            }

            if (propertyName == StripPropertyName)
            {
                otherAxis.Strip = ResolveBrush(that.CompanionAxisStrip, that.Strip);
            }

            if (propertyName == ActualStrokePropertyName)
            {
                // The fallback is this axis's resolved ActualStroke, and it is written to the
                // target's Stroke, so the target receives a concrete brush rather than whatever
                // produced this axis's actual value.
                otherAxis.Stroke = ResolveBrush(that.CompanionAxisStroke, that.ActualStroke);
            }

            if (propertyName == StrokeThicknessPropertyName)
            {
                otherAxis.StrokeThickness = ResolveValue(that.CompanionAxisStrokeThickness, that.StrokeThickness);
            }

            if (propertyName == ActualMajorStrokePropertyName)
            {
                // Follows the same pattern as the axis stroke: the companion brush, if not null,
                // otherwise this axis's resolved major stroke.
                otherAxis.MajorStroke = ResolveBrush(that.CompanionAxisMajorStroke, that.ActualMajorStroke);
            }

            if (propertyName == MajorStrokeThicknessPropertyName)
            {
                otherAxis.MajorStrokeThickness = ResolveValue(that.CompanionAxisMajorStrokeThickness, that.MajorStrokeThickness);
            }

            if (propertyName == ActualMinorStrokePropertyName)
            {
                otherAxis.MinorStroke = ResolveBrush(that.CompanionAxisMinorStroke, that.ActualMinorStroke);
            }

            if (propertyName == MinorStrokeThicknessPropertyName)
            {
                otherAxis.MinorStrokeThickness = ResolveValue(that.CompanionAxisMinorStrokeThickness, that.MinorStrokeThickness);
            }

            if (propertyName == TickStrokeThicknessPropertyName)
            {
                otherAxis.TickStrokeThickness = ResolveValue(that.CompanionAxisTickStrokeThickness, that.TickStrokeThickness);
            }

            if (propertyName == TickStrokePropertyName)
            {
                otherAxis.TickStroke = ResolveBrush(that.CompanionAxisTickStroke, that.TickStroke);
            }

            if (propertyName == TickLengthPropertyName)
            {
                // The fallback is ActualTickLength, the resolved tick length, rather than the
                // TickLength property itself.
                otherAxis.TickLength = ResolveValue(that.CompanionAxisTickLength, that.ActualTickLength);
            }

            if (propertyName == MinExtentPropertyName)
            {
                otherAxis.MinExtent = ResolveValue(that.CompanionAxisMinExtent, that.MinExtent);
            }

            if (propertyName == ShouldAvoidAnnotationCollisionsPropertyName)
            {
                // The three annotation flags below use the same tri-state rule as IsInverted: On
                // and Off override, and Unset keeps this axis's value.
                otherAxis.ShouldAvoidAnnotationCollisions = ResolveFeatureState(that.CompanionAxisShouldAvoidAnnotationCollisions, that.ShouldAvoidAnnotationCollisions);
            }

            if (propertyName == ShouldAutoTruncateAnnotationsPropertyName)
            {
                otherAxis.ShouldAutoTruncateAnnotations = ResolveFeatureState(that.CompanionAxisShouldAutoTruncateAnnotations, that.ShouldAutoTruncateAnnotations);
            }

            if (propertyName == ShouldKeepAnnotationsInViewPropertyName)
            {
                otherAxis.ShouldKeepAnnotationsInView = ResolveFeatureState(that.CompanionAxisShouldKeepAnnotationsInView, that.ShouldKeepAnnotationsInView);
            }
        }

        /// <summary>
        /// Issues one CloneAxisLabelProperty call per label property name. Each call is
        /// independent, so their order does not affect the result. A null target or a target
        /// without LabelSettings makes every call return without changes.
        /// </summary>
        internal void CloneAxisLabelSettings(Axis otherAxis)
        {
            this.CloneAxisLabelProperty(otherAxis, "HorizontalAlignment");
            this.CloneAxisLabelProperty(otherAxis, "VerticalAlignment");
            this.CloneAxisLabelProperty(otherAxis, "Location");
            this.CloneAxisLabelProperty(otherAxis, "ShowFirstLabel");
            this.CloneAxisLabelProperty(otherAxis, "Visibility");
            this.CloneAxisLabelProperty(otherAxis, "Angle");
            this.CloneAxisLabelProperty(otherAxis, "Margin");
            this.CloneAxisLabelProperty(otherAxis, "TopMargin");
            this.CloneAxisLabelProperty(otherAxis, "LeftMargin");
            this.CloneAxisLabelProperty(otherAxis, "RightMargin");
            this.CloneAxisLabelProperty(otherAxis, "BottomMargin");
            this.CloneAxisLabelProperty(otherAxis, "Extent");
            this.CloneAxisLabelProperty(otherAxis, "TextColor");
            this.CloneAxisLabelProperty(otherAxis, "TextStyle");
            this.CloneAxisLabelProperty(otherAxis, "Foreground");
            this.CloneAxisLabelProperty(otherAxis, "FontFamily");
            this.CloneAxisLabelProperty(otherAxis, "FontSize");
            this.CloneAxisLabelProperty(otherAxis, "FontStyle");
            this.CloneAxisLabelProperty(otherAxis, "FontWeight");
            this.CloneAxisLabelProperty(otherAxis, "FontStretch");
            this.CloneAxisLabelProperty(otherAxis, "OpacityMask");
            this.CloneAxisLabelProperty(otherAxis, "Opacity");
            this.CloneAxisLabelProperty(otherAxis, "Padding");
            this.CloneAxisLabelProperty(otherAxis, "TextWrapping");
            this.CloneAxisLabelProperty(otherAxis, "TextAlignment");
        }

        /// <summary>
        /// Copies one label setting into otherAxis.LabelSettings. It returns early if the target
        /// axis or its LabelSettings is null. This axis's LabelSettings is read with no null check
        /// in most branches, so it must exist whenever those names are passed.
        /// </summary>
        internal void CloneAxisLabelProperty(Axis otherAxis, string propertyName)
        {
            Axis that = this;

            if (otherAxis == null)
            {
                return;
            }

            if (otherAxis.LabelSettings == null)
            {
                return;
            }

            // Location, Angle and both alignments go through resolver methods, so companion
            // overrides and opposite-side mirroring apply to them. Most other label properties are
            // copied as they are.
            if (propertyName == "Location")
            {
                otherAxis.LabelSettings.Location = this.ResolveCompanionAxisLabelLocation();
            }

            if (propertyName == "Angle")
            {
                otherAxis.LabelSettings.Angle = this.ResolveCompanionAxisLabelAngle();
            }

            if (propertyName == "VerticalAlignment")
            {
                otherAxis.LabelSettings.VerticalAlignment = this.ResolveCompanionAxisVerticalAlignment();
            }

            if (propertyName == "HorizontalAlignment")
            {
                otherAxis.LabelSettings.HorizontalAlignment = this.ResolveCompanionAxisHorizontalAlignment();
            }

            if (propertyName == "ShowFirstLabel")
            {
                otherAxis.LabelSettings.ShowFirstLabel = that.LabelSettings.ShowFirstLabel;
            }

            if (propertyName == "Margin")
            {
                otherAxis.LabelSettings.Margin = that.LabelSettings.Margin;
            }

            if (propertyName == "Extent")
            {
                // Extent is pushed only when it was set locally on this axis's label settings or
                // the companion extent is a number. An Extent that comes only from a default or a
                // style leaves the target's own Extent alone.
                if (that.LabelSettings.ReadLocalValue(AxisLabelSettings.ExtentProperty) != DependencyProperty.UnsetValue
                    || !Double.IsNaN(that.CompanionAxisLabelExtent))
                {
                    // Current Instance

                    otherAxis.LabelSettings.Extent = ResolveValue(
                        that.CompanionAxisLabelExtent,
                        that.LabelSettings.Extent);
                }
            }

            if (propertyName == "Visibility")
            {
                // Visibility is tri-state. Unset copies this axis's label visibility, On gives
                // Visible, and any other state gives Collapsed.
                if (this.CompanionAxisLabelVisible == FeatureState.Unset)
                {
                    otherAxis.LabelSettings.Visibility = that.LabelSettings.Visibility;
                }
                else
                {
                    // Current Instance
                    otherAxis.LabelSettings.Visibility = (this.CompanionAxisLabelVisible == FeatureState.On) ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            if (propertyName == "FontFamily")
            {
                otherAxis.LabelSettings.FontFamily = that.LabelSettings.FontFamily;
            }

            if (propertyName == "FontSize")
            {
                otherAxis.LabelSettings.FontSize = that.LabelSettings.FontSize;
            }

            if (propertyName == "FontStyle")
            {
                otherAxis.LabelSettings.FontStyle = that.LabelSettings.FontStyle;
            }

            if (propertyName == "FontWeight")
            {
                otherAxis.LabelSettings.FontWeight = that.LabelSettings.FontWeight;
            }

            if (propertyName == "FontStretch")
            {
                otherAxis.LabelSettings.FontStretch = that.LabelSettings.FontStretch;
            }

            if (propertyName == "OpacityMask")
            {
                otherAxis.LabelSettings.OpacityMask = that.LabelSettings.OpacityMask;
            }

            if (propertyName == "Opacity")
            {
                otherAxis.LabelSettings.Opacity = that.LabelSettings.Opacity;
            }

            if (propertyName == "Padding")
            {
                otherAxis.LabelSettings.Padding = that.LabelSettings.Padding;
            }

            if (propertyName == "TextWrapping")
            {
                otherAxis.LabelSettings.TextWrapping = that.LabelSettings.TextWrapping;
            }

            if (propertyName == "TextAlignment")
            {
                otherAxis.LabelSettings.TextAlignment = that.LabelSettings.TextAlignment;
            }

            if (propertyName == "Foreground")
            {
                // A non-null CompanionAxisLabelColor brush replaces the label foreground;
                // otherwise this axis's label foreground is copied.
                otherAxis.LabelSettings.Foreground = ResolveBrush(that.CompanionAxisLabelColor, that.LabelSettings.Foreground);
            }
        }
        #endregion             
        #region Helpers

        #region Value Resolution

        /// <summary>
        /// NaN is the only "unset" double, so 0 and negative values still win. For example, (NaN,
        /// 2) returns 2, and (0, 2) returns 0.
        /// </summary>
        internal static double ResolveValue(double priorityValue, double fallbackValue)
        {
            if (!double.IsNaN(priorityValue))
            {
                return priorityValue;
            }
            else
            {
                return fallbackValue;
            }
        }

        /// <summary>
        /// Both null and the empty string count as unset and yield the fallback.
        /// </summary>
        internal static string ResolveString(string priorityValue, string fallbackValue)
        {
            if (!string.IsNullOrEmpty(priorityValue))
            {
                return priorityValue;
            }
            else
            {
                return fallbackValue;
            }
        }

        /// <summary>
        /// Only null counts as unset; any other object, whatever its value, is returned as the
        /// priority.
        /// </summary>
        internal static object ResolveObject(object priorityValue, object fallbackValue)
        {
            if (priorityValue != null)
            {
                return priorityValue;
            }
            else
            {
                return fallbackValue;
            }
        }

        /// <summary>
        /// Maps a tri-state to a bool. Unset defers to the fallback, On forces true, and every
        /// other state forces false.
        /// </summary>
        internal static bool ResolveFeatureState(FeatureState priorityValue, bool fallbackValue)
        {
            if (priorityValue == FeatureState.Unset)
            {
                return fallbackValue;
            }
            else if (priorityValue == FeatureState.On)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A null priority brush falls back; any non-null brush, even a transparent one, wins.
        /// </summary>
        internal static Brush ResolveBrush(Brush priority, Brush fallbackValue)
        {
            if (priority != null)
            {
                return priority;
            }
            else
            {
                return fallbackValue;
            }
        }
        #endregion

        #region CompanionAxisLabel
        /// <summary>
        /// Starts from this axis's label angle and lets a non-NaN CompanionAxisLabelAngle replace
        /// it. For example, an angle of 45 with a companion angle of NaN gives 45, and with a
        /// companion angle of 90 gives 90.
        /// </summary>
        internal double ResolveCompanionAxisLabelAngle()
        {
            double angle = this.LabelSettings.Angle;
            angle = Axis.ResolveValue(
                this.CompanionAxisLabelAngle,
                angle);
            return angle;
        }

        /// <summary>
        /// Precedence runs in three steps. An explicitly user-set companion alignment wins first.
        /// Next, if labels go on the opposite side, Left and Right swap. Otherwise this axis's
        /// alignment is used. Center and Stretch come back unchanged even when mirrored.
        /// </summary>
        internal HorizontalAlignment ResolveCompanionAxisHorizontalAlignment()
        {
            Axis that = this;
            // Whether the companion property was set by the user decides this, not its value, so
            // an explicitly set companion alignment is used even if it equals the default.
            if (that.IsUserPropSet(Axis.CompanionAxisLabelHorizontalAlignmentPropertyName))
            {
                // Current Instance
                return that.CompanionAxisLabelHorizontalAlignment;
            }

            if (that.CompanionAxisLabelOpposite)
            {
                // Current Instance
                HorizontalAlignment current = that.LabelSettings.HorizontalAlignment;

                if (current == HorizontalAlignment.Left)
                {
                    return HorizontalAlignment.Right;
                }

                if (current == HorizontalAlignment.Right)
                {
                    return HorizontalAlignment.Left;
                }

                return current;
            }

            // Current Instance
            return that.LabelSettings.HorizontalAlignment;
        }

        internal VerticalAlignment ResolveCompanionAxisVerticalAlignment()
        {
            Axis that = this;
            if (that.IsUserPropSet(Axis.CompanionAxisLabelVerticalAlignmentPropertyName))
            {
                // Current Instance
                return that.CompanionAxisLabelVerticalAlignment;
            }

            // Only Top and Bottom swap. Center and Stretch fall through to the final return, which
            // gives the same result as the non-mirrored case.
            if (that.CompanionAxisLabelOpposite)
            {
                // Current Instance
                VerticalAlignment current = that.LabelSettings.VerticalAlignment;

                if (current == VerticalAlignment.Top)
                {
                    return VerticalAlignment.Bottom;
                }

                if (current == VerticalAlignment.Bottom)
                {
                    return VerticalAlignment.Top;
                }
            }

            // Current Instance
            return that.LabelSettings.VerticalAlignment;
        }

        /// <summary>
        /// The mirror is based on ActualLocation, the resolved location, rather than the raw
        /// Location setting. Each outside or inside side swaps with its opposite, for example
        /// OutsideLeft becomes OutsideRight and InsideTop becomes InsideBottom. Any other location
        /// value is returned as it is.
        /// </summary>
        internal AxisLabelsLocation ResolveCompanionAxisLabelLocation()
        {
            Axis that = this;
            if (that.IsUserPropSet(Axis.CompanionAxisLabelLocationPropertyName))
            {
                // Current Instance
                return that.CompanionAxisLabelLocation;
            }

            if (that.CompanionAxisLabelOpposite)
            {
                // Current Instance
                AxisLabelsLocation current = that.LabelSettings.ActualLocation;

                if (current == AxisLabelsLocation.OutsideTop)
                {
                    return AxisLabelsLocation.OutsideBottom;
                }
                if (current == AxisLabelsLocation.OutsideBottom)
                {
                    return AxisLabelsLocation.OutsideTop;
                }
                if (current == AxisLabelsLocation.OutsideLeft)
                {
                    return AxisLabelsLocation.OutsideRight;
                }
                if (current == AxisLabelsLocation.OutsideRight)
                {
                    return AxisLabelsLocation.OutsideLeft;
                }
                if (current == AxisLabelsLocation.InsideLeft)
                {
                    return AxisLabelsLocation.InsideRight;
                }
                if (current == AxisLabelsLocation.InsideRight)
                {
                    return AxisLabelsLocation.InsideLeft;
                }
                if (current == AxisLabelsLocation.InsideTop)
                {
                    return AxisLabelsLocation.InsideBottom;
                }
                if (current == AxisLabelsLocation.InsideBottom)
                {
                    return AxisLabelsLocation.InsideTop;
                }
            }

            // Current Instance
            return that.LabelSettings.ActualLocation;
        }
        #endregion
        #endregion

        #endregion
    }
}
