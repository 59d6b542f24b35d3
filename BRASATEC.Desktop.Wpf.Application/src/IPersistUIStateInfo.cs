/*
 * Contract for view models that load and save UI state in an optional string-to-string store,
 * given a variable list of breadcrumb strings.
 */
using System.Collections.Generic;

namespace BRASATEC.Desktop.Wpf.Application
{
    public interface IPersistUIStateInfo
    {
        void LoadStateInfo(IDictionary<string, string>? stateinfostore, params string[] breadcrumbs);
        void SaveStateInfo(IDictionary<string, string>? stateinfostore, params string[] breadcrumbs);
    }
}
