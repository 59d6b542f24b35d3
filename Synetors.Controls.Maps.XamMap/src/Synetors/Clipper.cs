using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors
{
    /// <summary>
    /// Clips a stream of points to a rectangle, one edge after the other (Sutherland-Hodgman).
    /// Points go in through Add and the clipped points come out in Target. Setting Target ends
    /// the current polygon or polyline: a closed one gets its closing edge clipped first.
    /// </summary>
    internal class Clipper
    {
        private readonly IEdge first;
        private readonly Output output = new Output();

        /// <summary>
        /// Clips to every edge of window.
        /// </summary>
        public Clipper(Rect window, bool isClosed)
            : this(window.Left, window.Bottom, window.Right, window.Top, isClosed)
        {
        }

        /// <summary>
        /// Clips to the edges given; an edge that is NaN does not clip. Top is the smaller Y.
        /// </summary>
        public Clipper(double left, double bottom, double right, double top, bool isClosed)
        {
            IEdge next = this.output;

            if (!double.IsNaN(top))
            {
                next = new Edge(next, isClosed, p => p.Y >= top, (a, b) => new Point(a.X + ((b.X - a.X) * (top - a.Y) / (b.Y - a.Y)), top));
            }

            if (!double.IsNaN(right))
            {
                next = new Edge(next, isClosed, p => p.X <= right, (a, b) => new Point(right, a.Y + ((b.Y - a.Y) * (right - a.X) / (b.X - a.X))));
            }

            if (!double.IsNaN(bottom))
            {
                next = new Edge(next, isClosed, p => p.Y <= bottom, (a, b) => new Point(a.X + ((b.X - a.X) * (bottom - a.Y) / (b.Y - a.Y)), bottom));
            }

            if (!double.IsNaN(left))
            {
                next = new Edge(next, isClosed, p => p.X >= left, (a, b) => new Point(left, a.Y + ((b.Y - a.Y) * (left - a.X) / (b.X - a.X))));
            }

            this.first = next;
        }

        /// <summary>
        /// Gets or sets the list that receives the clipped points.
        /// </summary>
        public IList<Point> Target
        {
            get
            {
                return this.output.Target;
            }

            set
            {
                this.first.Flush();
                this.output.Target = value;
            }
        }

        /// <summary>
        /// Adds the next point of the polygon or polyline.
        /// </summary>
        public void Add(Point point)
        {
            this.first.Add(point);
        }

        private interface IEdge
        {
            void Add(Point point);

            void Flush();
        }

        private class Output : IEdge
        {
            public IList<Point> Target;

            public void Add(Point point)
            {
                if (this.Target != null)
                {
                    this.Target.Add(point);
                }
            }

            public void Flush()
            {
            }
        }

        private class Edge : IEdge
        {
            private readonly IEdge next;
            private readonly bool isClosed;
            private readonly Func<Point, bool> inside;
            private readonly Func<Point, Point, Point> intersect;
            private bool started;
            private Point firstPoint;
            private Point previous;

            public Edge(IEdge next, bool isClosed, Func<Point, bool> inside, Func<Point, Point, Point> intersect)
            {
                this.next = next;
                this.isClosed = isClosed;
                this.inside = inside;
                this.intersect = intersect;
            }

            public void Add(Point point)
            {
                if (!this.started)
                {
                    this.started = true;
                    this.firstPoint = point;
                }
                else if (this.inside(this.previous) != this.inside(point))
                {
                    this.next.Add(this.intersect(this.previous, point));
                }

                if (this.inside(point))
                {
                    this.next.Add(point);
                }

                this.previous = point;
            }

            public void Flush()
            {
                if (this.started && this.isClosed && this.inside(this.previous) != this.inside(this.firstPoint))
                {
                    this.next.Add(this.intersect(this.previous, this.firstPoint));
                }

                this.started = false;
                this.next.Flush();
            }
        }
    }
}
