/*
 * Makes an XMLA data source whose commands are SAP commands, resolved from the command container
 * with the provider's connection.
 */
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap.Xmla.Sap
{
    public class XmlaSapDataSource : XmlaDataSource
    {
        #region Constructors

        public XmlaSapDataSource() : base() { }

        public XmlaSapDataSource(IDataProvider provider) : base(provider) { }
        #endregion // Constructors

        #region Protected Methods

        protected override XmlaCommand GetXmlaCommand()
        {
            // The cast throws if DataProvider is not an XmlaDataProvider. Resolution depends on
            // XmlaSapConnection's registration.
            return OlapContainer<XmlaSapCommand>.Instance.Resolve(((XmlaDataProvider)this.DataProvider).Connection);
        }
        #endregion // Protected Methods
    }
}
