/*
 * Builds a Delaunay triangulation of 2-D points with an incremental left-to-right sweep. Point
 * positions are sorted by x then y, and a large super triangle encloses them. Each new point
 * removes every triangle whose circumcircle contains it, then fans new triangles from the hole's
 * boundary edges to the point. Triangles whose circumcircle lies wholly left of the current point
 * move to a completed list and are not tested again. SetupContext puts all run state in a
 * TriangulatorContext guarded by ContextLock, and Triangulate or TriangulateAsync then drive Step
 * in chunks through ScheduleStep. The last Step fills Result with original point indices, dropping
 * triangles that touch the super triangle, while progress reaches TriangulationStatusChanged
 * through the Dispatcher.
 */
using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Synetors;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Metadata about what the status of a Triangulator is,
    /// used for notifying event handlers.
    /// </summary>
    public class TriangulationStatusEventArgs : EventArgs
    {
        /// <summary>
        /// The status of the Triangulator.  The value will be 100 when it is complete.
        /// </summary>
        public int CurrentStatus { get; set; }

        /// <summary>
        /// A unified constructor for the status event arguments.
        /// </summary>
        /// <param name="currentStatus">The value for the CurrentStatus field.</param>
        public TriangulationStatusEventArgs(int currentStatus)
        {
            // The Triangulator raises this in steps of 5 as chunks finish and sets it to 100 only
            // after Result has been filled.
            this.CurrentStatus = currentStatus;
        }
    }

    /// <summary>
    /// Joins vertex B to vertex E, where vertex numbers are positions in the sorted order and count
    /// to count+2 name the super-triangle corners; EdgeComparer ignores direction.
    /// </summary>
    internal class HalfEdge
    {
        public HalfEdge(int b, int e)
        {
            this.B = b;
            this.E = e;
        }
        public int B { get; set; }
        public int E { get; set; }
    }
    internal class HalfEdgeSet : IEnumerable<HalfEdge>
    {
        /// <summary>
        /// Used as a set: the keys are the edges and every value is null. Keys compare through
        /// EdgeComparer, so (B,E) and (E,B) are one entry.
        /// </summary>
        private Dictionary<HalfEdge, object> edges;

        public HalfEdgeSet()
        {
            this.edges = new Dictionary<HalfEdge, object>(new EdgeComparer());
        }

        public IEnumerator<HalfEdge> GetEnumerator()
        {
            return this.edges.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Add(HalfEdge edge)
        {
            // Dictionary.Add throws on a key already present, so Step checks Contains first and
            // removes the edge instead.
            this.edges.Add(edge, null);
        }

        public void Remove(HalfEdge edge)
        {
            this.edges.Remove(edge);
        }

        public void Clear()
        {
            this.edges.Clear();
        }

        public int Count 
        {
            get
            {
                return this.edges.Count;
            }
        }

        public bool Contains(HalfEdge edge)
        {
            return this.edges.ContainsKey(edge);
        }
    }


    /// <summary>
    /// Two edges are equal when they join the same two vertices in either direction, which lets the
    /// shared edge of two adjacent removed triangles cancel out in Step.
    /// </summary>
    internal class EdgeComparer: IEqualityComparer<HalfEdge>
    {
        #region IEqualityComparer<HalfEdge> Members

        public bool Equals(HalfEdge e1, HalfEdge e2)
        {
            return ((e1.B == e2.B && e1.E == e2.E)
               || (e1.B == e2.E && e1.E == e2.B));
        }

        public int GetHashCode(HalfEdge e1)
        {
            // The hash is 65536 times the larger vertex plus the smaller, so like Equals it
            // ignores direction; edge (3,7) or (7,3) hashes to 65536*7+3 = 458755.
            return (2 << 15) * Math.Max(e1.B, e1.E) + Math.Min(e1.B, e1.E);
        }

        #endregion
    }

    /// <summary>
    /// Tests a point against the circumcircle of a triangle and leaves the outcome in Complete and
    /// Inside for the caller to read.
    /// </summary>
    internal class PointTester
    {
        public bool Complete;
        public bool Inside;

        /// <summary>
        /// Finds the circumcenter (mx, my) where the perpendicular bisectors of P1P2 and P2P3
        /// cross, picking formulas that never divide by a zero y difference. Example: P1=(0,0),
        /// P2=(2,0), P3=(0,2) gives m1=0, so mx=1, my=1 and squared radius r=2. The point (1,1.5)
        /// is then Inside, and (3,0) is Complete.
        /// </summary>
        public bool Test(double PX,double PY,double P1X,double P1Y,double P2X,double P2Y,double P3X,double P3Y)
        {
            double m1 = Math.Abs(P1Y-P2Y);
            double m2 = Math.Abs(P2Y-P3Y);
            double mx = 0, my = 0;

            // All three y values are equal, so the points lie on one horizontal line and no circle
            // through them exists.
            if(m1 == 0 && m2 == 0)
            {
                this.Inside = false;
                this.Complete = false;
                return false;
            }

            // P1P2 is horizontal, so its bisector is the vertical line x = mx, and my comes from
            // the bisector of P2P3.
            if(m1 == 0 && m2 != 0)
            {
                mx = (P2X + P1X)/2;
                my = (0 - (P3X - P2X)/(P3Y - P2Y))*(mx - (P2X + P3X)/2) + (P2Y + P3Y)/2;
            }

            if(m1 != 0 && m2 == 0)
            {
                mx = (P3X + P2X)/2;
                my = (0 - (P2X - P1X)/(P2Y - P1Y))*(mx - (P1X + P2X)/2) + (P1Y + P2Y)/2;
            }

            if(m1 != 0 && m2 != 0)
            {
                double x21 = -(P2X - P1X)/(P2Y - P1Y);
                double x32 = -(P3X - P2X)/(P3Y - P2Y);

                double xx21 = (P1X+P2X)/2;
                double xx32 = (P2X+P3X)/2;
                double yy21 = (P1Y+P2Y)/2;
                double yy32 = (P2Y+P3Y)/2;

                mx = (x21 * xx21 - x32 * xx32 + yy32 - yy21)/(x21 - x32);
                // my is evaluated on the bisector of whichever edge, P1P2 or P2P3, has the larger
                // y difference; both bisectors pass through the center.
                my = (m1 > m2) ? (x21 * (mx - xx21) + yy21) : (x32 * (mx - xx32) + yy32);
            }


            double dx = P2X-mx;
            double dy = P2Y-my;
            // r and dist are both squared distances, so they compare without taking a square root.
            double r = dx*dx+dy*dy;

            dx = PX-mx;
            dy = PY-my;
            double dist = dx*dx+dy*dy;

            this.Inside = dist <= r;
            // Complete means the point lies right of the circle's rightmost x, mx plus the radius.
            // Step feeds points in increasing x, so no later point can fall inside this circle and
            // the triangle is final. Complete also implies dist > r, so Complete and Inside are
            // never both true.
            this.Complete = (mx < PX && (PX-mx)*(PX-mx) > r);

            return true;
        }
    }

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.WidgetModuleAttribute("GeographicMap")]
    public class TriangulationSourcePointRecord
    {
        /// <summary>
        /// Location of one input point; Value is its data value carried alongside, while the
        /// Triangulator itself works only on the x and y lists.
        /// </summary>
        public Point Point { get; set; }

        public float Value { get; set; }
    }

    /// <summary>
    /// Holds all state of one triangulation run, so a run is replaced or dropped by swapping the
    /// single Context reference.
    /// </summary>
    internal class TriangulatorContext
    {
        public int Count;
        public IList<double> XColumn;
        public IList<double> YColumn;
        public List<Triangle> Result;
        public Point S0;
        public Point S1;
        public Point S2;
        public LinkedList<Triangle> TriangleList;
        public LinkedList<Triangle> CompletedList;
        /// <summary>
        /// Indices[k] is the original index of the k-th point in x-then-y order; vertex numbers in
        /// TriangleList and CompletedList refer to k, not to the original index.
        /// </summary>
        public List<int> Indices;
        public HalfEdgeSet EdgeBuffer;
        public PointTester PointTester;
        /// <summary>
        /// Number of sorted positions one Step adds.
        /// </summary>
        public int StepSize;
        /// <summary>
        /// CurrentStart to CurrentEnd is the half-open range of sorted positions the next Step
        /// processes.
        /// </summary>
        public int CurrentStart;
        public int CurrentEnd;
        /// <summary>
        /// Decides whether ScheduleStep runs the next Step on a new thread or directly.
        /// </summary>
        public bool Async;
    }

    internal class Triangulator: DependencyObject
    {
        public Triangulator(int count, IList<double>xColumn, IList<double>yColumn)
        {
            this._count = count;
            this._xColumn = xColumn;
            this._yColumn = yColumn;
        }

        private int _count;
        private IList<double>_xColumn;
        private IList<double> _yColumn;
        /// <summary>
        /// Progress value sent with TriangulationStatusChanged and returned by Status.
        /// </summary>
        private int _status;
        public event TriangulationStatusEventHandler TriangulationStatusChanged;
        /// <summary>
        /// Guards Context. Monitor locks are reentrant, so Step can call ScheduleStep, and
        /// ScheduleStep can call Step, while the lock is already held.
        /// </summary>
        private object ContextLock = new object();

        /// <summary>
        /// Each chunk executes on a new thread, and this returns right after scheduling the first
        /// one; with fewer than three points nothing is scheduled.
        /// </summary>
        public void TriangulateAsync()
        {
            lock (ContextLock)
            {
                this.SetupContext();
                if (this.Context == null)
                {
                    return;
                }
                this.Context.Async = true;
                this.ScheduleStep();
            }
           
        }

        /// <summary>
        /// Step and ScheduleStep call each other on the calling thread until the last chunk is
        /// done, so Result is complete when this returns.
        /// </summary>
        public void Triangulate()
        {
            lock (ContextLock)
            {
                this.SetupContext();
                if (this.Context == null)
                {
                    return;
                }
                this.Context.Async = false;
                this.ScheduleStep();
            }
        }

        /// <summary>
        /// Builds a fresh TriangulatorContext and installs it only at the end; the early return for
        /// fewer than three points leaves Context unchanged.
        /// </summary>
        private void SetupContext()
        {
            int count = this._count;
            IList<double> xColumn = this._xColumn;
            IList<double> yColumn = this._yColumn;
            List<Triangle> result = new List<Triangle>();
            
            // empty
            if (count < 3) return;

            // create auxiliary Indices with capacity
            List<int> aIndices = new List<int>{Capacity = count};

            // Only these index positions get reordered; the caller's x and y lists stay as given.
            for (int i = 0; i < count; i++)
            {
                aIndices.Add(i);
            }

            // sort by x
            aIndices
                .Sort((int a, int b) =>
                    {
                        // Orders by x with ties broken by y, so the sweep visits points left to
                        // right as the Complete test needs; identical points compare as 0.
                        return xColumn[a] < xColumn[b] ? -1
                            : xColumn[a] > xColumn[b] ? 1
                            : yColumn[a] < yColumn[b] ? -1
                            : yColumn[a] > yColumn[b] ? 1
                            : 0;
                    });

            // get bounds
            double minX = xColumn[aIndices[0]];
            // After the sort the first and last entries give the x range directly, so only y needs
            // the loop below.
            double maxX = xColumn[aIndices[count - 1]];
            double minY = yColumn[aIndices[0]];
            double maxY = minY;

            for (int i = 1; i < count; i++)
            {
                minY = Math.Min(minY, yColumn[aIndices[i]]);
                maxY = Math.Max(maxY, yColumn[aIndices[i]]);
            }
            // compute super triangle
            double gw = maxX - minX,
                gh = maxY - minY,
                delta = Math.Max(gw, gh),
                midX = (maxX + minX) / 2,
                midY = (maxY + minY) / 2;
            // Super triangle with corners numbered count, count+1 and count+2, far larger than the
            // data so every point lies inside. Example: x in [0,10] and y in [0,4] give delta 10,
            // middle (5,2), and corners (-195,-8), (5,202) and (205,-8).
            Point s0 = new Point(midX - 20 * delta, midY - delta),
                s1 = new Point(midX, midY + 20 * delta),
                s2 = new Point(midX + 20 * delta, midY - delta);

            // create buffer for the triangle list
            LinkedList<Triangle> tl = new LinkedList<Triangle>();
            // append first triangle ( s0, s1, s2 ) to the list
            tl.AddFirst(new Triangle{ V1 = count, V2 = count + 1, V3 = count + 2});
            // Receives triangles that no later point can affect, keeping them out of TriangleList
            // so each new point tests fewer triangles.
            LinkedList<Triangle> completedList = new LinkedList<Triangle>();
            // create buffer for the edge list - edges are stored packed
            // so they can be used for the dictionary
            HalfEdgeSet edgeBuffer = new HalfEdgeSet();

            // create point tester
            PointTester pointTester = new PointTester();

            TriangulatorContext context = new TriangulatorContext();
            context.Count = count;
            context.S0 = s0;
            context.S1 = s1;
            context.S2 = s2;
            context.CompletedList = completedList;
            context.EdgeBuffer = edgeBuffer;
            context.Indices = aIndices;
            context.PointTester = pointTester;
            context.Result = result;
            context.TriangleList = tl;
            context.XColumn = xColumn;
            context.YColumn = yColumn;

            // adding one point in each thread iteration is too short, break the work into pieces
            int divisions = 1;
            // Above 3000 points the work is split into 20 chunks; otherwise one chunk does
            // everything.
            if (count > 3000)
            {
                divisions = 20;
            }

            // Example: 5000 points give StepSize 250, while 3001 give ceil(150.05) = 151, and Step
            // clamps the last chunk's end to 3001.
            context.StepSize = (int)(Math.Ceiling((double)count / (double)divisions));
            context.CurrentStart = 0;
            context.CurrentEnd = context.StepSize;
            this._status = 0;
            NotifyStatus();
            // Replacing Context makes any pending async thread from an earlier run skip its Step,
            // since that thread compares against the context it captured.
            this.Context = context;
        }

        private void NotifyStatus()
        {
            // BeginInvoke queues the notification, so handlers run later on the owning thread
            // rather than inside the lock. A runtime without a dispatcher (Mono) sends none.
            this.Dispatcher?.BeginInvoke(new ThreadStart(DoNotifyStatus));
        }

        /// <summary>
        /// Reads _status when the queued call runs, so a handler may see a later value than the one
        /// current when it was queued.
        /// </summary>
        private void DoNotifyStatus()
        {
            if (TriangulationStatusChanged != null)
            {
                TriangulationStatusChanged(this, new TriangulationStatusEventArgs(this._status));
            }
        }
        // api method for getting result data
        public List<Triangle> GetResult()
        {
            // Null before any run with three or more points has been set up, or after Cancel;
            // during an async run the list may still be filling.
            if (this.Context == null)
            {
                return null;
            }
            return this.Context.Result;
        }

        private TriangulatorContext Context { get; set;}

        // next step of the triangulation, coming up with one more point inside a temp triangle,
        // fixing the surrounding triangles and finding new triangles
        private void Step()
        {
            // Adds the points at sorted positions CurrentStart to CurrentEnd-1, then either
            // finalizes Result or advances the window and schedules the next call.
            lock (ContextLock)
            {
                if (this.Context == null)
                {
                    return;
                }
                TriangulatorContext context = this.Context;

                int count = this.Context.Count;
                IList<double> xColumn = this.Context.XColumn;
                IList<double> yColumn = this.Context.YColumn;
                List<int> indices = this.Context.Indices;
                Point s0 = this.Context.S0;
                Point s1 = this.Context.S1;
                Point s2 = this.Context.S2;
                List<Triangle> result = this.Context.Result;
                LinkedList<Triangle> tl = this.Context.TriangleList;
                LinkedList<Triangle> completedList = this.Context.CompletedList;
                PointTester testPoint = this.Context.PointTester;
                HalfEdgeSet edgeBuffer = this.Context.EdgeBuffer;
                int start = this.Context.CurrentStart;
                int end = this.Context.CurrentEnd;
                
                for (int i = start; i < end; i++)
                {
                    // The set must hold only the hole boundary for the current point, so it starts
                    // empty for each point.
                    edgeBuffer.Clear();
                    double pX = 0, pY = 0;
                    if (i < count)
                    {
                        pX = xColumn[indices[i]];
                        pY = yColumn[indices[i]];
                    }
                    else if (i == count)
                    {
                        pX = s0.X;
                        pY = s0.Y;
                    }
                    else if (i == count + 1)
                    {
                        pX = s1.X;
                        pY = s1.Y;
                    }
                    else
                    {
                        pX = s2.X;
                        pY = s2.Y;
                    }

                    // next is saved before current can be removed, so removal does not break the
                    // walk; triangles added for this point are appended after the walk and are not
                    // tested against it.
                    LinkedListNode<Triangle> current = tl.First;
                    LinkedListNode<Triangle> next = null;
                    while (current != null)
                    {
                        // for each triangle
                        next = current.Next;
                        Triangle t = current.Value;

                        int V1 = t.V1;
                        int V2 = t.V2;
                        int V3 = t.V3;
                        double s0X = 0, s0Y = 0, s1X = 0, s1Y = 0, s2X = 0, s2Y = 0;

                        if (V1 < count)
                        {
                            s0X = xColumn[indices[V1]];
                            s0Y = yColumn[indices[V1]];
                        }
                        else if (V1 == count)
                        {
                            s0X = s0.X;
                            s0Y = s0.Y;
                        }
                        else if (V1 == count + 1)
                        {
                            s0X = s1.X;
                            s0Y = s1.Y;
                        }
                        else
                        {
                            s0X = s2.X;
                            s0Y = s2.Y;
                        }

                        if (V2 < count)
                        {
                            s1X = xColumn[indices[V2]];
                            s1Y = yColumn[indices[V2]];
                        }
                        else if (V2 == count)
                        {
                            s1X = s0.X;
                            s1Y = s0.Y;
                        }
                        else if (V2 == count + 1)
                        {
                            s1X = s1.X;
                            s1Y = s1.Y;
                        }
                        else
                        {
                            s1X = s2.X;
                            s1Y = s2.Y;
                        }

                        if (V3 < count)
                        {
                            s2X = xColumn[indices[V3]];
                            s2Y = yColumn[indices[V3]];
                        }
                        else if (V3 == count)
                        {
                            s2X = s0.X;
                            s2Y = s0.Y;
                        }
                        else if (V3 == count + 1)
                        {
                            s2X = s1.X;
                            s2Y = s1.Y;
                        }
                        else
                        {
                            s2X = s2.X;
                            s2Y = s2.Y;
                        }

                        // The return value is not checked. For a collinear triangle, Complete
                        // and Inside are both false.
                        testPoint.Test(pX, pY, s0X, s0Y, s1X, s1Y, s2X, s2Y);
                            
                        // if point is in circle
                        if (testPoint.Complete)
                        {
                            // move triangle from list to completed list
                            completedList.AddLast(t);
                            tl.Remove(current);
                        }
                        
                        // The point lies inside this triangle's circumcircle, so the triangle is
                        // removed. Its three edges are toggled in the set, and an edge shared with
                        // another removed triangle is added and then removed, leaving only the
                        // boundary of the hole.
                        if (testPoint.Inside)
                        {
                            // add 3 new half edges, remove if duplicate
                            HalfEdge he = new HalfEdge(V1, V2);
                                
                            if(edgeBuffer.Contains( he ))
                            {
                                edgeBuffer.Remove( he );
                            }
                            else
                            {
                                edgeBuffer.Add( he );
                            }

                            he = new HalfEdge(V2, V3);
                                
                            if(edgeBuffer.Contains( he ))
                            {
                                edgeBuffer.Remove( he );
                            }
                            else
                            {
                                edgeBuffer.Add( he );
                            }

                            he = new HalfEdge(V3, V1);
                                
                            if(edgeBuffer.Contains( he ))
                            {
                                edgeBuffer.Remove( he );
                            }
                            else
                            {
                                edgeBuffer.Add( he );
                            }

                            // remove triangle from list
                            tl.Remove(current);
                        }
                        current = next;
                    }

                    // retriangulate
                    foreach(var edge in edgeBuffer)
                    {
                        // Each boundary edge plus the new point at sorted position i forms one new
                        // triangle; a hole bounded by four edges yields four triangles fanned
                        // around i.
                        Triangle newTri = new Triangle();
                        newTri.V1 = edge.B;
                        newTri.V2 = edge.E;
                        newTri.V3 = i;
                        tl.AddLast(newTri);
                    }

                }
                // check if done

                if (end == count)
                {
                    // Triangles with any super-triangle corner (number count or above) are
                    // dropped, and sorted positions are mapped back to original point indices
                    // through indices.
                    for(LinkedListNode<Triangle> curr = completedList.First;
                        curr != null; curr = curr.Next)
                    {
                        Triangle t = curr.Value;
                        if (t.V1 < count && t.V2 < count && t.V3 < count)
                        {
                            result.Add(new  Triangle{ V1 = indices[t.V1], V2 = indices[t.V2], V3 = indices[t.V3] });
                        }
                    }

                    // Triangles still open in the list after the last point are final as well.
                    for (LinkedListNode<Triangle> curr = tl.First;
                        curr != null; curr = curr.Next)
                    {
                        Triangle t = curr.Value;
                        if (t.V1 < count && t.V2 < count && t.V3 < count)
                        {
                            result.Add(new Triangle { V1 = indices[t.V1], V2 = indices[t.V2], V3 = indices[t.V3] });
                        }
                    }
                    this._status = 100;
                    this.NotifyStatus();
                }
                else
                {
                    // Moves the window on by StepSize, clamped so the final chunk ends exactly at
                    // count, which is the value the done check compares against.
                    start = end;
                    end = end + this.Context.StepSize;

                    if (end > count)
                    {
                        end = count;
                    }
                    this.Context.CurrentStart = start;
                    this.Context.CurrentEnd = end;

                    // rough progress estimate
                    this._status += (int)Math.Floor(5d);
                    // In a 20-chunk run the status after chunk k is 5k, reaching 95 before the
                    // final chunk sets 100.
                    this.NotifyStatus();

                    // Synchronous runs recurse here once per chunk, so the depth is at most the
                    // number of divisions.
                    this.ScheduleStep();
                }
            }
        }

        public void Cancel()
        {
            lock (ContextLock)
            {
                // Once Context is null, GetResult returns null and any queued async Step returns
                // without doing work.
                this.Context = null;
            }
        }

        private void ScheduleStep()
        {
            lock (ContextLock)
            {
                if (this.Context.Async)
                {
                    // The thread captures this context; if Cancel or a new run has replaced
                    // Context by the time it takes the lock, it does nothing.
                    TriangulatorContext scheduled = this.Context;
                    Thread thread = new Thread(new ThreadStart(() =>
                    {
                        lock (ContextLock)
                        {
                            if (this.Context == scheduled)
                            {
                                this.Step();
                            }
                        }
                    }));
                    thread.Start();
                }
                else
                {
                    this.Step();
                }
            }
        }

        /// <summary>
        /// Progress of the latest run, from 0 to 100.
        /// </summary>
        public int Status { get { return this._status; } }
    }
}
