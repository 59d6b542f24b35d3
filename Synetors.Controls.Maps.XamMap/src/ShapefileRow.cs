/*
 * Holds one shapefile record: its shape type, an origin for point shapes, the bounds and point
 * lists for line and area shapes, and the attribute name/value pairs from the matching .dbf row.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Maps
{
    public class ShapefileRow
    {
    	public ShapefileRow()
        {
            this.Attributes = new List<KeyValuePair<string, object>>();
        }
    
        /// <summary>
        /// The numeric values are the shapefile format's shape type codes, which is why the
        /// numbering has gaps.
        /// </summary>
        public enum RowType
        {
            None = 0,
            Point = 1,
            PolyLine = 3,
            Polygon = 5,
            PolyPoint = 8,
            PointZ = 11,
            PolyLineZ = 13,
            PolygonZ = 15,
            PolyPointZ = 18,
            PointM = 21,
            PolyLineM = 23,
            PolygonM = 25,
            PolyPointM = 28,
            PolyPatch = 31
        }

        public RowType Type
        {
            get;
            set;
        }

        public Point Origin
        {
            get;
            set;
        }

        public Rect Bounds
        {
            get;
            set;
        }

        public MapPolylineCollection PointCollections
        {
            get;
            set;
        }

        /// <summary>
        /// A list of pairs keeps columns in their added order and allows repeated names; the
        /// constructor starts it empty.
        /// </summary>
        public List<KeyValuePair<string, object>> Attributes
        {
            get;
            set;
        }
    }
}
