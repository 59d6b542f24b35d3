using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.AutomationPeers
{
    /// <summary>
	/// AutomationPeer for the SpreadsheetTabItemArea
	/// </summary>
	public class SpreadsheetTabItemAreaAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer, ISelectionProvider
    {
		#region Members

		private IPropertyChangeListener _listener;
		private SpreadsheetTabManager _tabManager = null;

		#endregion // Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance
		/// </summary>
		/// <param name="owner">The SpreadsheetTabItemArea to create the TabItemAreaPeer for</param>
        public SpreadsheetTabItemAreaAutomationPeer(SpreadsheetTabItemArea owner)
			: base(owner)
		{
			// Only VisibleTabs collection changes are handled, and these invalidate the selection.
			this._listener = new PropertyChangeListener<SpreadsheetTabItemAreaAutomationPeer>(this, OnSubObjectPropertyChanged, false);

			this.TabManager = owner.TabManager;
		}

		#endregion // Constructors

		#region GetAutomationControlTypeCore Method

		/// <summary>
		/// Gets the AutomationControlType for the SpreadsheetTabItemArea
		/// </summary>
		/// <returns>AutomationControlType.Tab</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Tab;
		}

		#endregion // GetAutomationControlTypeCore Method

		#region GetClassNameCore Method

		/// <summary>
		/// Gets the class name of the SpreadsheetTabItemArea
		/// </summary>
		/// <returns>The string "SpreadsheetTabItemArea"</returns>
		protected override string GetClassNameCore()
		{
			return "SpreadsheetTabItemArea";
		}

		#endregion // GetClassNameCore Method

		#region GetPattern Method

		/// <summary>
		/// Gets the specified pattern provider for the AutomationPeer
		/// </summary>
		/// <param name="patternInterface">The PatternInterface being requested, typically determined by the test tool evaluating the patterns available for the automation peer.</param>
		/// <returns>The pattern provider for the specified pattern interface if the peer support the pattern, otherwise null</returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.Selection)
				return this;

			return base.GetPattern(patternInterface);
		}

		#endregion // GetPattern Method

		#region Properties

		#region TabManager

		internal SpreadsheetTabManager TabManager
		{
			get
			{
				return this._tabManager;
			}

			set
			{
				// Unlike the layout panel peer, this assigns without an equality check, so setting
				// the same manager again still goes through the listener helper.
				PropertyChangeListenerList.ManageListenerHelper(ref this._tabManager, value, this._listener, true);
			}
		}

		#endregion Properties

		#endregion

		#region MyRegion

		#region OnSubObjectPropertyChanged

		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo )
		{
			if (sender is IEnumerable<SpreadsheetTabInfo> && extraInfo is NotifyCollectionChangedEventArgs)
			{
				if (this._tabManager != null && sender == this._tabManager.VisibleTabs)
				{
					// Clients must reread the selection whenever the set of visible tabs changes.
					this.RaiseAutomationEvent( AutomationEvents.SelectionPatternOnInvalidated );
				}
			}
		}

		private static void OnSubObjectPropertyChanged(SpreadsheetTabItemAreaAutomationPeer panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		#endregion OnSubObjectPropertyChanged

		#endregion MyRegion

		#region ISelectionProviderImplementation

		#region CanSelectMultiple

		bool ISelectionProvider.CanSelectMultiple
		{
			get
			{
				// The Tab Item Area can have multiple tabs selected at the same time.
				return true;
			}
		}

		#endregion // CanSelectMultiple

		#region GetSelection

		IRawElementProviderSimple[] ISelectionProvider.GetSelection()
		{
			SpreadsheetTabItemArea area = this.Owner as SpreadsheetTabItemArea;

			if (area != null && area.TabManager != null)
			{
				var selectedTabs = area.TabManager.SelectedTabs;
				List<IRawElementProviderSimple> rawProviders = new List<IRawElementProviderSimple>();

				// Tabs without a realized element, or whose element yields no peer, are left out
				// of the selection.
				foreach (SpreadsheetTabInfo tab in selectedTabs)
				{
					SpreadsheetTabItem tabElement = tab.Element;

					if (tabElement != null)
					{
						var peer = UIElementAutomationPeer.CreatePeerForElement(tabElement);

						if (peer != null)
							rawProviders.Add(this.ProviderFromPeer(peer));
					}
				}

				// With no providers gathered the result is null, not an empty array.
				if (rawProviders.Count > 0)
					return rawProviders.ToArray();
			}

			return null;
		}

		#endregion // GetSelection

		#region IsSelectionRequired

		bool ISelectionProvider.IsSelectionRequired
		{
			get 
			{ 
				return true; 
			}
		}

		#endregion // IsSelectionRequired

		#endregion // ISelectionProviderImplementation
	}
}
