/*
 * Builds per-frame annotation data for a chart's data-annotation shapes and turns it into pooled
 * axis annotations. Prepare adds one entry per annotation info to parallel lists on a
 * DataAnnotationShapeLayerFrame, so X and Y styling, labels and badges sit at matching indices.
 * UpdateAnnotations then walks those lists and takes one AxisAnnotation per visible entry from a
 * pool kept for each axis. It copies the entry's values onto that annotation, trims each pool to
 * the number used and drops pools for axes no longer referenced. The pool dictionary and axis list
 * come from the caller and carry state from one call to the next, so Prepare must fill a frame
 * before UpdateAnnotations reads it.
 */
using Synetors.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Holds no state of its own; all state lives in the frame and in the pools and axis list the
    /// caller passes in.
    /// </summary>
    internal class DataAnnotationShapeFrameManager
    {

        /// <summary>
        /// Adds exactly one element to each list it touches, so calling it once per annotation
        /// keeps index i of every X list (and of every Y list) describing the same annotation. The
        /// value positions are added even when the axis is null, while the other X or Y lists are
        /// skipped in that case. Their indices therefore line up only when the axis argument is
        /// non-null on every call for one frame.
        /// </summary>
        public static void Prepare(DataAnnotationShapeLayerFrame f, DataAnnotationInfo info, Thickness axisAnnotationPadding, bool showXAnnotation, bool showYAnnotation, Axis xAxis, Axis yAxis, ScalerParams xParams, ScalerParams yParams)
        {
            f.XAxisValuePositions.Add(info.XAxisValue);
            f.YAxisValuePositions.Add(info.YAxisValue);
            if (xAxis != null)
            {
                // Border, colour and padding values are the same for both axes; only the badge
                // fields differ per axis.
                f.XAxisAnnotationBackgroundCornerRadius.Add(info.BorderRadius);
                f.XAxisAnnotationStrokeThicknesses.Add(info.BorderThickness);
                f.XAxisAnnotationBackgrounds.Add(info.Background);
                f.XAxisAnnotationTextColors.Add(info.TextColor);
                f.XAxisAnnotationOutlines.Add(info.BorderColor);
                f.XAxisAnnotationPaddingsTop.Add(axisAnnotationPadding.Top);
                f.XAxisAnnotationPaddingsLeft.Add(axisAnnotationPadding.Left);
                f.XAxisAnnotationPaddingsRight.Add(axisAnnotationPadding.Right);
                f.XAxisAnnotationPaddingsBottom.Add(axisAnnotationPadding.Bottom);
                // A hidden annotation still takes a slot, holding a null axis, a null label and a
                // NaN value; UpdateAnnotations treats the NaN value as the signal to skip that
                // index.
                if (showXAnnotation)
                {
                    f.XAxes.Add(xAxis);
                    f.XAxisLabel.Add(info.XAxisLabel);
                    f.XAxisValues.Add(info.XAxisValue);
                }
                else
                {
                    f.XAxes.Add(null);
                    f.XAxisLabel.Add(null);
                    f.XAxisValues.Add(double.NaN);
                }
                
                // Badge properties for X-axis annotation
                f.XAxisAnnotationBadgeBackground.Add(info.XAxisBadgeBackground);
                f.XAxisAnnotationBadgeOutline.Add(info.XAxisBadgeOutline);
                f.XAxisAnnotationBadgeOutlineThickness.Add(info.XAxisBadgeOutlineThickness);
                f.XAxisAnnotationBadgeCornerRadius.Add(info.XAxisBadgeRadius);
                f.XAxisAnnotationBadgeSize.Add(info.XAxisBadgeSize);
                f.XAxisAnnotationBadgeMargin.Add(info.XAxisBadgeMargin);
                f.XAxisAnnotationBadgeImagePath.Add(info.XAxisBadgeImagePath);
                f.XAxisAnnotationBadgeEnabled.Add(info.IsXAxisBadgeEnabled);
                f.XAxisUserAnnotation.Add(info.XAxisUserAnnotation);
            }
            if (yAxis != null)
            {
                f.YAxisAnnotationBackgroundCornerRadius.Add(info.BorderRadius);
                f.YAxisAnnotationStrokeThicknesses.Add(info.BorderThickness);
                f.YAxisAnnotationBackgrounds.Add(info.Background);
                f.YAxisAnnotationTextColors.Add(info.TextColor);
                f.YAxisAnnotationOutlines.Add(info.BorderColor);
                f.YAxisAnnotationPaddingsTop.Add(axisAnnotationPadding.Top);
                f.YAxisAnnotationPaddingsLeft.Add(axisAnnotationPadding.Left);
                f.YAxisAnnotationPaddingsRight.Add(axisAnnotationPadding.Right);
                f.YAxisAnnotationPaddingsBottom.Add(axisAnnotationPadding.Bottom);
                // Same placeholder scheme as the X side: NaN in YAxisValues makes
                // UpdateAnnotations skip the index while the other Y lists stay aligned.
                if (showYAnnotation)
                {
                    f.YAxes.Add(yAxis);
                    f.YAxisLabel.Add(info.YAxisLabel);
                    f.YAxisValues.Add(info.YAxisValue);
                }
                else
                {
                    f.YAxes.Add(null);
                    f.YAxisLabel.Add(null);
                    f.YAxisValues.Add(double.NaN);
                }
                
                // Badge properties for Y-axis annotation
                f.YAxisAnnotationBadgeBackground.Add(info.YAxisBadgeBackground);
                f.YAxisAnnotationBadgeOutline.Add(info.YAxisBadgeOutline);
                f.YAxisAnnotationBadgeOutlineThickness.Add(info.YAxisBadgeOutlineThickness);
                f.YAxisAnnotationBadgeCornerRadius.Add(info.YAxisBadgeRadius);
                f.YAxisAnnotationBadgeSize.Add(info.YAxisBadgeSize);
                f.YAxisAnnotationBadgeMargin.Add(info.YAxisBadgeMargin);
                f.YAxisAnnotationBadgeImagePath.Add(info.YAxisBadgeImagePath);
                f.YAxisAnnotationBadgeEnabled.Add(info.IsYAxisBadgeEnabled);
                f.YAxisUserAnnotation.Add(info.YAxisUserAnnotation);
            }
        }
        /// <summary>
        /// Turns a value into display text for an axis, either through a formatter with
        /// fraction-digit limits or by rounding to a digit count taken from the arguments or the
        /// axis interval.
        /// </summary>
        static string Format(double val, Axis axis, int minPrecision, int maxPrecision)
        {
            // Non-numeric axes get the default ToString of the raw double, with no rounding.
            if (!axis.IsNumeric)
                return val.ToString();
            if (minPrecision >= 0)
            {
                NumberFormatSpecifier spec = new NumberFormatSpecifier();
                spec.MinimumFractionDigits = minPrecision;
                // A maxPrecision of zero or below counts as unset here, so min 2 with max 0 gives
                // exactly two fraction digits, while min 1 with max 4 allows one to four.
                spec.MaximumFractionDigits = maxPrecision > 0 ?
                    maxPrecision : minPrecision;
                BindingFormatter bf = new BindingFormatter();
                bf.FormatString = "{0}";
                bf.FormatSpecifiers = new object[] { spec };
                return bf.Format(val);
            }
            // Without a minimum, a maxPrecision of zero or more fixes the rounding digits
            // directly; otherwise the digits come from the axis interval.
            int prec = 0;
            if (maxPrecision >= 0)
                prec = maxPrecision;
            else
            {
                double areaShare = axis.ResolveActualInterval();
                // Rounds to one digit past the interval's leading decimal place. An interval of
                // 0.05 gives log10 about -1.30, floor -2, negated 2, plus one makes 3. An interval
                // of 10 gives -1, clamped to 0, plus one makes 1, and a zero interval also ends at
                // 1.
                prec = areaShare == 0 ? 0 : (int)Math.Max(-Math.Floor(Math.Log10(areaShare)), 0);
                prec += 1;
            }
            // Math.Round accepts only 0 to 15 digits and throws ArgumentOutOfRangeException
            // outside that range; an interval of 1e-15 yields 16 digits.
            return Math.Round(val, prec).ToString();
        }

        /// <summary>
        /// Matches the axis annotations to the frame. X entries are handled first, then Y entries,
        /// and both share the per-call bookkeeping, so an axis that appears on both sides gets
        /// consecutive annotation indices across them. modified is only ever set to true, never
        /// cleared, so a caller that passes true keeps it.
        /// </summary>
        public static void UpdateAnnotations(object owner, DataAnnotationShapeLayerFrame frame, ref bool modified, Dictionary<Axis,Pool<AxisAnnotation>> annotationPools, List<Axis> currentAxes, bool forceAxisUpdate, int minimumPrecision, int maximumPrecision)
        {
            // sortedAxes lists axes in the order first met in this call, usedPools holds the same
            // axes for membership tests, and nextAnnIndex counts annotations handed out per axis;
            // all three start empty on each call.
            List<Axis> sortedAxes = new List<Axis>();
            HashSet<Axis> usedPools = new HashSet<Axis>();
            Dictionary<Axis, int> nextAnnIndex = new Dictionary<Axis, int>();
            for (int i = 0; i < frame.XAxisValues.Count; i++)
            {
                // NaN here marks an entry that Prepare stored as hidden.
                if (!double.IsNaN((frame.XAxisValues[i])))
                {
                    // we need to keep a position, even in the case when we don't want to show
                    // annotations, in case we do some reversal or whatever
                    if (!double.IsNaN(frame.XAxisValuePositions[i]))
                    {
                        // Declared inside the loop, so each pool's callbacks below capture this
                        // iteration's axis rather than a shared variable.
                        var axis = frame.XAxes[i];
                        if (axis != null)
                        {
                            // First sighting of the axis in this call: its counter starts at zero,
                            // so pool slots are reused from the start on every call.
                            if (!usedPools.Contains(axis))
                            {
                                sortedAxes.Add(axis);
                                nextAnnIndex[axis] = 0;
                                usedPools.Add(axis);
                            }
                            Pool<AxisAnnotation> pool;
                            // A pool is created once per axis and kept in the caller's dictionary
                            // across calls. Its Activate and Disactivate callbacks add the
                            // annotation to the axis's AutoAnnotations and remove it, and
                            // currentAxes records the axis so that it can be dropped later.
                            if (!annotationPools.ContainsKey(axis))
                            {
                                pool = new Pool<AxisAnnotation>();
                                pool.Create = () =>
                                {
                                    AxisAnnotation a = new AxisAnnotation();
                                    return a;
                                };
                                pool.Destroy = a => { };
                                pool.Activate = a => { axis.AutoAnnotations.Add(a); };
                                pool.Disactivate = a => { axis.AutoAnnotations.Remove(a); };
                                annotationPools[axis] = pool;
                                currentAxes.Add(axis);
                            }
                            else
                                pool = annotationPools[axis];
                            // Takes the next slot for this axis; for example, three visible
                            // entries on one axis use indices 0, 1 and 2 and leave the counter at
                            // 3.
                            var aa = pool[nextAnnIndex[axis]];
                            nextAnnIndex[axis] = nextAnnIndex[axis] + 1;
                            // Owners that are not a Series leave CreatedBy as it was.
                            var s = owner as Series;
                            if (s != null)
                            {
                                aa.CreatedBy = s.CreatedBy;
                            }
                            // CheckDirty is cleared before the assignments, so if it reads true
                            // afterwards, something during this pass's assignments set it, and
                            // that is reported through modified.
                            aa.CheckDirty = false;
                            aa.Value = frame.XAxisValuePositions[i];
                            aa.Text = frame.XAxisLabel[i];
                            aa.Foreground = frame.XAxisAnnotationTextColors[i];
                            aa.Outline = frame.XAxisAnnotationOutlines[i];
                            aa.StrokeThickness = frame.XAxisAnnotationStrokeThicknesses[i];
                            aa.Background = frame.XAxisAnnotationBackgrounds[i];
                            aa.BackgroundCornerRadius = frame.XAxisAnnotationBackgroundCornerRadius[i];
                            aa.BackgroundPadding = new Thickness(frame.XAxisAnnotationPaddingsLeft[i], frame.XAxisAnnotationPaddingsTop[i], frame.XAxisAnnotationPaddingsRight[i], frame.XAxisAnnotationPaddingsBottom[i]);
                            aa.IsBadgeEnabled = frame.XAxisAnnotationBadgeEnabled[i];
                            aa.BadgeSize = frame.XAxisAnnotationBadgeSize[i];
                            aa.BadgeMargin = frame.XAxisAnnotationBadgeMargin[i];
                            aa.BadgeBackground = frame.XAxisAnnotationBadgeBackground[i];
                            aa.BadgeOutline = frame.XAxisAnnotationBadgeOutline[i];
                            aa.BadgeOutlineThickness = frame.XAxisAnnotationBadgeOutlineThickness[i];
                            aa.BadgeCornerRadius = frame.XAxisAnnotationBadgeCornerRadius[i];
                            aa.BadgeImagePath = frame.XAxisAnnotationBadgeImagePath[i];
                            aa.UserAnnotation = frame.XAxisUserAnnotation[i];
                            // The tooltip is turned off on every annotation this method fills,
                            // whatever the frame holds.
                            aa.ShowUserAnnotationTooltip = false;
                            if (aa.CheckDirty)
                            {
                                aa.CheckDirty = false;
                                modified = true;
                            }
                        }
                    }
                }
            }

            // Y entries follow the same steps as the X loop and continue the shared counters
            // rather than restarting them.
            for (int i = 0; i < frame.YAxisValues.Count; i++)
            {
                if (!double.IsNaN((frame.YAxisValues[i])))
                {
                    // we need to keep a position, even in the case when we don't want to show
                    // annotations, in case we do some reversal or whatever
                    if (!double.IsNaN(frame.YAxisValuePositions[i]))
                    {
                        var axis = frame.YAxes[i];

                        if (axis != null)
                        {
                            if (!usedPools.Contains(axis))
                            {
                                sortedAxes.Add(axis);
                                nextAnnIndex[axis] = 0;
                                usedPools.Add(axis);
                            }
                            Pool<AxisAnnotation> pool;
                            if (!annotationPools.ContainsKey(axis))
                            {
                                pool = new Pool<AxisAnnotation>();
                                pool.Create = () =>
                                {
                                    AxisAnnotation a = new AxisAnnotation();
                                    return a;
                                };
                                pool.Destroy = a => { };
                                pool.Activate = a => { axis.AutoAnnotations.Add(a); };
                                pool.Disactivate = a => { axis.AutoAnnotations.Remove(a); };
                                annotationPools[axis] = pool;
                                currentAxes.Add(axis);
                            }
                            else
                                pool = annotationPools[axis];
                            var aa = pool[nextAnnIndex[axis]];
                            nextAnnIndex[axis] = nextAnnIndex[axis] + 1;
                            var s = owner as Series;
                            if (s != null)
                            {
                                aa.CreatedBy = s.CreatedBy;
                            }
                            aa.CheckDirty = false;
                            aa.Value = frame.YAxisValuePositions[i];
                            aa.Text = frame.YAxisLabel[i];
                            aa.Foreground = frame.YAxisAnnotationTextColors[i];
                            aa.Background = frame.YAxisAnnotationBackgrounds[i];
                            aa.Outline = frame.YAxisAnnotationOutlines[i];
                            aa.StrokeThickness = frame.YAxisAnnotationStrokeThicknesses[i];
                            aa.BackgroundCornerRadius = frame.YAxisAnnotationBackgroundCornerRadius[i];
                            aa.BackgroundPadding = new Thickness(frame.YAxisAnnotationPaddingsLeft[i], frame.YAxisAnnotationPaddingsTop[i], frame.YAxisAnnotationPaddingsRight[i], frame.YAxisAnnotationPaddingsBottom[i]);
                            aa.IsBadgeEnabled = frame.YAxisAnnotationBadgeEnabled[i];
                            aa.BadgeSize = frame.YAxisAnnotationBadgeSize[i];
                            aa.BadgeMargin = frame.YAxisAnnotationBadgeMargin[i];
                            aa.BadgeBackground = frame.YAxisAnnotationBadgeBackground[i];
                            aa.BadgeOutline = frame.YAxisAnnotationBadgeOutline[i];
                            aa.BadgeOutlineThickness = frame.YAxisAnnotationBadgeOutlineThickness[i];
                            aa.BadgeCornerRadius = frame.YAxisAnnotationBadgeCornerRadius[i];
                            aa.BadgeImagePath = frame.YAxisAnnotationBadgeImagePath[i];
                            aa.UserAnnotation = frame.YAxisUserAnnotation[i];
                            aa.ShowUserAnnotationTooltip = false;
                            if (aa.CheckDirty)
                            {
                                aa.CheckDirty = false;
                                modified = true;
                            }
                        }
                    }
                }
            }
            // Setting each pool's Count to the number handed out in this call cuts slots left over
            // from an earlier call with more entries; a pool that held 5 but used 3 now is set to
            // 3.
            for (int i = 0; i < sortedAxes.Count; i++)
            {
                if (annotationPools.ContainsKey(sortedAxes[i]))
                {
                    annotationPools[sortedAxes[i]].Count = nextAnnIndex[sortedAxes[i]];
                }
            }
            // Remove no longer used AxisAnnotation from the pools
            for (int i = currentAxes.Count - 1; i >= 0; i--)
            {
                // Walks backwards so RemoveAt does not shift entries still to be visited. An axis
                // that had a pool from an earlier call but has no visible entries now loses that
                // pool entirely, and this counts as a change.
                if (!usedPools.Contains(currentAxes[i]))
                {
                    modified = true;
                    var pool = annotationPools[currentAxes[i]];
                    // Count is reset before the callbacks are nulled, so any callback the pool
                    // runs while shrinking is still in place; nulling them afterwards releases the
                    // closures over the axis.
                    pool.Count = 0;
                    pool.Activate = null;
                    pool.Create = null;
                    pool.Destroy = null;
                    pool.Disactivate = null;
                    annotationPools.Remove(currentAxes[i]);
                    currentAxes.RemoveAt(i);
                }
            }

            // Only axes used in this call are rendered; an axis whose pool was just dropped is not
            // in sortedAxes. Each axis appears once in sortedAxes and its dirty flag is cleared
            // after rendering, so each renders at most once here.
            if (modified && forceAxisUpdate)
            {
                for (var i = 0; i < sortedAxes.Count; i++)
                {
                    var axis = sortedAxes[i];
                    if (axis.ContentInfo.IsDirty)
                    {
                        axis.DoRenderAxis(true);
                        axis.ContentInfo.IsDirty = false;
                    }
                }
            }
        }
    }
}
