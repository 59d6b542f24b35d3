/*
 * Callout geometry and the data passed to callout events are computed here. UpdateLeader calls
 * IntersectSegment once per text-box edge to find where a leader line from the target meets the
 * box. It also returns the margin the box needs so that an outside target falls within the grown
 * area. GetCalloutLayout calls GetCalloutSize, then places the badge and text inside that size.
 * CalloutKey combines an item and a series into one key.
 */
namespace Synetors.Controls.Charts
{
    using System;
    using System.Windows;
    using System.Windows.Shapes;
    

    


    /// <summary>
    /// Event Args for the XamDataChart CalloutContentUpdating event.
    /// </summary>
    [System.Runtime.CompilerServices.JAVADontHide]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.SwiftWidget]
    [System.Runtime.CompilerServices.KotlinWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    public class CalloutContentUpdatingEventArgs
    {
        /// <summary>
        /// Gets the XValue for the item referenced by the callout Content.
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("xValue")]
        public object XValue
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the YValue for the item referenced by the callout Content.
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("yValue")]
        public object YValue
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the item for which the callout Content applies to.
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("item")]
        public object Item
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the value for the Content.
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("content")]
        public object Content
        {
            // Content is the only member of this type with a public setter, so a handler can
            // replace the callout content while the item and its values stay as the chart set
            // them.
            get;
            set;
        }
    }





    /// <summary>
    /// Event Args for the CalloutSeriesSelecting event.
    /// </summary>
    [System.Runtime.CompilerServices.JAVADontHide]
    [System.Runtime.CompilerServices.SwiftWidget]
    [System.Runtime.CompilerServices.KotlinWidget]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    public class CalloutSeriesSelectingEventArgs
    {
        /// <summary>
        /// Gets the XValue for the item referenced by the callout Content.
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("xValue")]
        public object XValue
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the YValue for the item referenced by the callout Content.
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("yValue")]
        public object YValue
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the item for which the callout Content applies to.
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("item")]
        public object Item
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the series
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("_internalSeries")]
        public Series Series
        {
            // Unlike the item and its values, the series and its name can be set outside the
            // assembly.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the series name
        /// </summary>
        [System.Runtime.CompilerServices.JSClientName("seriesName")]
        public string SeriesName
        {
            get;
            set;
        }
    }





    internal class CalloutViewHelper
    {
        /// <summary>
        /// Casts a ray from (rx1, ry1) through (rx2, ry2) and returns its distance to the segment
        /// (sx1, sy1)-(sx2, sy2), or positive infinity when they do not meet. For example, a ray
        /// from (0,0) toward (10,0) and a segment from (5,-1) to (5,1) give t1 = 10/2 = 5 and t2 =
        /// 1/2 = 0.5, so 5 is returned.
        /// </summary>
        internal static double IntersectSegment(double rx1, double ry1, double rx2, double ry2, double sx1, double sy1, double sx2, double sy2)
        {
            // The direction is normalised by the ray length, which makes t1 a distance rather than
            // a multiple of the given ray. A zero-length ray makes cos and sin NaN; every later
            // comparison then fails and infinity is returned.
            double sx = System.Math.Sqrt((rx2 - rx1) * (rx2 - rx1) + (ry2 - ry1) * (ry2 - ry1));
            double cosRay = (rx2 - rx1) / sx;
            double sinRay = (ry2 - ry1) / sx;

            double tX = rx1 - sx1;
            double tY = ry1 - sy1;

            double w = sx2 - sx1;
            double h = sy2 - sy1;

            double nRayPrX = -sinRay;
            double nRayPrY = cosRay;

            // The segment direction is projected onto the ray's normal. A segment parallel to the
            // ray gives zero, and the division that follows produces an infinite or NaN value that
            // the final test rejects.
            double denominatorPr = w * nRayPrX + h * nRayPrY;

            double numerator = (w * tY - h * tX);
            double t1Pr = (tX * nRayPrX + tY * nRayPrY);

            // t1 is the distance along the ray, and t2 is the fraction along the segment where the
            // two lines cross.
            double t1 = numerator / denominatorPr;
            double t2 = t1Pr / denominatorPr;

            // The hit must lie ahead of the ray start and within the segment's end points.
            if (t1 >= 0 && t2 >= 0 && t2 <= 1)
                return t1;
            return double.PositiveInfinity;
        }

        /// <summary>
        /// Takes a target point relative to a text box whose top-left corner is at the origin. It
        /// returns a Thickness that grows the box area to include the target, and it sets the line
        /// to run from the target to the box edge facing it.
        /// </summary>
        internal static Thickness UpdateLeader(
            Point targetPoint,
            double textWidth,
            double textHeight,
            Line line)
        {
            double tX = targetPoint.X;
            double tY = targetPoint.Y;

            double dXL = 0;
            double dYT = 0;
            double dXR = 0;
            double dYB = 0;
            double tXpos = 0;
            double tYpos = 0;
            // A target left of the box becomes x = 0, and the box shifts right by the same amount.
            // For example, target (-20, 10) with a 40x20 box gives a left margin of 20 and a box
            // spanning x 20..60.
            if (tX < 0)
            {
                dXL = -tX;
                tXpos = dXL;
                tX = 0;
            }

            if (tY < 0)
            {
                dYT = -tY;
                tYpos = dYT;
                tY = 0;
            }

            // A target past the right or bottom edge keeps its coordinate, with the box left in
            // place and only the far margin grown.
            if (tX > textWidth)
            {
                dXR = tX - textWidth;
            }

            if (tY > textHeight)
            {
                dYB = tY - textHeight;
            }

            Thickness m = new Thickness(dXL, dYT, dXR, dYB);

            // find the intersection

            // points of intersection
            double tL = CalloutViewHelper.IntersectSegment(tX, tY, tXpos + textWidth / 2.0, tYpos + textHeight / 2.0, tXpos, tYpos, tXpos, tYpos + textHeight);
            // Each edge is tested with the same ray, from the target through the box centre.
            // Continuing the example, the ray from (0,10) to (40,20) meets the left edge x = 20 at
            // (20,15), about 20.6 away.
            double tT = CalloutViewHelper.IntersectSegment(tX, tY, tXpos + textWidth / 2.0, tYpos + textHeight / 2.0, tXpos, tYpos, tXpos + textWidth, tYpos);
            double tB = CalloutViewHelper.IntersectSegment(tX, tY, tXpos + textWidth / 2.0, tYpos + textHeight / 2.0, tXpos, tYpos + textHeight, tXpos + textWidth, tYpos + textHeight);
            double tR = CalloutViewHelper.IntersectSegment(tX, tY, tXpos + textWidth / 2.0, tYpos + textHeight / 2.0, tXpos + textWidth, tYpos, tXpos + textWidth, tYpos + textHeight);

            // The ray can also cross the far edges. Taking the smallest distance picks the edge
            // nearest the target.
            double t = System.Math.Min(tL, System.Math.Min(tT, System.Math.Min(tB, tR)));

            double tPX = 0;
            double tPY = 0;
            // When no edge is hit, for example with the target on the box centre, the line
            // collapses onto the target.
            if (double.IsInfinity(t))
            {
                tPX = tX;
                tPY = tY;
            }
            else
            {
                double cenX = tXpos + textWidth / 2.0;
                double cenY = tYpos + textHeight / 2.0;
                double tX1 = tX;
                double tY1 = tY;
                // This recomputes the same unit direction as IntersectSegment, so advancing t
                // along it lands on the intersection point.
                double pLen = System.Math.Sqrt((cenX - tX1) * (cenX - tX1) + (cenY - tY1) * (cenY - tY1));
                double nx = (cenX - tX1) / pLen;
                double ny = (cenY - tY1) / pLen;

                tPX = tX1 + nx * t;
                tPY = tY1 + ny * t;
            }

            line.X1 = tX;
            line.Y1 = tY;
            line.X2 = tPX;
            line.Y2 = tPY;

            return m;
        }

        ///<Summary>
        ///Determines whether a badge is renderable based on the badge's visibility and dimensions.
        ///</Summary>
        internal static bool IsBadgeRenderable(bool badgeVisible, double badgeWidth, double badgeHeight, double badgePaddin)
        {
            // Returns false when the badge is hidden or either dimension is zero or negative.
            if (!badgeVisible || badgeWidth <= 0 || badgeHeight <= 0)
            {
                return false;
            }
            return true;
        }

        ///<Summary>
        ///Gets the extended frame size including the callout and the badge.
        ///</Summary>
        internal static Size GetCalloutSize(Thickness calloutPadding,
                                            double textWidth,
                                            double textHeight,
                                            double badgeWidth,
                                            double badgeHeight,
                                            double badgeGap,
                                            bool badgeVisible)
        {            
            double height = 0;
            double width = 0; 

            double bgWidthLocal = badgeWidth;
            double bgHeightLocal = badgeHeight;

            // Both paddings are always included, even for an empty text with no badge.
            height = calloutPadding.Top + calloutPadding.Bottom;
            width = calloutPadding.Left + calloutPadding.Right;

            // The gap only counts when a badge is shown and is not NaN. A hidden or zero-sized
            // badge contributes neither width nor height.
            if (badgeVisible && badgeWidth > 0 && badgeHeight > 0)
            {                
                if (!double.IsNaN(badgeGap))
                {
                    bgWidthLocal = badgeWidth + badgeGap;
                }
            }
            else
            {                
                bgWidthLocal = 0;
                bgHeightLocal = 0;
            }            
            
            // The badge sits beside the text, so widths add while the height takes the taller of
            // the two. Padding 4 on every side, text 50x16 and badge 12x20 with gap 3 give 8+50+15
            // = 73 by 8+20 = 28.
            double wCalloutPlusBadge = width + textWidth + bgWidthLocal;
            double hCalloutPlusBadge = height + System.Math.Max(textHeight, bgHeightLocal);
            
            Size calloutSize = new Size(wCalloutPlusBadge, hCalloutPlusBadge);
            return calloutSize;
        }

        ///<Summary>
        ///Gets the layout information based on the input parameters.
        ///</Summary>
        internal static CalloutLayout GetCalloutLayout(Thickness padding,
                                                       double textWidth,
                                                       double textHeight,
                                                       double badgeWidth,
                                                       double badgeHeight,
                                                       double badgeGap,
                                                       bool badgeVisible)
        {            
            CalloutLayout layout = new CalloutLayout();

            // The size is computed first because the vertical centring below divides Size.Height.
            layout.Size = GetCalloutSize(padding, textWidth, textHeight, badgeWidth, badgeHeight, badgeGap, badgeVisible);

            if (badgeVisible && badgeWidth > 0 && badgeHeight > 0)
            {
                layout.BadgeRenderable = true;
                // A NaN gap is left out here too, matching GetCalloutSize.
                if (double.IsNaN(badgeGap))
                {
                    badgeGap = 0;
                }
                // The taller part is placed at the top padding and the shorter one is centred in
                // the full height, paddings included. With equal heights, the text branch below is
                // the one used.
                if (textHeight > badgeHeight)
                {
                    layout.TextsLocationX = padding.Left + badgeWidth + badgeGap;                                                            
                    layout.TextsLocationY = padding.Top;
                    layout.BadgeLocationX = padding.Left;
                    // Text starts after the badge and gap. With the numbers above, text X = 4+12+3
                    // = 19.
                    layout.BadgeLocationY = layout.Size.Height / 2 - badgeHeight / 2;
                }
                else
                {
                    // With the earlier example, text 16 high in a 28 high callout gets Y = 14-8 =
                    // 6, and the badge stays at Y = 4.
                    layout.TextsLocationX = padding.Left + badgeWidth + badgeGap;
                    layout.TextsLocationY = layout.Size.Height / 2 - textHeight / 2;
                    layout.BadgeLocationX = padding.Left;
                    layout.BadgeLocationY = padding.Top;
                }
            }
            else
            {
                // Without a badge, the text sits at the padding offset and the badge coordinates
                // are left at zero.
                layout.TextsLocationX = padding.Left;                                                            
                layout.TextsLocationY = padding.Top;
                layout.BadgeLocationX = 0;
                layout.BadgeLocationY = 0;
                layout.BadgeRenderable = false;
            }
            return layout;
        }
    }

    /// <summary>
    /// Holds GetCalloutLayout's result. Locations are offsets from the callout's top-left corner.
    /// </summary>
    internal class CalloutLayout 
    {
        public bool BadgeRenderable { get; set; }
        public double BadgeLocationX { get; set; }
        public double BadgeLocationY { get; set; }
        public double TextsLocationX { get; set; }
        public double TextsLocationY { get; set; }
        public Size Size { get; set; }
    }


    internal class CalloutKey
    {
        public CalloutKey(object item, Series series)
        {
            Item = item;
            Series = series;
        }

        public object Item { get; set; }
        public Series Series { get; set; }

        /// <summary>
        /// Both Item and Series must be non-null here, since each one's GetHashCode is called
        /// directly.
        /// </summary>
        public override int GetHashCode()
        {
            return Item.GetHashCode() ^ Series.GetHashCode();
        }

        /// <summary>
        /// Any other object, including null, falls back to object.Equals, which compares
        /// references.
        /// </summary>
        public override bool Equals(object other)
        {
            CalloutKey otherCalloutKey = other as CalloutKey;
            if (otherCalloutKey == null)
            {
                return base.Equals(other);
            }
            // Item is typed as object, so == compares references: two separately boxed equal
            // values are different keys even though their hash codes match.
            return (Item == otherCalloutKey.Item) && (Series == otherCalloutKey.Series);
        }
    }

}
