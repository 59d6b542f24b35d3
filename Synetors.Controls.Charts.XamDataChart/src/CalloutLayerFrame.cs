namespace Synetors.Controls.Charts
{
    using System;
using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
using System.ComponentModel;

    /// <summary>
    /// This is a frame of data that defines the complete visual presentation for a CalloutLayer.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
#pragma warning disable 618
    public class CalloutLayerFrame : Frame
#pragma warning restore 618
    {
        /// <summary>
        /// This is called by the animation controller to interpolate this frame with 2 other similar frames.
        /// </summary>
        /// <param name="p">An interpolation factor between 0 and 1.  0 represents the 'min' frame, and 1 represents the 'max' frame.</param>
        /// <param name="min">One frame to interpolate.</param>
        /// <param name="max">Another frame to interpolate.</param>
        public override void Interpolate(float p, Frame min, Frame max)
        {
            CalloutLayerFrame minF = (CalloutLayerFrame)min;
            CalloutLayerFrame maxF = (CalloutLayerFrame)max;

            FrameExtended.Interpolate(this.CalloutTextColors, p, minF.CalloutTextColors, maxF.CalloutTextColors);
            FrameExtended.Interpolate(this.CalloutBackgrounds, p, minF.CalloutBackgrounds, maxF.CalloutBackgrounds);
            FrameExtended.Interpolate(this.CalloutOutlines, p, minF.CalloutOutlines, maxF.CalloutOutlines);
            FrameExtended.Interpolate(this.CalloutLeaderBrushes, p, minF.CalloutLeaderBrushes, maxF.CalloutLeaderBrushes);

            Interpolate(this.CalloutPaddingsLeft, p, minF.CalloutPaddingsLeft, maxF.CalloutPaddingsLeft);
            Interpolate(this.CalloutPaddingsTop, p, minF.CalloutPaddingsTop, maxF.CalloutPaddingsTop);
            Interpolate(this.CalloutPaddingsRight, p, minF.CalloutPaddingsRight, maxF.CalloutPaddingsRight);
            Interpolate(this.CalloutPaddingsBottom, p, minF.CalloutPaddingsBottom, maxF.CalloutPaddingsBottom);

            Interpolate(this.CalloutCornerRadius, p, minF.CalloutCornerRadius, maxF.CalloutCornerRadius);

            Interpolate(this.CalloutStrokeThicknesses, p, minF.CalloutStrokeThicknesses, maxF.CalloutStrokeThicknesses);
            Interpolate(this.TargetXPositions, p, minF.TargetXPositions, maxF.TargetXPositions);
            Interpolate(this.TargetYPositions, p, minF.TargetYPositions, maxF.TargetYPositions);

            Interpolate(this.LabelXPositions, p, minF.LabelXPositions, maxF.LabelXPositions);
            Interpolate(this.LabelYPositions, p, minF.LabelYPositions, maxF.LabelYPositions);

            // Contents, callout items, contexts and badge images cannot be blended, so each one
            // takes a whole value from one of the two frames.
            InterpolateContents(this.Contents, p, minF.Contents, maxF.Contents);
            InterpolateContents(this.Callouts, p, minF.Callouts, maxF.Callouts);
            InterpolateContents(this.Contexts, p, minF.Contexts, maxF.Contexts);

            FrameExtended.Interpolate(this.BadgeBackground, p, minF.BadgeBackground, maxF.BadgeBackground);
            FrameExtended.Interpolate(this.BadgeOutline, p, minF.BadgeOutline, maxF.BadgeOutline);
            Interpolate(this.BadgeThickness, p, minF.BadgeThickness, maxF.BadgeThickness);
            Interpolate(this.BadgeHeight, p, minF.BadgeHeight, maxF.BadgeHeight);
            Interpolate(this.BadgeWidth, p, minF.BadgeWidth, maxF.BadgeWidth);
            Interpolate(this.BadgeGap, p, minF.BadgeGap, maxF.BadgeGap);
            Interpolate(this.BadgeCorner, p, minF.BadgeCorner, maxF.BadgeCorner);
            InterpolateContents(this.BadgeImage, p, minF.BadgeImage, maxF.BadgeImage);
        }

        /// <summary>
        /// This does not blend values. When p is exactly 0 every slot takes the min value, and for
        /// any other p it takes the max value. ret is resized to the longer of the two lists first,
        /// so the indices below are always in range.
        /// </summary>
        protected static void InterpolateContents(System.Collections.Generic.List<object> ret, float p, System.Collections.Generic.List<object> min, System.Collections.Generic.List<object> max)
        {
            int minC = min.Count;
            int maxC = max.Count;
            int retC = System.Math.Max(minC, maxC);
            if (ret.Count < retC)
            {
                // New slots start as null. Every one of them is overwritten by one of the loops
                // below.
                ret.InsertRange(ret.Count, new object[retC - ret.Count]);
            }
            if (ret.Count > retC)
            {
                ret.RemoveRange(retC, ret.Count - retC);
            }
            // This covers the indices that both lists share.
            for (int i = 0; i < System.Math.Min(minC, maxC); i++)
            {
                if (p == 0)
                {
                    ret[i] = min[i];
                }
                else
                {
                    ret[i] = max[i];
                }
            }
            // When min is shorter, its missing entries are filled with min's last item, or null if
            // min is empty. This lets p = 0 still show something in each slot. For example, min
            // [a, b] and max [w, x, y, z] at p = 0 give [a, b, b, b].
            if (minC < maxC)
            {
                var last = minC > 0 ? min[minC - 1] : null;
                for (int i = minC; i < maxC; i++)
                {
                    if (p == 0)
                    {
                        ret[i] = last;
                    }
                    else
                    {
                        ret[i] = max[i];
                    }
                }
            }
            // This mirrors the case above: when max is shorter, any p other than 0 fills the extra
            // slots with max's last item, or null if max is empty.
            if (minC > maxC)
            {
                var last = maxC > 0 ? max[maxC - 1] : null;
                for (int i = maxC; i < minC; i++)
                {
                    if (p == 0)
                    {
                        ret[i] = min[i];
                    }
                    else
                    {
                        ret[i] = last;
                    }
                }
            }
        }

        /// <summary>
        /// This contains a list of the contents of the callouts for each callout that has been added to the view.
        /// Each item is a UI element which is generated by the XamDataChart when the Content is not assigned.
        /// Each item can be a UI element if it is assigned to the callout's Content property by the user.
        /// Each item can be a string value if the ContentMemberPath property is assigned
        /// </summary>
        public System.Collections.Generic.List<object> Contents
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Callout items.
        /// </summary>
        public System.Collections.Generic.List<object> Callouts
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Callout Context items.
        /// </summary>
        public System.Collections.Generic.List<object> Contexts
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Callout text colors for each callout in the view.
        /// </summary>
        public System.Collections.Generic.List<Brush> CalloutTextColors
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Callout outlines for each callout in the view.
        /// </summary>
        public System.Collections.Generic.List<Brush> CalloutOutlines
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Callout leader brushes for each callout in the view.
        /// </summary>
        public System.Collections.Generic.List<Brush> CalloutLeaderBrushes
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Callout background colors for each callout in the view.
        /// </summary>
        public System.Collections.Generic.List<Brush> CalloutBackgrounds
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Callout stroke thicknesses for each callout in the view.
        /// </summary>
        public System.Collections.Generic.List<double> CalloutStrokeThicknesses
        {
            get;
            set;
        }

        /// <summary>
        /// These four lists hold the per-callout padding sides. They are kept as separate lists so
        /// that each side can be interpolated as a plain double.
        /// </summary>
        public System.Collections.Generic.List<double> CalloutPaddingsLeft
        {
            get;
            set;
        }
        public System.Collections.Generic.List<double> CalloutPaddingsTop
        {
            get;
            set;
        }
        public System.Collections.Generic.List<double> CalloutPaddingsRight
        {
            get;
            set;
        }
        public System.Collections.Generic.List<double> CalloutPaddingsBottom
        {
            get;
            set;
        }
        public System.Collections.Generic.List<double> CalloutCornerRadius
        {
            get;
            set;
        }

        /// <summary>
        /// describes the color of the badge background.
        /// </summary>
        public System.Collections.Generic.List<Brush> BadgeBackground
        {
            get;
            set;
        }
        /// <summary>
        /// describes the color of the badge outline.
        /// </summary>
        public System.Collections.Generic.List<Brush> BadgeOutline
        {
            get;
            set;
        }
        /// <summary>
        /// BadgeVisible is a bool list, and Interpolate does not include it.
        /// </summary>
        public System.Collections.Generic.List<bool> BadgeVisible
        {
            get;
            set;
        }

        /// <summary>
        /// describes the stroke thickness of the badge. 
        /// </summary>
        public System.Collections.Generic.List<double> BadgeThickness
        {
            get;
            set;
        }
        /// <summary>
        /// describes the height of the badge. 
        /// </summary>
        public System.Collections.Generic.List<double> BadgeHeight
        {
            get;
            set;
        }
        /// <summary>
        /// describes the width of the badge.  
        /// </summary>
        public System.Collections.Generic.List<double> BadgeWidth
        {
            get;
            set;
        }
        /// <summary>
        /// describes the gap between the badge and the text. 
        /// </summary>
        public System.Collections.Generic.List<double> BadgeGap
        {
            get;
            set;
        }
        
        /// <summary>
        /// describes the corners of te badge.  
        /// </summary>
        public System.Collections.Generic.List<double> BadgeCorner
        {
            get;
            set;
        }

        /// <summary>
        /// describes the image source of the badge. 
        /// </summary>
        public System.Collections.Generic.List<object> BadgeImage
        {
            get;
            set;
        }


        /// <summary>
        /// Has the list of X positions for each callout in the view.
        /// </summary>
        public System.Collections.Generic.List<double> TargetXPositions
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Y positions for each callout in the view.
        /// </summary>
        public System.Collections.Generic.List<double> TargetYPositions
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of X positions for each callout label associated with a point.
        /// </summary>
        public System.Collections.Generic.List<double> LabelXPositions
        {
            get;
            set;
        }

        /// <summary>
        /// Has the list of Y positions for each callout label associated with a point.
        /// </summary>
        public System.Collections.Generic.List<double> LabelYPositions
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CalloutLayerFrame()
        {
            this.Contents = new System.Collections.Generic.List<object>();
            this.Callouts = new System.Collections.Generic.List<object>();
            this.Contexts = new System.Collections.Generic.List<object>();
            this.CalloutTextColors = new System.Collections.Generic.List<Brush>();
            this.CalloutOutlines = new System.Collections.Generic.List<Brush>();
            this.CalloutLeaderBrushes = new System.Collections.Generic.List<Brush>();
            this.CalloutBackgrounds = new System.Collections.Generic.List<Brush>();
            this.CalloutStrokeThicknesses = new System.Collections.Generic.List<double>();

            this.CalloutPaddingsLeft = new System.Collections.Generic.List<double>();
            this.CalloutPaddingsTop = new System.Collections.Generic.List<double>();
            this.CalloutPaddingsRight = new System.Collections.Generic.List<double>();
            this.CalloutPaddingsBottom = new System.Collections.Generic.List<double>();

            this.CalloutCornerRadius = new System.Collections.Generic.List<double>();

            

            this.TargetXPositions = new System.Collections.Generic.List<double>();
            this.TargetYPositions = new System.Collections.Generic.List<double>();

            this.LabelXPositions = new System.Collections.Generic.List<double>();
            this.LabelYPositions = new System.Collections.Generic.List<double>();

            // badge properties
            this.BadgeBackground = new System.Collections.Generic.List<Brush>();
            this.BadgeOutline = new System.Collections.Generic.List<Brush>();
            this.BadgeHeight = new System.Collections.Generic.List<double>();
            this.BadgeWidth = new System.Collections.Generic.List<double>();
            this.BadgeGap = new System.Collections.Generic.List<double>();
            this.BadgeCorner = new System.Collections.Generic.List<double>();
            this.BadgeThickness = new System.Collections.Generic.List<double>();
            this.BadgeVisible = new System.Collections.Generic.List<bool>();
            this.BadgeImage = new System.Collections.Generic.List<object>();
        }
    }
}
