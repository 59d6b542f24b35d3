/*
 * Computes the axis-aligned bounding box of a rectangle rotated about its own center or about a
 * given point, and tests that box against a view. Initialize stores the unrotated rectangle in
 * CurrentRect and the rotated extent in BoundingRect. IsOutOfView reads only BoundingRect, so
 * Initialize must run first; otherwise the test uses a zero-sized rectangle at the origin.
 */
using System;
using System.Windows;
using Synetors.Collections;

namespace Synetors.Controls.Grids
{
    internal class RotationHelper
    {
        /// <summary>
        /// Holds four corners as x,y pairs: (left,top), (left,bottom), (right,top), (right,bottom).
        /// The array is reused across calls, so Initialize allocates nothing.
        /// </summary>
        double[] _corners;
        Rect _boundingRect;
        Rect _currentRect;

        internal RotationHelper()
        {
            _corners = new double[8];
            _boundingRect = new Rect();
            _currentRect = new Rect();
        }

        internal Rect CurrentRect { get { return _currentRect; } }

        internal Rect BoundingRect { get { return _boundingRect; } }

        internal void Initialize(double left, double top, double right, double bottom, double rotationInDegrees, bool adjustForAngle = false)
        {
            InitializeImpl(left, top, right, bottom, rotationInDegrees, 0, 0, true, adjustForAngle);
        }

        internal void Initialize(double left, double top, double right, double bottom, double rotationInDegrees, double centerX, double centerY, bool adjustForAngle = false)
        {
            InitializeImpl(left, top, right, bottom, rotationInDegrees, centerX, centerY, false, adjustForAngle);
        }

        /// <summary>
        /// When calculateCenter is true, centerX and centerY are ignored and the rotation is about
        /// the rectangle's own center.
        /// </summary>
        void InitializeImpl(double left, double top, double right, double bottom, double rotationInDegrees, double centerX, double centerY, bool calculateCenter, bool adjustForAngle)
        {
            // Inverted edges give a zero width or height instead of a negative size.
            var w = Math.Max(right - left, 0);
            var h = Math.Max(bottom - top, 0);

            // adjustForAngle swaps width and height about the same center: 0,0 to 100,40 becomes
            // left 30, top -30, 40 wide and 100 tall, still centered on 50,20.
            if (adjustForAngle)
            {
                left = left + (w / 2) - (h / 2);
                top = top + (h / 2) - (w / 2);

                var temp = h;
                h = w;
                w = temp;
            }

            right = left + w;
            bottom = top + h;
            _currentRect.X = left;
            _currentRect.Y = top;
            _currentRect.Width = w;
            _currentRect.Height = h;

            double center_x = calculateCenter ? left + (w / 2) : centerX;
            double center_y = calculateCenter ? top + (h / 2) : centerY;
            double radians = SpreadsheetUtilities.ToRadians(rotationInDegrees);
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);

            var corners = _corners;
            corners[0] = corners[2] = left;
            corners[1] = corners[5] = top;
            corners[4] = corners[6] = right;
            corners[3] = corners[7] = bottom;

            double max_x = 0, max_y = 0, min_x = 0, min_y = 0;
            // Rotates each corner about the center and tracks the extremes. For example, the 100
            // by 40 rectangle at the origin rotated 90 degrees about 50,20 has corners spanning x
            // 30 to 70 and y -30 to 70, giving a 40 by 100 bounding box.
            for (int i = 0; i < 7; i += 2)
            {
                // rotate 
                double temp_x = (cos * (corners[i] - center_x)) - (sin * (corners[i + 1] - center_y)) + center_x;
                // The new x is held in temp_x because this line still needs the unrotated x.
                corners[i + 1] = (sin * (corners[i] - center_x)) + (cos * (corners[i + 1] - center_y)) + center_y;
                corners[i] = temp_x;
                if (i == 0)
                {
                    min_x = max_x = corners[0];
                    min_y = max_y = corners[1];
                }
                else
                {
                    if (max_x < corners[i])
                        max_x = corners[i];
                    else if (min_x > corners[i]) min_x = corners[i];

                    if (max_y < corners[i + 1])
                        max_y = corners[i + 1];
                    else if (min_y > corners[i + 1]) min_y = corners[i + 1];
                }
            }
            _boundingRect.X = min_x;
            _boundingRect.Y = min_y;
            _boundingRect.Width = max_x - min_x;
            _boundingRect.Height = max_y - min_y;
        }

        /// <summary>
        /// Returns true only when the bounding box lies wholly beyond one edge of the view; a box
        /// that touches an edge counts as in view.
        /// </summary>
        internal bool IsOutOfView(double viewLeft, double viewTop, double viewRight, double viewBottom)
        {
            return
                _boundingRect.Left > viewRight ||
                _boundingRect.Top > viewBottom ||
                _boundingRect.Right < viewLeft ||
                _boundingRect.Bottom < viewTop;
        }
    }
}
