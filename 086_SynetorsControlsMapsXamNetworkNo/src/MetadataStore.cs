/*
 * Builds the design-time attribute table for the map control assembly on request. The getter
 * checks once whether the host's main module is devenv.exe, then passes one new builder through
 * the eighteen per-type helper methods of this class and returns the table that builder creates.
 * Each helper only adds entries; none reads back what another added.
 */
using System.Diagnostics;
using System;
using Microsoft.Windows.Design.Metadata;
using Synetors.Controls.Maps;

namespace Synetors.Controls.Maps.XamNetworkNodeDesign
{
    internal partial class MetadataStore : IProvideAttributeTable
    {
        #region IProvideAttributeTable Members

        /// <summary>
        /// Computed afresh on every read: each get re-checks the process name and starts from a new
        /// builder, so nothing is cached between reads.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // String.Equals with a single string argument compares ordinally and is
                // case-sensitive. A main module named DEVENV.EXE would therefore give false.
                bool designtime_dll = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                AttributeTableBuilder builder = new AttributeTableBuilder();
                GetNetworkNodeClickEventArgsAttributes(builder, designtime_dll);
                GetNetworkNodeEventArgsAttributes(builder, designtime_dll);
                GetNetworkNodeMouseEventArgsAttributes(builder, designtime_dll);
                GetNetworkNodeNodesPanelAttributes(builder, designtime_dll);
                GetXamNetworkNodeAttributes(builder, designtime_dll);
                GetNetworkNodeNodeAttributes(builder, designtime_dll);
                GetNetworkNodeConnectionAttributes(builder, designtime_dll);
                GetNetworkNodeMouseWheelEventArgsAttributes(builder, designtime_dll);
                GetNetworkNodeNodeControlAttributes(builder, designtime_dll);
                GetNetworkNodeSelectionEventArgsAttributes(builder, designtime_dll);
                GetSelectedNetworkNodesCollectionAttributes(builder, designtime_dll);
                GetNetworkNodeNodeLayoutCollectionAttributes(builder, designtime_dll);
                GetNetworkNodeNodeLayoutAttributes(builder, designtime_dll);
                GetNetworkNodeLayoutAssignedEventArgsAttributes(builder, designtime_dll);
                GetLayoutAttributes(builder, designtime_dll);
                GetNetworkNodeNodeAutomationPeerAttributes(builder, designtime_dll);
                GetXamNetworkNodeAutomationPeerAttributes(builder, designtime_dll);
                GetNodeExpansionChangedEventArgsAttributes(builder, designtime_dll);
                // The table is created only after all eighteen helpers have written into builder.
                return builder.CreateTable();
            }
        }

        #endregion
    }
}
