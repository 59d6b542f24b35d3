using System.Linq;

namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// Member SCOPE is read as a nullable int, so a value outside this list or a missing scope can
    /// occur.
    /// </summary>
    public enum ScopeType
    {
        // Summary:
        //     The MDSCHEMA_MEMBERS coordinate can have values that are not defined in the
        //     specification. A value of 0 denotes that the member or calculated member originates
        //     from an unknown scope.
        Unknown = 0,
        //
        // Summary:
        //     A value of 1 denotes that the member or calculated member originates from
        //     the global scope.
        Global = 1,
        //
        // Summary:
        //     A value of 2 denotes that the member or calculated member originates from
        //     the session scope.
        Session = 2,
    }
}
