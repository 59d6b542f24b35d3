using System;
using System.Linq;
using System.Windows;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// A rectangle that can be used to find collisions
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class CollisionRect
    {
        private double _x;
        private double _y;
        private double _width;
        private double _height;
        private double _top;
        private double _left;
        private double _right;
        private double _bottom;

        /// <summary>
        /// Left is set before Width, because the Width setter derives Right from the current left.
        /// </summary>
        internal CollisionRect(Rect other)
        {
            this.Left = other.Left;
            this.Top = other.Top;
            this.Width = other.Width;
            this.Height = other.Height;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CollisionRect"/> class.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public CollisionRect(double left, double top, double width, double height)        
        {
            // Top and Left go first because the Width and Height setters compute Right and Bottom
            // from them.
            this.Top = top;
            this.Left = left;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollisionRect"/> class.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="size">Size of the rectangle.</param>
        internal CollisionRect(double left, double top, Size size)
        {
            this.Top = top;
            this.Left = left;
            this.Width = size.Width;
            this.Height = size.Height;
        }

        /// <summary>
        /// Only allowing creation of CollisionRect by two points
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        internal CollisionRect(Point point1, Point point2)
        {            
            // The order of the points does not matter; for example (10,5) and (2,8) give left 2,
            // top 5, width 8, height 3.
            this.Top = Math.Min(point1.Y, point2.Y);
            this.Left = Math.Min(point1.X, point2.X);
            this.Width = Math.Max(Math.Max(point1.X, point2.X) - this.Left, 0);
            this.Height = Math.Max(Math.Max(point1.Y, point2.Y) - this.Top, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollisionRect"/> class.
        /// </summary>
        /// <param name="point1">The top left point.</param>
        /// <param name="size">Size of the rectangle.</param>
        internal CollisionRect(Point point1, Size size)
        {
            this.Top = point1.Y;
            this.Left = point1.X;
            this.Width = size.Width;
            this.Height = size.Height;
        }

        /// <summary>
        /// Constructs an empty CollisionRect
        /// </summary>
        public CollisionRect()
        {
            this.Top = 0.0;
            this.Left = 0.0;
            this.Width = 0.0;
            this.Height = 0.0;
        }
 
        /// <summary>
        /// Gets or sets the X coordinate of the top left point of the box.
        /// </summary>
        public double X
        {
            get 
            {
                return _x;
            }
            set 
            {
                // The X, Left and Right fields are kept in step; Right is recomputed from Width
                // whenever X changes.
                _x = value;

                _left = _x;
                _right = _left + _width;
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate of the top left point of the box.
        /// </summary>
        public double Y
        {
            get 
            {
                return _y;
            }
            set 
            {
                _y = value;

                _top = _y;
                _bottom = _top + _height;
            }            
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public double Width
        {
            get 
            {
                return _width;
            }
            set 
            {
                _width = value;

                // Setting Width moves Right and keeps Left in place.
                _right = _left + _width;                
            }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public double Height
        {
            get 
            {
                return _height;
            }
            set 
            {
                _height = value;

                _bottom = _top + _height;
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate of the top of the rectangle.
        /// </summary>
        public double Top
        {
            get 
            {
                return _top;
            }
            set
            {
                _top = value;
                
                // Assigning through Y recomputes Bottom as well.
                Y = _top;
            }
        }

        /// <summary>
        /// Gets or sets the X coordinate of the left edge of the rectangle.
        /// </summary>
        public double Left
        {
            get 
            {
                return _left;
            }
            set
            {
                _left = value;

                // Assigning through X recomputes Right as well.
                X = _left;
            }
        }

        /// <summary>
        /// Gets or sets the X coordinate of the right edge of the rectangle.
        /// </summary>
        public double Right
        {
            get 
            {
                return _right;
            }
            set 
            {
                _right = value;

                // Setting Right changes Width and keeps Left; _x is not touched, and it already
                // equals _left.
                _width = _right - _left;
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate of the bottom edge of the rectangle.
        /// </summary>
        public double Bottom
        {
            get 
            {
                return _bottom;
            }
            set 
            {
                _bottom = value;

                // Setting Bottom changes Height and keeps Top.
                _height = _bottom - _top;
            }            
        }        

        /// <summary>
        /// Gets a value that indicates whether this instance is empty.
        /// </summary>
        public bool IsEmpty
        {
            get 
            {
                // Only a negative width marks the rect as empty; a zero-size rect is not empty.
                return _width < 0;
            }
        }

        /// <summary>
        /// Returns Empty CollisionRect
        /// </summary>
        public static CollisionRect Empty
        {
            get 
            {
                // Each access returns a fresh instance, so callers may mutate it. The negative
                // infinite width makes IsEmpty true.
                return new CollisionRect(double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, double.NegativeInfinity);                
            }
        }

        /// <summary>
        /// Compares two CollisionRect objects for equality, returns true if they are equal, 
        /// false otherwise.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Equals(CollisionRect value)
        {
            if (value == null) return false;

            if (value.X == this.X && value.Y == this.Y && value.Width == this.Width && value.Height == this.Height)
                return true;
            
            return false;
        }

        /// <summary>
        /// Determines whether a point given by its ( x,y ) coordinates is contained within this instance. Does the actual work.
        /// </summary>     
		private bool ContainsInternal( double x, double y ) 
        {
            // Edges are inclusive; written as x - width <= x0 rather than x <= x0 + width.
            return x >= _x && x - _width <= _x && y >= _y && y - _height <= _y;
        }
            
        /// <summary>
        /// Determines whether a point given by its ( x,y ) coordinates is contained within this instance.
        /// </summary>        
		[ClientName("containsLocation")]
		public bool Contains( double x, double y ) 
        {
            return !IsEmpty && ContainsInternal( x, y );
        }

        /// <summary>
        /// Determines whether a point is contained within this instance.
        /// </summary>        
        [ClientName("containsPoint")]
        internal bool Contains(Point point) 
        {
            return Contains(point.X, point.Y);            
        }

        /// <summary>
        /// Determines whether a rectangle is contained within this instance.
        /// </summary>        
        [ClientName("containsRect")]
        public bool Contains(CollisionRect rect) 
        {
            return !IsEmpty && !rect.IsEmpty && _x <= rect._x && _y <= rect._y && _x + _width >= rect._x + rect._width && _y + _height >= rect._y + rect._height;
        }

        /// <summary>
        /// Expands the rectangle bounding box by the specified amount in all directions. 
        /// This method updates the X, Y, Width, and Height properties. This method 
        /// makes the current rectangle bigger.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void Inflate(double width, double height)
        {
            // Grows by the amount on every side; for example (10,10,4,4) inflated by (1,2) gives
            // (9,8,6,8). Negative amounts shrink the rect.
            this.X -= width;
            this.Y -= height;
            this.Width += width * 2;
            this.Height += height * 2;

            // Shrinking past zero size leaves the rect in the empty state.
            if (_width < 0 || _height < 0)
            {
                this.MakeEmpty();
            }
        }
        
        /// <summary>
        /// Creates a Rect that is marked as empty.
        /// </summary>
        private void MakeEmpty() 
        {
            this.Top = double.PositiveInfinity;
            this.Left = double.PositiveInfinity;
            this.Width = double.NegativeInfinity;
            this.Height = double.NegativeInfinity;
        }

        /// <summary>
        /// Returns true if one Rect intersects with this Rect, and false otherwise.  
        /// If this function is passed an empty Rect then it will return false.
        /// </summary>       
		public bool IntersectsWith( CollisionRect rect ) 
        {
            if (this.IsEmpty || rect.IsEmpty) 
                return false;

		    // Strict comparisons, so rects that only share an edge do not intersect.
		    return (rect.Left < this.Right &&
		            this.Left  < rect.Right &&
		            rect.Top   < this.Bottom &&
		            this.Top   < rect.Bottom);	
        }

        /// <summary>
        /// Update this Rect to be the intersection of another Rect with it.
        /// This is the same as intersect, but without creating a new CollisionRect object,
        /// and modifying the current rect instead.
        /// </summary>
		public void Intersect( CollisionRect other )     
		{
		    if (!IntersectsWith(other)) 
            {
		        MakeEmpty();
                return;
		    }

		    // Fields are written directly so the setters cannot recompute derived edges in the
		    // middle of the update.
		    double x = Math.Max(X, other.X);
		    double y = Math.Max(Y, other.Y);
		    double width = Math.Min(X + Width, other.X + other.Width) - x;
		    double height = Math.Min(Y + Height, other.Y + other.Height) - y;

            if (width < 0) width = 0;
            if (height < 0) height = 0;
            
            _width = width;
            _height = height;
            _x = x;
            _y = y;

            _left = _x;
            _top = _y;
            _right = _left + _width;
            _bottom = _top + _height;
		}

        /// <summary>
        /// Update this Rect to be the union of another Rect with it.
        /// </summary>
        public void Union(CollisionRect other)
        {
            // Union with an empty rect copies the other rect as it is, even if the other rect is
            // empty too.
            if (this.IsEmpty)
            {
                _x = other.X;
                _y = other.Y;
                _width = other.Width;
                _height = other.Height;

                _left = _x;
                _top = _y;
                _right = _left + _width;
                _bottom = _top + _height;

                return;
            }
            if (!other.IsEmpty)
            {
                double x = Math.Min(this.X, other.X);
                double y = Math.Min(this.Y, other.Y);
                double width = this.Width; // default
                double height = this.Height; // default

                // An infinite width would give NaN through Right minus x, so it is carried over
                // explicitly.
                if (other.Width == double.PositiveInfinity || this.Width == double.PositiveInfinity)
                    width = double.PositiveInfinity;
                else
                    width = Math.Max(this.Right, other.Right) - x;

                if (other.Height == double.PositiveInfinity || this.Height == double.PositiveInfinity)
                    height = double.PositiveInfinity;
                else
                    height = Math.Max(this.Bottom, other.Bottom) - y;

                _x = x;
                _y = y;
                _width = width;
                _height = height;

                _left = _x;
                _top = _y;
                _right = _left + _width;
                _bottom = _top + _height;
            }
        }

        /// <summary>
        /// Overrides equals for struct
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals([SwiftParameterLabel("other")] object obj)
        {
            if (obj == null)
                return base.Equals(obj);

            // Returns false if obj is not a CollisionRect.
            CollisionRect r = obj as CollisionRect;
            if ((object)r == null)
                return false;

            return r.Left == this.Left &&
                   r.Top == this.Top &&
                   r.Width == this.Width &&
                   r.Height == this.Height;
        }

        /// <summary>
        /// Overrides get hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // XOR of field hashes, consistent with the field equality used by ==.
            return _x.GetHashCode() ^ _y.GetHashCode() ^ _width.GetHashCode() ^ _height.GetHashCode();
        }

        /// <summary>
        /// Equals operator.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator ==(CollisionRect a, CollisionRect b)
        {
            // Casting to object avoids recursing into this operator.
            if (((object)a == null) && ((object)b == null))
                return true;

            if ((object)a == null)
                return false;

            if ((object)b == null)
                return false;

            if (a._x == b._x && a._y == b._y && a._width == b._width && a._height == b._height)
                return true;

            return false;
        }

        /// <summary>
        /// Not equals operator.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator !=(CollisionRect a, CollisionRect b)
        {
            if ((object)a == null && (object)b == null)
                return false;

            if ((object)a == null)
                return true;

            if ((object)b == null)
                return true;

            if (a._x != b._x || a._y != b._y || a._width != b._width || a._height != b._height)
                return true;

            return false;
        }

        /// <summary>
        /// Copies this instance
        /// </summary>
        /// <returns></returns>
        public CollisionRect Copy()
        {
            return new CollisionRect(this.X, this.Y, this.Width, this.Height);            
        }

    }
}
