/*
 * Tracks how far an overlay's width is cut from each side and derives the width to use.
 */
using System;
using System.Linq;

namespace Synetors.Controls.Charts
{
    internal class OverlayCollisionInfo
    {
        public double RightReduction { get; set; }
        public double LeftReduction { get; set; }
        public double OriginalWidth { get; set; }

        public double DesiredWidth
        {
            get
            {
                // Any reduction differing from OriginalWidth is a collision, and the smaller one
                // wins: original 80, left 60, right 70 gives 60.
                if (this.HasCollided)
                {
                    return Math.Min(this.LeftReduction, this.RightReduction);
                }
                else
                {
                    return this.OriginalWidth;
                }
            }
        }

        public bool HasCollided
        {
            get
            {
                return this.RightReduction != this.OriginalWidth ||
                        this.LeftReduction != this.OriginalWidth;
            }
        }
    }
}
