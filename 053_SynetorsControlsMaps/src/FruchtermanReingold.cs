/*
 * Runs a force-directed layout. Each iteration adds repulsion for every node pair and attraction
 * along every connection into per-node displacement arrays. LimitDisplacement then moves each node
 * by at most the current temperature, clamps it into Width by Height, writes it to the node and
 * clears the displacements. The temperature starts at a tenth of the shorter side and shrinks 5%
 * per iteration until Iterations is reached or it falls to 1% of its start. With Beautify on and
 * fewer than 251 nodes, a second cooler pass works on node rectangles, so overlaps push hard and
 * gaps are measured edge to edge.
 */
using System.Windows;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Synetors.Controls.Maps
{
    #region FruchtermanReingold

    internal class FruchtermanReingold : BasicGraphLayoutAlgorithm
    {
        #region Members

        private List<NetworkNodeNode> _nodes;
        private NetworkNodeConnection[] _connections;
        /// <summary>
        /// Float working copies of node positions, indexed like _nodes; forces read these, not the
        /// nodes' X and Y.
        /// </summary>
        private float[] _xPos;
        private float[] _yPos;
        /// <summary>
        /// Per-node force sums for the current iteration; LimitDisplacement briefly reuses them for
        /// the new position and then sets them back to zero.
        /// </summary>
        private float[] _dispX;
        private float[] _dispY;
        /// <summary>
        /// Allocated only when Beautify is set at the start of ComputeLocations; each rectangle's
        /// top-left follows its node's position.
        /// </summary>
        private Rect[] _bounds;
        /// <summary>
        /// Turns a connection's Source or Target into an index into the arrays above.
        /// </summary>
        private Dictionary<NetworkNodeNode, int> _nodeToIndexMap;

        #endregion // Members

        #region Public Properties

        public bool Beautify
        {
            get;
            set;
        }

        /// <summary>
        /// Divides the edge-gap squared in beautified repulsion, so the factor there is W * K² /
        /// gap²; a larger W pushes separated rectangles apart harder.
        /// </summary>
        public float W
        {
            get;
            set;
        }

        #endregion // Public Properties

        #region Constructor

        /// <summary>
        /// With these defaults the first pass starts at 80 and stops below 0.8, since 80 * 0.95^90
        /// ≈ 0.79, so it ends after 90 iterations, well short of 200.
        /// </summary>
        public FruchtermanReingold()
        {
            Iterations = 200;
            K = 40f;
            W = 20f;
            Height = 800f;
            Width = 1200f;
        }

        #endregion // Constructor

        #region Public Methods

        public override void ComputeLocations( List<NetworkNodeNode> nodes, int nodesNumber, bool initializeInitialLocations )
        {
            float maxDisplace = Math.Min( Width, Height ) * 0.1f;
            // Fixed at 1% of the first-pass start and reused as the stop point of the beautify
            // pass too.
            float minDisplace = maxDisplace * 0.01f;

            _nodes = nodes;
            // Keeps connections whose own flag and whose target's flag are both set; the source's
            // flag is not checked. Both endpoints must be in nodes, or the dictionary lookup in
            // the attraction methods throws KeyNotFoundException.
            _connections = ( from node in _nodes from conn in node.OutConnections where conn.IsIncludedInLayout && conn.Target.IsIncludedInLayout select conn ).ToArray();

            // Otherwise the nodes' current X and Y are the starting layout, which lets a caller
            // refine an earlier result.
            if ( initializeInitialLocations || IsLayoutRandom )
            {
                InitializeNodeLocations( _nodes, nodesNumber );
            }
            _xPos = new float[ _nodes.Count ];
            _yPos = new float[ _nodes.Count ];
            _dispX = new float[ _nodes.Count ];
            _dispY = new float[ _nodes.Count ];

            if ( Beautify )
            {
                _bounds = new Rect[ _nodes.Count ];
            }

            // A node listed twice keeps the index of its last occurrence.
            _nodeToIndexMap = new Dictionary<NetworkNodeNode, int>( _nodes.Count ); ;

            for ( int i = 0; i < _nodes.Count; i++ )
            {
                _nodeToIndexMap[ _nodes[ i ] ] = i;

                _xPos[ i ] = (float)_nodes[ i ].X;
                _yPos[ i ] = (float)_nodes[ i ].Y;

                if ( Beautify )
                {
                    _bounds[ i ] = new Rect( _xPos[ i ], _yPos[ i ], _nodes[ i ].Size.Width, _nodes[ i ].Size.Height );
                }
            }

            // Must be set before the force methods run, because they all read KSquared.
            KSquared = K * K;

            // Algorithm without beautification
            for ( int count = 0; count < Iterations && maxDisplace > minDisplace; maxDisplace *= 0.95f, count++ )
            {
                // Both force kinds must accumulate before LimitDisplacement, which consumes the
                // sums and resets them to zero for the next iteration.
                RepulsiveForces();
                AttractionForces();
                LimitDisplacement( maxDisplace, true );
            }

            // Algorithm with beautification
            if ( Beautify && _nodes.Count < 251 )
            {
                // Starts at a tenth of the first pass, 8 with the defaults, and so runs about 45
                // iterations before falling below 0.8.
                maxDisplace = Math.Min( Width, Height ) * 0.1f / 10f;
                for ( int count = 0; count < Iterations && maxDisplace > minDisplace; maxDisplace *= 0.95f, count++ )
                {
                    RepulsiveForcesBeautify();
                    AttractionForcesBeautify();
                    LimitDisplacement( maxDisplace, true );
                }
            }
        } 
        #endregion // Public Methods

        #region Private Methods

        #region RepulsiveForces

        /// <summary>
        /// Visits each unordered pair once and applies equal and opposite pushes. The vector is the
        /// offset times K² / d², a magnitude of K² / d. Example: K = 40 and nodes 80 apart on x
        /// give a factor of 1600 / 6400 = 0.25, so i gets +20 and j gets −20. Nearly coincident
        /// pairs get a fixed K² * 1000 push on both axes, which LimitDisplacement then caps at the
        /// temperature.
        /// </summary>
        private void RepulsiveForces()
        {
            // Go around all pairs nodes
            for ( int i = 0; i < _nodes.Count - 1; i++ )
            {
                for ( int j = i + 1; j < _nodes.Count; j++ )
                {
                    float xDist = (float)( _xPos[ i ] - _xPos[ j ] );
                    float yDist = (float)( _yPos[ i ] - _yPos[ j ] );
                    float distSquared = ( xDist * xDist + yDist * yDist );
                    if ( distSquared <= 0.0001 )
                    {
                        xDist = KSquared * 1000f;
                        yDist = KSquared * 1000f;
                    }
                    else
                    {
                        float dividend = KSquared / distSquared;
                        xDist *= dividend;
                        yDist *= dividend;
                    }

                    _dispX[ i ] += xDist;
                    _dispY[ i ] += yDist;
                    _dispX[ j ] -= xDist;
                    _dispY[ j ] -= yDist;
                }
            }
        }
        #endregion // RepulsiveForces

        #region RepulsiveForcesBeautify

        /// <summary>
        /// Rectangles that intersect get their offset scaled by K² * 1000. Otherwise the squared
        /// distance is the gap between rectangle edges divided by W, not the distance between
        /// corner points.
        /// </summary>
        private void RepulsiveForcesBeautify()
        {
            // Go around all pairs nodes
            for ( int i = 0; i < _nodes.Count - 1; i++ )
            {
                for ( int j = i + 1; j < _nodes.Count; j++ )
                {
                    float xDist = (float)( _xPos[ i ] - _xPos[ j ] );
                    float yDist = (float)( _yPos[ i ] - _yPos[ j ] );
                    if ( _bounds[ i ].IntersectsWith( _bounds[ j ] ) )
                    {
                        xDist *= KSquared * 1000f;
                        yDist *= KSquared * 1000f;
                    }
                    else
                    {
                        float distSquared = GetDistanceSquared( i, j ) / W;
                        float dividend = KSquared / distSquared;
                        xDist *= dividend;
                        yDist *= dividend;
                    }

                    _dispX[ i ] += xDist;
                    _dispY[ i ] += yDist;
                    _dispX[ j ] -= xDist;
                    _dispY[ j ] -= yDist;
                }
            }
        }
        #endregion // RepulsiveForcesBeautify

        #region AttractionForces

        /// <summary>
        /// Here distSquared holds the plain distance d, so each endpoint is pulled toward the other
        /// by the offset times d / K, a magnitude of d² / K. Example: d = 80 and K = 40 give a
        /// factor of 2, an 80 pixel x offset becomes 160 each way, and the temperature cap trims
        /// it. Distances at or below 0.01 add nothing.
        /// </summary>
        private void AttractionForces()
        {
            foreach ( NetworkNodeConnection connection in _connections )
            {
                // Go around all connections in the graph
                int sourceIndex = _nodeToIndexMap[ connection.Source ];
                int targetIndex = _nodeToIndexMap[ connection.Target ];

                float xDist = _xPos[ sourceIndex ] - _xPos[ targetIndex ];
                float yDist = _yPos[ sourceIndex ] - _yPos[ targetIndex ];
                float distSquared = (float)Math.Sqrt( (double)( xDist * xDist + yDist * yDist ) );

                if ( distSquared <= 0.01 )
                {
                    xDist = 0;
                    yDist = 0;
                }
                else
                {
                    float dividend = distSquared / K;
                    xDist *= dividend;
                    yDist *= dividend;
                }

                // Sets the distance to attract the nodes
                _dispX[ sourceIndex ] -= xDist;
                _dispY[ sourceIndex ] -= yDist;
                _dispX[ targetIndex ] += xDist;
                _dispY[ targetIndex ] += yDist;
            }
        }
        #endregion // AttractionForces

        #region AttractionForcesBeautify

        /// <summary>
        /// Uses the squared edge gap divided by K as the factor, so rectangles that are close pull
        /// weakly and overlapping endpoints not at all.
        /// </summary>
        private void AttractionForcesBeautify()
        {
            foreach ( NetworkNodeConnection connection in _connections )
            {
                // Go around all connections in the graph
                int sourceIndex = _nodeToIndexMap[ connection.Source ];
                int targetIndex = _nodeToIndexMap[ connection.Target ];

                float xDist = _xPos[ sourceIndex ] - _xPos[ targetIndex ];
                float yDist = _yPos[ sourceIndex ] - _yPos[ targetIndex ];

                // If nodes intersect do not add any attraction force
                if ( _bounds[ sourceIndex ].IntersectsWith( _bounds[ targetIndex ] ) )
                {
                    xDist = 0;
                    yDist = 0;
                }
                else
                {
                    float distSquared = GetDistanceSquared( sourceIndex, targetIndex );
                    float dividend = distSquared / K;
                    xDist *= dividend;
                    yDist *= dividend;
                }

                // Sets the distance to attract the nodes
                _dispX[ sourceIndex ] -= xDist;
                _dispY[ sourceIndex ] -= yDist;
                _dispX[ targetIndex ] += xDist;
                _dispY[ targetIndex ] += yDist;
            }
        }
        #endregion // AttractionForcesBeautify

        #region LimitDisplacement

        /// <summary>
        /// Moves each node along its summed force by min(length, t). Example: displacement (300,
        /// 400) has length 500, and with t = 80 the node moves (48, 64). The length is floored at
        /// float.Epsilon so a zero force gives 0 / ε * 0 = 0 instead of dividing by zero. Both
        /// callers pass setLocation true, so nodes and rectangles are updated each iteration.
        /// </summary>
        private void LimitDisplacement( float t, bool setLocation )
        {
            for ( int i = 0; i < _nodes.Count; i++ )
            {
                NetworkNodeNode node = _nodes[ i ];

                // Set the limit coordinates based on the displacement and the temperature
                float max = (float)Math.Sqrt( (double)( _dispX[ i ] * _dispX[ i ] + _dispY[ i ] * _dispY[ i ] ) );
                max = Math.Max( max, float.Epsilon );

                _dispX[ i ] = _xPos[ i ] + _dispX[ i ] / max * Math.Min( max, t );
                _dispY[ i ] = _yPos[ i ] + _dispY[ i ] / max * Math.Min( max, t );

                // Limit the displacement to the width and height of the drawing area
                _dispX[ i ] = Math.Min( Width, Math.Max( 0, _dispX[ i ] ) );
                _dispY[ i ] = Math.Min( Height, Math.Max( 0, _dispY[ i ] ) );

                _xPos[ i ] = _dispX[ i ];
                _yPos[ i ] = _dispY[ i ];

                // Update the nodes coordinates attached to the graph
                if ( setLocation )
                {
                    node.X = _dispX[ i ];
                    node.Y = _dispY[ i ];

                    if ( Beautify )
                    {
                        _bounds[ i ].X = _dispX[ i ];
                        _bounds[ i ].Y = _dispY[ i ];
                    }
                }

                // Set the x and y displacements to 0 for every variable before starting next iteration
                _dispX[ i ] = 0;
                _dispY[ i ] = 0;
            }
        }

        #endregion // LimitDisplacement

        #region GetDistanceSquared

        /// <summary>
        /// Measures the gap between the two rectangles on each axis as the larger Left minus the
        /// smaller Right, or likewise Top and Bottom. A negative gap means the axis overlaps and
        /// adds nothing. Example: spans 0–50 and 80–120 on x give 80 − 50 = 30, adding 900, and an
        /// overlapping y adds 0, so the result is 900.
        /// </summary>
        private float GetDistanceSquared( int i, int j )
        {
            double ret = 0.0;

            double minl, maxl;

            minl = Math.Max( _bounds[ i ].Left, _bounds[ j ].Left );
            maxl = Math.Min( _bounds[ i ].Right, _bounds[ j ].Right );
            double xDist = minl - maxl;
            if ( xDist > 0 )
            {
                ret += ( xDist * xDist );
            }

            minl = Math.Max( _bounds[ i ].Top, _bounds[ j ].Top );
            maxl = Math.Min( _bounds[ i ].Bottom, _bounds[ j ].Bottom );
            double yDist = minl - maxl;
            if ( yDist > 0 )
            {
                ret += ( yDist * yDist );
            }

            return (float)ret;
        }
        #endregion // GetDistanceSquared
        #endregion // Private Methods
    }
    #endregion // FruchtermanReingold
}
