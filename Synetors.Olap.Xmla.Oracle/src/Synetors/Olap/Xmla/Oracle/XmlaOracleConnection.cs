/*
 * Declares the Oracle XMLA connection. Its static constructor registers, in
 * OlapContainer<XmlaOracleCommand>, a composition keyed by this connection type, which
 * XmlaOracleDataSource uses to resolve a command from its connection.
 */
namespace Synetors.Olap.Xmla.Oracle
{
    #region XmlaOracleConnection
    //Wrapper for all XMLA oracle connection.
    public class XmlaOracleConnection : XmlaConnection
    {
        #region Constructors

        /// <summary>
        /// A static constructor runs once, before the type's first use, so the registration exists
        /// before any instance is created.
        /// </summary>
        static XmlaOracleConnection ()
        {
            var composition = new OlapComposition();
            // The listed type matches the parameter of the XmlaOracleCommand constructor.
            composition.AddOlapPart<XmlaOracleCommand>(typeof(XmlaOracleConnection));
            composition.AddOlapPart<XmlaOracleConnection>();

            // registering current type in the OlapContainer
            OlapContainer<XmlaOracleCommand>.Instance.Register(typeof(XmlaOracleConnection), composition);
        }

        public XmlaOracleConnection(IConnectionSettings settings)
            : base(settings)
        {
        }

        #endregion // Constructors
    }
    #endregion // XmlaOracleConnection
}
