using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// An MDX query: its row, column and slicer axes, settings and calculated members, on a cube.
    /// </summary>
    public class Query : IMdxQuery
    {
        public Query(IMdxAxis rowAxis, IMdxAxis columnAxis, IMdxAxis slicerAxis, MdxSettings mdxSettings,
            MdxCalculatedMembersCache calculatedMembersCache, ICube cube)
        {
            RowAxis = rowAxis;
            ColumnAxis = columnAxis;
            SlicerAxis = slicerAxis;
            MdxSettings = mdxSettings;
            CalculatedMembersCache = calculatedMembersCache;
            Cube = cube;
        }

        public IMdxAxis RowAxis { get; private set; }

        public IMdxAxis ColumnAxis { get; private set; }

        public IMdxAxis SlicerAxis { get; private set; }

        public ICube Cube { get; private set; }

        public MdxSettings MdxSettings { get; private set; }

        public MdxCalculatedMembersCache CalculatedMembersCache { get; private set; }
    }
}
