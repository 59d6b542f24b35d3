/*
 * Defines severities from OK up to Error and the contract for reporting errors against any given
 * dependencies.
 */
using System.Collections.Generic;

namespace BRASATEC.Desktop.Application.Abstractions
{
    public enum ErrorQueryType { OK, Info, Warning, Error}

    public interface ISupportErrorQueries
    {
        IEnumerable<ErrorQueryInfo> QueryErrors(params object[] dependencies);
    }
}
