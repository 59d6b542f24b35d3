/*
 * Exposes the spreadsheet layout panel to UI Automation as a tab control whose children are one
 * worksheet tab peer per visible tab, and implements single selection over those peers. One
 * property-change listener, handed to the sheet pane manager and tab manager through
 * ManageListenerHelper, delivers their notifications to OnSubObjectPropertyChanged. Changes to the
 * visible tabs mark the lazy worksheet peer collection dirty, which also invalidates this peer's
 * children. ActivePane changes re-run UpdateWorksheetPane. Both UpdateWorksheetPane and the
 * collection rebuild keep one rule: only the peer whose worksheet is the pane manager's current
 * worksheet holds the active pane, and every other peer holds null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Synetors.Collections;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.AutomationPeers
{
    /// <summary>
	/// AutomationPeer for the SpreadsheetLayoutPanel
	/// </summary>
	public class SpreadsheetLayoutPanelAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer, ISelectionProvider
	{
		#region Members

		private readonly WorksheetPeerCollection _worksheets;
		private ExcelSheetPaneManager _sheetPaneManager = null;
		private SpreadsheetTabManager _tabManager = null;
		private IPropertyChangeListener _listener;
		private FrameworkElement _paneAreaElement;

		#endregion Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance
		/// </summary>
		/// <param name="owner">The SpreadsheetLayoutPanel</param>
		public SpreadsheetLayoutPanelAutomationPeer(SpreadsheetLayoutPanel owner)
			: base(owner)
		{
			// Created first because both manager setters below pass this listener to
			// ManageListenerHelper.
			this._listener = new PropertyChangeListener<SpreadsheetLayoutPanelAutomationPeer>(this, OnSubObjectPropertyChanged, false);

			// Kept so that each WorksheetTabItemAutomationPeer created during a rebuild receives
			// this element.
			this._paneAreaElement = owner.AutomationPeerPaneCanvas;

			// Must exist before the setters run, since both of them call UpdateWorksheetPane,
			// which enumerates this collection, and the TabManager setter calls Dirty on it.
			this._worksheets = new WorksheetPeerCollection(this);

			this.SheetPaneManager = owner.SheetPaneManager;
			this.TabManager = owner.TabManager;
		}
		#endregion

		#region GetAutomationControlTypeCore Method

		/// <summary>
		/// Gets the AutomationControlType for the SpreadsheetLayoutPanel
		/// </summary>
		/// <returns>AutomationControlType.Tab</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Tab;
		}

		#endregion Methods

		#region GetChildrenCore Method

		/// <summary>
		/// Gets the child AutomationPeer(s) of the SpreadsheetLayoutPanel instance
		/// </summary>
		/// <returns></returns>
		protected override List<AutomationPeer> GetChildrenCore()
		{
			// The base result may be null, so a new list is started; the worksheet peers always
			// follow any children the base reports.
			List<AutomationPeer> peers = base.GetChildrenCore();
			if (peers == null)
				peers = new List<AutomationPeer>();

			peers.AddRange(this._worksheets);

			return peers;
		}

		#endregion GetChildrenCore Method

		#region GetClassNameCore Method

		/// <summary>
		/// Gets the class name of the SpreadsheetLayoutPanelAutomationPeer
		/// </summary>
		/// <returns>The string "SpreadsheetLayoutPanel"</returns>
		protected override string GetClassNameCore()
		{
			return "SpreadsheetLayoutPanel";
		}

		#endregion Methods

		#region GetPattern Method

		/// <summary>
		/// Gets the specified pattern provider for the AutomationPeer
		/// </summary>
		/// <param name="patternInterface">The pattern access is being requested for</param>
		/// <returns>The pattern provider for the specified pattern interface if the peer support the pattern, otherwise null</returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			// The selection pattern is served by this peer itself through the explicit
			// ISelectionProvider members below.
			if (patternInterface == PatternInterface.Selection)
				return this;

			return base.GetPattern(patternInterface);
		}

		#endregion [GetPattern Method]

		#region Properties

		#region Internal Properties

		#region SheetPaneManager

		internal ExcelSheetPaneManager SheetPaneManager
		{
			get
			{
				return this._sheetPaneManager;
			}

			set
			{
				if (value != this._sheetPaneManager)
				{
					// The equality check skips re-registration and the pane refresh when the same
					// manager is assigned again; the refresh then gives the new manager's
					// worksheet its active pane.
					PropertyChangeListenerList.ManageListenerHelper(ref this._sheetPaneManager, value, this._listener, true);
					this.UpdateWorksheetPane();
				}
			}
		}

		#endregion //SheetPaneManager

		#region TabManager

		internal SpreadsheetTabManager TabManager
		{
			get
			{
				return this._tabManager;
			}

			set
			{
				if (value != this._tabManager)
				{
					PropertyChangeListenerList.ManageListenerHelper(ref this._tabManager, value, this._listener, true);
					// A different tab manager can mean a different set of visible tabs, so the
					// peer list is marked for rebuild before the panes are refreshed.
					this._worksheets.Dirty();
					this.UpdateWorksheetPane();
				}
			}
		}

		#endregion Properties

		#endregion Internal Properties

		#endregion

		#region Methods

		#region Private Methods

		#region OnSubObjectPropertyChanged

		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo )
		{
			// Only collection-change notifications coming from the current tab manager's
			// VisibleTabs trigger a rebuild; changes in other tab collections are ignored.
			if (sender is IEnumerable<SpreadsheetTabInfo> && extraInfo is NotifyCollectionChangedEventArgs)
			{
				if (this._tabManager != null && sender == this._tabManager.VisibleTabs)
				{
					this._worksheets.Dirty();
				}
			}
			else if (sender is ExcelSheetPaneManager)
			{
				switch (property)
				{
					// Only ActivePane is handled here; other property changes on the pane manager
					// leave the peers as they are.
					case "ActivePane":
						this.UpdateWorksheetPane();
						break;
				}
			}
		}

		/// <summary>
		/// The listener invokes this static form and passes the peer as its first argument; it
		/// forwards to the instance handler.
		/// </summary>
		private static void OnSubObjectPropertyChanged(SpreadsheetLayoutPanelAutomationPeer panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		#endregion OnSubObjectPropertyChanged

		#region UpdateWorksheetPane

		private void UpdateWorksheetPane()
		{
			Worksheet sheet = this._sheetPaneManager != null ? this._sheetPaneManager.Worksheet : null;
			SpreadsheetPane pane = this._sheetPaneManager != null ? this._sheetPaneManager.ActivePane : null;
			bool changed = false;

			foreach (WorksheetTabItemAutomationPeer peer in this._worksheets)
			{
				SpreadsheetPane preupdatePane = peer.Pane;

				// Example: with sheets A and B visible and the manager on B with pane P, A's peer
				// gets null and B's peer gets P.
				SpreadsheetPane postupdatePane = peer.Worksheet == sheet ? pane : null;

				peer.Pane = postupdatePane;

				// Once one peer's pane differs, changed stays true, but the loop still updates
				// every remaining peer.
				changed = changed || ( preupdatePane != postupdatePane );
			}

			// Raised once on this panel peer, and only when at least one peer's pane actually
			// changed.
			if ( changed )
				this.RaiseAutomationEvent( AutomationEvents.SelectionItemPatternOnElementSelected );
		}

		#endregion // UpdateWorksheetPane

		#endregion Private Methods

		#region ISelectionProvider

		bool ISelectionProvider.CanSelectMultiple
		{
			get
			{
				return false;
			}
		}

		IRawElementProviderSimple[] ISelectionProvider.GetSelection()
		{
			if (this._sheetPaneManager != null)
			{
				// Returns null when there is no manager or when no visible tab peer matches the
				// manager's current worksheet.
				var selection = this._worksheets.FirstOrDefault(p => p.Worksheet == this._sheetPaneManager.Worksheet);

				if (selection != null)
					return new IRawElementProviderSimple[] { this.ProviderFromPeer(selection) };
			}

			return null;
		}

		bool ISelectionProvider.IsSelectionRequired
		{
			get
			{
				// At least one sheet will always be visible, so there will always be 
				// an active worksheet.
				return true;
			}
		}
		#endregion ISelectionProvider

		#endregion Methods

		#region WorksheetPeerCollection Nested Class

		/// <summary>
		/// Rebuilds the worksheet tab peers lazily and reuses existing peers by worksheet, so a tab
		/// that stays visible keeps the same peer object across rebuilds.
		/// </summary>
		private class WorksheetPeerCollection : Synetors.Collections.LazyReadOnlyNotifyCollection<WorksheetTabItemAutomationPeer>
		{
			private readonly SpreadsheetLayoutPanelAutomationPeer _owner;

			internal WorksheetPeerCollection(SpreadsheetLayoutPanelAutomationPeer owner)
			{
				this._owner = owner;
			}

			protected override void DirtyCollection()
			{
				base.DirtyCollection();
				// After the base marks the list dirty, the owner's automation children are
				// invalidated as well, because GetChildrenCore includes this list.
				AutomationPeerHelper.InvalidateChildren(this._owner);
			}

			protected override void VerifyList(IList<WorksheetTabItemAutomationPeer> list)
			{
				// Its necessary to capture the existing mappings prior to altering the 'main' list,
				// which is directly bound as the peers expose the Workbook/Pane properties.
				Dictionary<Worksheet, WorksheetTabItemAutomationPeer> existingPeersWorksheetMap =
						list.ToDictionary((p) => { return p.Worksheet; });

				// The owner peer is constructed only from a SpreadsheetLayoutPanel, so the cast
				// result is not checked for null.
				SpreadsheetLayoutPanel panel = this._owner.Owner as SpreadsheetLayoutPanel;
				SpreadsheetTabManager tabManager = panel.TabManager;

				// Cleared only after the worksheet map is built; peers whose tabs are no longer
				// visible are not carried over. ToDictionary requires each existing peer to have a
				// distinct, non-null worksheet.
				list.Clear();
				if (tabManager != null)
				{
					Worksheet selectedSheet = this._owner._sheetPaneManager != null ? this._owner._sheetPaneManager.Worksheet : null;
					SpreadsheetPane activePane = this._owner._sheetPaneManager != null ? this._owner._sheetPaneManager.ActivePane : null;

					foreach (SpreadsheetTabInfo tab in tabManager.VisibleTabs)
					{
						WorksheetTabItemAutomationPeer peer;
						// A peer is created only for a worksheet that had no peer before the
						// rebuild.
						if (!existingPeersWorksheetMap.TryGetValue(tab.Worksheet, out peer))
							peer = new WorksheetTabItemAutomationPeer(this._owner, tab.Worksheet, this._owner._paneAreaElement);

						// Keep the sheet/pane information of selected worksheet up-to-date
						if (tab.Worksheet == selectedSheet)
							peer.Pane = activePane;
						else
							peer.Pane = null;

						list.Add(peer);
					}
				}
			}

			/// <summary>
			/// Gives the owner peer access to the protected DirtyCollection.
			/// </summary>
			internal void Dirty()
			{
				this.DirtyCollection();
			}
		}

		#endregion // WorksheetPeerCollection Nested Class	
	}
}
