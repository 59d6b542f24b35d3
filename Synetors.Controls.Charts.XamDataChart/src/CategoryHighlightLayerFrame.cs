/*
 * Supports animated transitions of category highlight rectangles by blending two keyframe Frames
 * into this one. Each frame keeps its rectangles in a dictionary keyed by a long. Interpolate
 * hands the three dictionaries to a DictInterpolator, which is set up with InterpolateRect as the
 * per-rectangle blend and TimeStamp as the key. InterpolateRect treats NaN numbers and null
 * brushes as missing values, and blends a field only when both ends have it.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// One highlight rectangle of a frame: edges, fill, outline, stroke width, and a TimeStamp used
    /// as its key.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CategoryHighlightFrameRect
    {
        public long TimeStamp
        {
            get;
            set;
        }
        public double Top
        {
            get;
            set;
        }
        public double Left
        {
            get;
            set;
        }
        public double Right
        {
            get;
            set;
        }
        public double Bottom
        {
            get;
            set;
        }
        public Brush Brush
        {
            get;
            set;
        }
        public Brush Outline
        {
            get;
            set;
        }
        public double StrokeThickness
        {
            get;
            set;
        }
        public CategoryHighlightFrameRect()
        {
            TimeStamp = 0;
            // NaN marks an edge or thickness as unset. InterpolateRect recognises unset values
            // through double.IsNaN and does not blend them.
            Top = double.NaN;
            Left = double.NaN;
            Right = double.NaN;
            Left = double.NaN;
            Bottom = double.NaN;
            StrokeThickness = double.NaN;
        }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CategoryHighlightLayerFrame : Frame
    {
        private DictInterpolator<long, CategoryHighlightFrameRect, CategoryHighlightLayerFrame> _interpolator;
        public CategoryHighlightLayerFrame()
        {
            this.Rects = new Dictionary<long, CategoryHighlightFrameRect>();
            // The arguments are the per-rectangle blend, a key selector that returns TimeStamp, a
            // predicate that accepts every rectangle, and a factory that creates blank rectangles
            // with NaN fields.
            this._interpolator = new DictInterpolator<long, CategoryHighlightFrameRect, CategoryHighlightLayerFrame>( 
                this.InterpolateRect, 
                r => r.TimeStamp,
                r => true,
                () => { return new CategoryHighlightFrameRect(); } );
        }
        /// <summary>
        /// Maps a key to a rectangle. Interpolate passes this dictionary together with the min and
        /// max frames' dictionaries.
        /// </summary>
        public Dictionary<long, CategoryHighlightFrameRect> Rects
        {
            get;
            set;
        }
        [UnownedAttribute()]
        protected void InterpolateRect(CategoryHighlightFrameRect interpolated, float p, CategoryHighlightFrameRect min, CategoryHighlightFrameRect max, CategoryHighlightLayerFrame minFrame, CategoryHighlightLayerFrame maxFrame)
        {
            // The key comes from max, or from min when max is null, or falls back to 0 when both
            // are null.
            if (max != null)
            {
                interpolated.TimeStamp = max.TimeStamp;
            } else if (min != null) {
                interpolated.TimeStamp = min.TimeStamp;
            } else {
                interpolated.TimeStamp = 0;
            }
            
            // If min lacks the value, the result is max's value at once, with no gradual blend. If
            // max is also null, the result is NaN.
            if (min == null || double.IsNaN(min.Top))
            {
                interpolated.Top = max != null ? max.Top : double.NaN;
            }
            else
            {
                // If min has a value but max does not, the result becomes NaN at any p, not only
                // at the end of the transition.
                if (max == null || double.IsNaN(max.Top))
                {
                    interpolated.Top = double.NaN;
                }
                else
                {
                    // Linear blend with p as the fraction. For example, min.Top 10, max.Top 30 and
                    // p 0.25 give 10 + 0.25 × 20 = 15.
                    interpolated.Top = min.Top + p * (max.Top - min.Top);
                }
            }
            if (min == null || double.IsNaN(min.Left))
            {
                interpolated.Left = max != null ? max.Left : double.NaN;
            }
            else
            {
                if (max == null || double.IsNaN(max.Left))
                {
                    interpolated.Left = double.NaN;
                }
                else
                {
                    interpolated.Left = min.Left + p * (max.Left - min.Left);
                }
            }
            if (min == null || double.IsNaN(min.Right))
            {
                interpolated.Right = max != null ? max.Right : double.NaN;
            }
            else
            {
                if (max == null || double.IsNaN(max.Right))
                {
                    interpolated.Right = double.NaN;
                }
                else
                {
                    interpolated.Right = min.Right + p * (max.Right - min.Right);
                }
            }
            if (min == null || double.IsNaN(min.Bottom))
            {
                interpolated.Bottom = max != null ? max.Bottom : double.NaN;
            }
            else
            {
                if (max == null || double.IsNaN(max.Bottom))
                {
                    interpolated.Bottom = double.NaN;
                }
                else
                {
                    interpolated.Bottom = min.Bottom + p * (max.Bottom - min.Bottom);
                }
            }
            if (min == null || double.IsNaN(min.StrokeThickness))
            {
                interpolated.StrokeThickness = max != null ? max.StrokeThickness : double.NaN;
            }
            else
            {
                if (max == null || double.IsNaN(max.StrokeThickness))
                {
                    interpolated.StrokeThickness = double.NaN;
                }
                else
                {
                    interpolated.StrokeThickness = min.StrokeThickness + p * (max.StrokeThickness - min.StrokeThickness);
                }
            }
            // Brushes follow the same rule as the numbers, with null meaning missing.
            if (min == null || min.Brush == null)
            {
                interpolated.Brush = max != null ? max.Brush : null;
            }
            else
            {
                if (max == null || max.Brush == null)
                {
                    interpolated.Brush = null;
                }
                else
                {
                    // Both brushes exist, so they are blended with DirectRGB interpolation at
                    // fraction p.
                    interpolated.Brush = BrushUtil.GetInterpolation(min.Brush, p, max.Brush, Synetors.InterpolationMode.DirectRGB);
                }
            }
            if (min == null || min.Outline == null)
            {
                interpolated.Outline = max != null ? max.Outline : null;
            }
            else
            {
                if (max == null || max.Outline == null)
                {
                    interpolated.Outline = null;
                }
                else
                {
                    interpolated.Outline = BrushUtil.GetInterpolation(min.Outline, p, max.Outline, Synetors.InterpolationMode.DirectRGB);
                }
            }
        }
        /// <summary>
        /// Called with p, the progress between frames, and the two keyframes.
        /// </summary>
        public override void Interpolate(float p, Frame min, Frame max)
        {
            // Casts both keyframes to this type, so passing any other kind of Frame throws
            // InvalidCastException.
            CategoryHighlightLayerFrame minFrame = (CategoryHighlightLayerFrame)min;
            CategoryHighlightLayerFrame maxFrame = (CategoryHighlightLayerFrame)max;
            // Fills this frame's Rects from the two keyframes' dictionaries. The frames themselves
            // are passed along as the last two arguments of InterpolateRect.
            this._interpolator.Interpolate(this.Rects, p, minFrame.Rects, maxFrame.Rects, minFrame, maxFrame);
        }
    }
}
