using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Toolbar;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Adds support for code-behind support of the chart while interacting with Blend for anything else
    /// </summary>
    public abstract partial class XamDomainChart : Control, INotifyPropertyChanged, IToolbarTarget, System.Runtime.CompilerServices.IWidgetExternalObject
    {
        #region methods

        /// <summary>
        /// Called when the implementation of <see cref="OnApplyTemplate"/> completes.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template may lack the named part or hold a different type, in which case the
            // implementation's chart is set to null rather than throwing; callers of DataChart
            // must allow for that.
            this.Implementation.DataChart = this.GetTemplateChild(DataChartElementName) as XamDataChart;
        }

        #endregion methods

        #region public properties

        /// <summary>
        /// Returns the MainViewer.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public XamDataChart DataChart
        {
            get
            {
                // Read-only here; the value is only assigned when the template is applied, so it
                // is null before then.
                return this.Implementation.DataChart;
            }
        }

        #endregion public properties

        /// <summary>
        /// Supplies a chart-specific automation peer so accessibility clients see this control
        /// through it.
        /// </summary>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new AutomationPeers.XamDomainChartAutomationPeer(this);
        }
    }
}
