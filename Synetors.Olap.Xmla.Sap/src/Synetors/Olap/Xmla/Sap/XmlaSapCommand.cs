/*
 * Builds the text that an XMLA command sends to a SAP server as an MDX query. The query's settings
 * configure an MdxQueryBuilder, and the builder turns the column, row and slicer axes, the cached
 * calculated members and the cube unique name into one MDX string.
 */
using System.Windows.Threading;
using Synetors.Olap.Data;
using System.Windows;
using System.Security.Principal;

namespace Synetors.Olap.Xmla.Sap
{
    public class XmlaSapCommand : XmlaCommand
    {
        public XmlaSapCommand(XmlaSapConnection connection)
            : base(connection)
        { }

        #region Overrides

        protected override string GenerateCommand(IMdxQuery query)
        {
            // A fresh builder is made on each call, so no builder state carries over from one
            // query to the next.
            var qbSap = new MdxQueryBuilder(query.MdxSettings);
            var q = qbSap.BuildMdxQuery(query.ColumnAxis, query.RowAxis, query.SlicerAxis, query.CalculatedMembersCache, query.Cube.UniqueName);

            return q;
        }
        #endregion // Overrides
    }
}
