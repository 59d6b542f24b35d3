/*
 * Checks the MDX text the query builder makes from a column axis, a row axis, a slicer, a
 * calculated-members cache and a cube name. Axis 0 is written ON COLUMNS and axis 1 ON ROWS. Each
 * axis is NON EMPTY and carries the CHILDREN_CARDINALITY and PARENT_UNIQUE_NAME dimension
 * properties. The cube goes in FROM as [name].
 */
using System;
using Synetors.Olap.Xmla;
using Xunit;

namespace Synetors.Olap.Tests
{
    public class MdxTests
    {
        /// <summary>
        /// Builds an axis holding one set, with one single element per member name, passing the
        /// name as both of its first two arguments.
        /// </summary>
        private static MdxAxis Axis(int index, params string[] members)
        {
            var set = new MdxSet();
            foreach (string member in members)
            {
                set.AddElement(new MdxSingleElement(member, member, 0));
            }
            var axis = new MdxAxis(index);
            axis.AddSet(set);
            return axis;
        }

        [Fact]
        public void S38_MdxQueryForASliceSelectsAxesFromTheCubeWhereTheSlicer()
        {
            var slicer = new MdxSlicerAxis(new MdxSettings()) { FiltersFilter = new MdxAxisFilterElement() };
            var north = new MdxElementCollectionElement();
            north.AddElement(new MdxSingleElement("[Region].[Region].&[North]", "[Region].[Region].&[North]", 0));
            ((MdxAxisFilterElement)slicer.FiltersFilter).AddFilterPart(north);

            // The two members on axis 0 become a CrossJoin of two one-member sets. The North
            // member in the filters filter becomes the WHERE tuple.
            string mdx = new MdxQueryBuilder().BuildMdxQuery(
                Axis(0, "[Product].[Product].&[Tea]", "[Date].[Year].&[2024]"),
                Axis(1, "[Measures].[Amount]"), slicer, new MdxCalculatedMembersCache(), "Sales");

            Assert.Equal(string.Join(Environment.NewLine,
                "SELECT", "NON EMPTY", "CrossJoin(", "{[Product].[Product].&[Tea]},", "{[Date].[Year].&[2024]})",
                "DIMENSION PROPERTIES", "CHILDREN_CARDINALITY", ",PARENT_UNIQUE_NAME", "ON COLUMNS,",
                "NON EMPTY", "{[Measures].[Amount]}", "DIMENSION PROPERTIES", "CHILDREN_CARDINALITY", ",PARENT_UNIQUE_NAME", "ON ROWS",
                "FROM [Sales]", "WHERE ([Region].[Region].&[North])"), mdx);
        }

        [Fact]
        public void S38_RowsFilterStaysInTheQueryWhenTheColumnsFilterIsEmpty()
        {
            var slicer = new MdxSlicerAxis(new MdxSettings()) { ColumnsFilter = new MdxAxisFilterElement(), RowsFilter = new MdxAxisFilterElement() };
            var regions = new MdxElementCollectionElement();
            regions.AddElement(new MdxSingleElement("[Region].[Region].&[North]", "[Region].[Region].&[North]", 1));
            regions.AddElement(new MdxSingleElement("[Region].[Region].&[South]", "[Region].[Region].&[South]", 1));
            ((MdxAxisFilterElement)slicer.RowsFilter).AddFilterPart(regions);

            string mdx = new MdxQueryBuilder().BuildMdxQuery(
                Axis(0, "[Product].[Product].&[Tea]"), Axis(1, "[Region].[Region].Children"), slicer, new MdxCalculatedMembersCache(), "Sales");

            // The expected text reuses the rows filter's own MdxExpression, so this checks only
            // where that expression sits, just before ON COLUMNS and FROM, and not how the two
            // regions are written.
            Assert.Contains(slicer.RowsFilter.MdxExpression + " ON COLUMNS" + Environment.NewLine + "FROM [Sales]", mdx);
        }
    }
}
