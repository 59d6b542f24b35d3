/*
 * Turns an XMLA multidimensional result into Axes and CellData object trees. GetAxes and
 * GetCellData each find their root child element in the mddataset namespace and pass it down a
 * chain of private methods, one per nesting level: Axes, Axis, Tuples, Tuple, Member, properties;
 * and CellData, Cell, properties. Each level returns a deferred LINQ query, so the XML is walked
 * and new objects built again each time a returned sequence is enumerated, and errors in
 * attributes surface then. A missing root element throws NullElementException at the call itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public static class Deserializer
    {
        /// <summary>
        /// Base namespace; the two below extend it with a suffix, and element lookups here use the
        /// mddataset one.
        /// </summary>
        public const string XmlaNamespace = "urn:schemas-microsoft-com:xml-analysis";
        public const string XmlaNamespaceRowSet = XmlaNamespace + ":rowset";
        public const string XmlaNamespaceDataSet = XmlaNamespace + ":mddataset";

        /// <summary>
        /// Looks up the direct child Axes element only; a missing one throws NullElementException
        /// here, before any enumeration.
        /// </summary>
        public static Axes GetAxes(XContainer xml)
        {
            return new Axes(DeserializeAxes(xml.Element(XName.Get(Axes.TagName, XmlaNamespaceDataSet))));
        }

        /// <summary>
        /// Same pattern as GetAxes, for the direct CellData child.
        /// </summary>
        public static CellData GetCellData(XContainer xml)
        {
            return new CellData(DeserializeCells(xml.Element(XName.Get(CellData.TagName, XmlaNamespaceDataSet))));
        }

        private static IEnumerable<Axis> DeserializeAxes(XContainer element)
        {
            if (element == null)
            {
                throw new NullElementException();
            }

            // The string cast gives a null Name when an Axis element has no name attribute.
            return from axis in element.Elements(XName.Get(Axis.TagName, XmlaNamespaceDataSet))
                   select new Axis((string)axis.Attribute(Axis.NameAttribute),
                                   DeserializeAxis(axis));
        }

        private static IEnumerable<ISetType> DeserializeAxis(XContainer axis)
        {
            if (axis == null)
            {
                throw new NullElementException();
            }

            // Only Tuples children are read, so every set type this returns is a Tuples; other
            // child elements are skipped.
            return from tuples in axis.Elements(XName.Get(Tuples.TagName, XmlaNamespaceDataSet))
                   select new Tuples(DeserializeTuples(tuples));
        }

        private static IEnumerable<Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Tuple> DeserializeTuples(XContainer tuples)
        {
            if (tuples == null)
            {
                throw new NullElementException();
            }

            return from tuple in tuples.Elements(XName.Get(Tuple.TagName, XmlaNamespaceDataSet))
                   select new Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Tuple(DeserializeTuple(tuple));
        }

        private static IEnumerable<Member> DeserializeTuple(XContainer tuple)
        {
            if (tuple == null)
            {
                throw new NullElementException();
            }

            // The string cast leaves Hierarchy null when the attribute is absent.
            return from member in tuple.Elements(XName.Get(Member.TagName, XmlaNamespaceDataSet))
                   select new Member((string)member.Attribute(Member.HierarchyAttributeName), DeserializeMember(member));
        }

        private static IEnumerable<XmlaProperty> DeserializeMember(XContainer member)
        {
            if (member == null)
            {
                throw new NullElementException();
            }

            // Takes every child element in any namespace, keyed by local name; Value is the
            // concatenated text of the child and its descendants, so nested markup is flattened.
            return from property in member.Elements()
                   select new XmlaProperty(property.Name.LocalName, property.Value);
        }

        private static IEnumerable<Cell> DeserializeCells(XContainer element)
        {
            if (element == null)
            {
                throw new NullElementException();
            }

            // The int cast runs on enumeration: a missing CellOrdinal throws ArgumentNullException
            // and non-numeric text throws FormatException.
            return from cell in element.Elements(XName.Get(Cell.TagName, XmlaNamespaceDataSet))
                   select new Cell((int)cell.Attribute(Cell.CellOrdinalAttribute), DeserializeCell(cell));
        }

        private static IEnumerable<XmlaProperty> DeserializeCell(XContainer cell)
        {
            if (cell == null)
            {
                throw new NullElementException();
            }

            // Same flattening as DeserializeMember: every child element of Cell becomes one
            // name/text pair.
            return from property in cell.Elements()
                   select new XmlaProperty(property.Name.LocalName, property.Value);
        }
    }
}
