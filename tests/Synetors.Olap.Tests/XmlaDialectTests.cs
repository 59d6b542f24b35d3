/*
 * Checks the Oracle query builder's MDX for a filter of several members, with one column axis and
 * no row axis.
 */
using System;
using Synetors.Olap.Xmla;
using Synetors.Olap.Xmla.Oracle;
using Xunit;

namespace Synetors.Olap.Tests
{
    public class XmlaDialectTests
    {
        [Fact]
        public void S42_OracleMdxAggregatesAMultiMemberFilterIntoACalculatedMember()
        {
            var columns = new MdxSet();
            columns.AddElement(new MdxSingleElement("[Product].[Product].&[Tea]", "[Product].[Product].&[Tea]", 0));
            var columnAxis = new MdxAxis(0);
            columnAxis.AddSet(columns);
            var regions = new MdxElementCollectionElement();
            regions.AddElement(new MdxSingleElement("[Region].[Region].&[North]", "[Region].[Region].&[North]", 1));
            regions.AddElement(new MdxSingleElement("[Region].[Region].&[South]", "[Region].[Region].&[South]", 1));
            var slicer = new MdxSlicerAxis(new MdxSettings()) { FiltersFilter = new MdxAxisFilterElement() };
            ((MdxAxisFilterElement)slicer.FiltersFilter).AddFilterPart(regions);

            // The row axis is null, so only an ON COLUMNS clause is expected, and the cube name is
            // bracketed as [SALES].
            string mdx = new MdxOracleQueryBuilder(new MdxSettings()).BuildMdxQuery(columnAxis, null, slicer, new MdxCalculatedMembersCache(), "SALES");

            // The North and South filter becomes a WITH MEMBER named after the first member plus
            // .[Filter0] and defined as the Aggregate of both. WHERE names that member instead of
            // listing the two, and the text, line breaks included, must match exactly.
            Assert.Equal(string.Join(Environment.NewLine,
                "WITH", "MEMBER [Region].[Region].&[North].[Filter0] AS", "'Aggregate({[Region].[Region].&[North],",
                "[Region].[Region].&[South]})'SELECT", "NON EMPTY", "{[Product].[Product].&[Tea]}", "DIMENSION PROPERTIES",
                "CHILDREN_CARDINALITY", ",PARENT_UNIQUE_NAME", "ON COLUMNS", "FROM [SALES]", "WHERE ([Region].[Region].&[North].[Filter0])"), mdx);
        }
    }
}
