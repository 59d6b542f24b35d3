/*
 * Declares part of a design-time metadata class for the pivot grid namespace, implementing the WPF
 * designer's IProvideAttributeTable interface, through which a design host obtains an attribute
 * table that attaches design-time attributes to control types. The using directives bring in the
 * designer framework and the Synetors control namespaces, several under short aliases. Two alias
 * pairs, U and RS, and V and C, each name the same namespace.
 */
using System.Windows.Forms;
using System.Dynamic;
using System.Windows;
using System.Windows.Threading;
using System.ServiceModel;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Host;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Features;

using Synetors.Collections;
using Synetors.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Editors;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Gauges;
using Synetors.Controls.Gauges.Primitives;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;
using Synetors.Controls.Layouts;
using Synetors.Controls.Layouts.Primitives;
using Synetors.Controls.Maps;
using Synetors.Controls.Maps.Display;
using Synetors.Controls.Menus;
using Synetors.Controls.Menus.Primitives;
using Synetors.Controls.Primitives;
using Synetors.Controls.Schedules;
using Synetors.Controls.Schedules.Primitives;
using WO = Synetors.Windows.Helpers;
using DO = Synetors.Windows.DataPresenter;
using DOE = Synetors.Windows.DataPresenter.Events;
using R = Synetors.Windows.Reporting;
using O = Synetors.Windows.OutlookBar;
using RS = Synetors.Windows.Ribbon;
using U = Synetors.Windows.Ribbon;
using DP = Synetors.Windows.DockManager;
using AC = Synetors.Windows.AppContainer;
using V = Synetors.Windows.Controls;
using MS = System.Windows.Controls;
using G = Synetors.Windows.Editors;
using C = Synetors.Windows.Controls;
using GM = Synetors.Windows.Menus;
using I = Synetors.Windows;
using Ch = Synetors.Windows.Chart;
using R3D = Synetors.Windows.Chart.Render3D;
using ChM = Synetors.Windows.Chart.Markers;
using ChColl = Synetors.Collections;
using Dt = Synetors.Windows.DataVisualization;
using Synetors.Controls.Charts.Primitives;
using Synetors.Documents.Excel;
using S = System.Windows;
using DOI = Synetors.Windows.DataPresenter.Internal;

namespace Synetors.Controls.Grids.XamPivotGridDesign
{
    partial class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Public, parameterless and empty, so an instance can be created with no arguments, and
        /// constructing it sets up no state.
        /// </summary>
        public MetadataStore()
        {
        }
    }
}
