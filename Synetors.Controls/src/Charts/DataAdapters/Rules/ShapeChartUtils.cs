/*
 * Sorts property names into chart roles such as X, Y, radius, value, fill, label, group, shapes
 * and several sales or cost figures, and maps a map shape type to a scatter type. Each GetX-style
 * method passes one predicate to GetProps, which moves every matching name out of the caller's
 * list into a new list. Calling several of these on the same list therefore splits the names
 * between roles, and when a name fits more than one predicate the role asked for first claims it.
 * The coordinate-style predicates lowercase the name, strip square brackets and require an exact
 * match. The sales and cost predicates lowercase the name and test for substrings, without
 * stripping brackets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.DataSource;
using IntentEnum = Synetors.Controls.Charts.DataAdapters.DataSeriesIntent;

namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    /// <summary>
    /// Helper class for ShapeChartRules
    /// </summary>
    internal class ShapeChartUtils
    {
        /// <summary>
        /// This method returns specified ScatterType given QL ShapeType.
        /// </summary>
        /// <param name="shapeType">Specified QL Shape type.</param>
        /// <returns>ScatterType.</returns>
        internal static ScatterType GetScatterType(Maps.ShapeType shapeType)
        {
            // The Z variants are treated the same as the two-dimensional ones, so PolyLineZ and
            // PolyLine both give Polyline.
            if (shapeType == Maps.ShapeType.PolyLineZ ||
                shapeType == Maps.ShapeType.PolyLine)
            {
                return ScatterType.Polyline;
            }
            else if (shapeType == Maps.ShapeType.PolygonZ ||
                shapeType == Maps.ShapeType.Polygon)
            {
                return ScatterType.Polygon;
            }
            else if (shapeType == Maps.ShapeType.Point)
            {
                return ScatterType.Point;
            }
            // Any ShapeType other than the five handled above gives Unknown.
            return ScatterType.Unknown;
        }

        /// <summary>
        /// Matching names are removed from remainingProps as well as returned, so a later GetX call
        /// on the same list cannot claim them.
        /// </summary>
        internal static List<string> GetY(IList<string> remainingProps)
        {
            return GetProps(IsPropertyY, remainingProps);
        }

        internal static bool IsPropertyY(string v)
        {
            // Lowercasing and bracket stripping let "[Latitude]" and "LAT" match the lowercase
            // names below; a null name throws here.
            v = v.ToLower();
            v = v.Replace("[", "").Replace("]","");
            // The match is exact after normalising, so "y1" or "latitudeDeg" are not treated as Y.
            return (string.Equals(v, "y") || string.Equals(v, "yvalue") || string.Equals(v, "ycolumn") ||
                string.Equals(v, "ypoint") || string.Equals(v, "ylocation") || string.Equals(v, "ycoordinate") ||
                string.Equals(v, "ydimension") || string.Equals(v, "lat") || string.Equals(v, "latitude"));
        }

        internal static List<string> GetX(IList<string> remainingProps)
        {
            return GetProps(IsPropertyX, remainingProps);
        }

        internal static bool IsPropertyX(string v)
        {
            v = v.ToLower();
            v = v.Replace("[", "").Replace("]", "");
            // "lon" and "longitude" count as X, mirroring "lat" and "latitude" for Y.
            return (string.Equals(v, "x") || string.Equals(v, "xvalue") || string.Equals(v, "xcolumn") ||
                string.Equals(v, "xpoint") || string.Equals(v, "xlocation") || string.Equals(v, "xcoordinate") ||
                string.Equals(v, "xdimension") || string.Equals(v, "lon") || string.Equals(v, "longitude"));
        }

        internal static List<string> GetRadius(IList<string> remainingProps)
        {
            return GetProps(IsPropertyRadius, remainingProps);
        }

        internal static bool IsPropertyRadius(string v)
        {
            v = v.ToLower();
            v = v.Replace("[", "").Replace("]", "");
            // Generic names such as "size" and "bubble" also count as radius.
            return (string.Equals(v, "r") || string.Equals(v, "radius") || string.Equals(v, "radiusvalue") ||
                   string.Equals(v, "rvalue") || string.Equals(v, "rcolumn") || string.Equals(v, "rdimension") ||
                   string.Equals(v, "bubble") || string.Equals(v, "bubblesize") || string.Equals(v, "size"));
        }

        internal static List<string> GetValue(IList<string> remainingProps)
        {
            return GetProps(IsPropertyValue, remainingProps);
        }

        internal static bool IsPropertyValue(string v)
        {
            v = v.ToLower();
            v = v.Replace("[", "").Replace("]", "");
            // Z-style names count as the value role, along with measures such as "elevation" and
            // "distance".
            return (string.Equals(v, "v") || string.Equals(v, "value") || string.Equals(v, "vcolumn") ||
                string.Equals(v, "z") || string.Equals(v, "zvalue") || string.Equals(v, "zcolumn") ||
                string.Equals(v, "zdimension") || string.Equals(v, "zcoordinate") || string.Equals(v, "magnitude") ||
                string.Equals(v, "elevation") || string.Equals(v, "depth") || string.Equals(v, "capacity") || 
                    string.Equals(v, "distance"));
        }

        internal static List<string> GetFill(IList<string> remainingProps)
        {
            return GetProps(IsPropertyFill, remainingProps);
        }

        internal static bool IsPropertyFill(string v)
        {
            v = v.ToLower();
            v = v.Replace("[", "").Replace("]", "");
            // Color names count as fill.
            return (string.Equals(v, "f") || string.Equals(v, "fill") || string.Equals(v, "fillvalue") || 
                string.Equals(v, "fvalue") || string.Equals(v, "fcolumn") || string.Equals(v, "color") ||
                string.Equals(v, "colorvalue") || string.Equals(v, "cvalue") || string.Equals(v, "ccolumn"));
        }

         internal static List<string> GetLabel(IList<string> remainingProps)
        {
            return GetProps(IsPropertyLabel, remainingProps);
        }

        internal static bool IsPropertyLabel(string v)
        {
            v = v.ToLower();
            v = v.Replace("[", "").Replace("]", "");
            // Name-style columns ("n", "name") count as labels.
            return (string.Equals(v, "l") || string.Equals(v, "label") || string.Equals(v, "lvalue") ||
                string.Equals(v, "lcolumn") || string.Equals(v, "n") || string.Equals(v, "name") ||
                string.Equals(v, "nvalue") || string.Equals(v, "ncolumn"));
        }

        internal static List<string> GetGroup(IList<string> remainingProps)
        {
            return GetProps(IsPropertyGroup, remainingProps);
        }

        internal static bool IsPropertyGroup(string v)
        {
            v = v.ToLower();
            v = v.Replace("[", "").Replace("]", "");
            // "region" and "type" also count as group.
            return (string.Equals(v, "g") || string.Equals(v, "groupping") || string.Equals(v, "group") || 
                string.Equals(v, "gvalue") || string.Equals(v, "gcolumn") || string.Equals(v, "region") ||
                string.Equals(v, "type"));
        }
        
        internal static List<string> GetShapes(IList<string> remainingProps)
        {
            return GetProps(IsPropertyShapes, remainingProps);
        }

        internal static bool IsPropertyShapes(string v)
        {
            v = v.ToLower();
            v = v.Replace("[", "").Replace("]", "");
            // Only plural collection names match, not "point" or "shape".
            return (string.Equals(v, "points") || string.Equals(v, "shapes") || string.Equals(v, "locations") ||
                string.Equals(v, "positions") || string.Equals(v, "coordinates") || string.Equals(v, "vectors"));
        }

        internal static List<string> GetSalesProfit(IList<string> remainingProps)
        {
            return GetProps(IsPropertySalesProfit, remainingProps);
        }

        internal static bool IsPropertySalesProfit(string prop)
        {
            prop = prop.ToLower();
            // This is a substring test on the lowercased name, so "[MarginalProfitUSD]" matches
            // even with its brackets.
            return prop.Contains("marginalprofit");
        }

        internal static List<string> GetSalesRevenue(IList<string> remainingProps)
        {
            return GetProps(IsPropertySalesRevenue, remainingProps);
        }

        internal static bool IsPropertySalesRevenue(string prop)
        {
            prop = prop.ToLower();
            // Any name containing these words matches, for example "TotalSalesAmount" or
            // "NetRevenue".
            return prop.Contains("revenue") || prop.Contains("totalsales");
        }

        internal static List<string> GetFixedCost(IList<string> remainingProps)
        {
            return GetProps(IsPropertyFixedCost, remainingProps);
        }

        internal static bool IsPropertyFixedCost(string prop)
        {
            prop = prop.ToLower();
            // Both "FixedCost" and "FixedExpenses" match, because "fixedexpenses" contains
            // "fixedexpense".
            return prop.Contains("fixedcost") || prop.Contains("fixedexpense");
        }

        internal static List<string> GetVariableCost(IList<string> remainingProps)
        {
            return GetProps(IsPropertyVariableCost, remainingProps);
        }

        internal static bool IsPropertyVariableCost(string prop)
        {
            prop = prop.ToLower();
            return prop.Contains("variablecost") || prop.Contains("variableexpense");
        }

        internal static List<string> GetTotalCost(IList<string> remainingProps)
        {
            return GetProps(IsPropertyTotalCost, remainingProps);
        }

        internal static bool IsPropertyTotalCost(string prop)
        {
            prop = prop.ToLower();
            // "TotalCostPerUnit" matches here, and it would also match IsPropertySalesUnits, so
            // the role asked for first takes it.
            return prop.Contains("totalcost") || prop.Contains("totalexpense");
        }

        internal static List<string> GetSalesUnits(IList<string> remainingProps)
        {
            return GetProps(IsPropertySalesUnits, remainingProps);
        }

        internal static bool IsPropertySalesUnits(string prop)
        {
            prop = prop.ToLower();
            // These substrings are broad: "TradingVolume" or "UnitsShipped" both match.
            return prop.Contains("units") || prop.Contains("volume") || prop.Contains("quantity");
        }

        /// <summary>
        /// Keeps the order of remainingProps in the output and changes the list itself, so
        /// remainingProps must be non-null and allow RemoveAt.
        /// </summary>
        private static List<string> GetProps(Func<string, bool> matchFunc, IList<string> remainingProps)
        {
            List<string> output = new List<string>();
            for (int i = 0; i < remainingProps.Count; i++)
            {
                if (matchFunc(remainingProps[i]))
                {
                    output.Add(remainingProps[i]);
                    // Removing shifts the next element down into index i.
                    remainingProps.RemoveAt(i);
                    // Stepping back makes that shifted element the next one tested; for
                    // ["x","lon","a"] with IsPropertyX, "x" is removed, i returns to 0, "lon" is
                    // tested and removed, then "a" is tested. Without this step "lon" would be
                    // skipped.
                    i--;
                }
            }
            // Returns an empty list when nothing matches, and remainingProps is then unchanged.
            return output;
        }
    }
}
