/*
 * Declares a pair of methods that load and save UI state as string pairs in a dictionary, with
 * breadcrumbs passed as a variable-length string list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    interface IPersistUIStateInfo
    {
        void LoadStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs);

        void SaveStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs);
    }
}
