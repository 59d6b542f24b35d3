using System.Linq;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Synetors.Controls;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.AutomationPeers
{
    /// <summary>
	/// AutomationPeer for the SpreadsheetTabItem
	/// </summary>
	public class SpreadsheetTabItemAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider, IScrollItemProvider
    {
		#region Properties

		#region Private Properties

		private SpreadsheetTabItem Tab
		{
			get { return (SpreadsheetTabItem)this.Owner; }
		}

		#endregion Private Properties

		#endregion Private Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance
		/// </summary>
		/// <param name="owner">The SpreadsheetTabItem to create the peer for</param>
        public SpreadsheetTabItemAutomationPeer(SpreadsheetTabItem owner)
			: base(owner)
		{
		}

		#endregion Constructors

		#region Methods

		#region Public Methods

		#region GetAutomationControlTypeCore Method

		/// <summary>
		/// Gets the AutomationControlType for the SpreadsheetTabItem
		/// </summary>
		/// <returns>AutomationControlType.TabItem</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.TabItem;
		}

		#endregion GetAutomationControlTypeCore Method

		#region GetClassNameCore Method

		/// <summary>
		/// Gets the class name of the SpreadsheetTabItem
		/// </summary>
		/// <returns>The string "SpreadsheetTabItem"</returns>
		protected override string GetClassNameCore()
		{
			return "SpreadsheetTabItem";
		}

		#endregion GetClassNameCore Method

		#region GetNameCore Method

		/// <summary>
		/// Gets the text label of the SpreadsheetTabItem
		/// </summary>
		/// <returns>The text label of the SpreadsheetTabItem</returns>
		protected override string GetNameCore()
		{
			string returnedString = base.GetNameCore();

			if (string.IsNullOrEmpty(returnedString))
			{
				SpreadsheetTabItem item = this.Owner as SpreadsheetTabItem;

				// Falls back to the worksheet name only when no explicit automation name is set
				// and the item is bound to a tab.
				if ( item.Tab != null )
					returnedString = item.Tab.Worksheet.Name;
			}

			return returnedString;
		}

		#endregion GetNameCore Method

		#region GetPattern Method

		/// <summary>
		/// Gets the specified pattern provider for the SpreadsheetTabItemAutomationPeer
		/// </summary>
		/// <param name="patternInterface">The pattern access is being requested for</param>
		/// <returns>The pattern provider for the specified pattern interface if the peer support the pattern, otherwise null</returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.SelectionItem)
				return this;
			else if (patternInterface == PatternInterface.ScrollItem)
				return this;

			return base.GetPattern(patternInterface);
		}

		#endregion GetPattern Method

		#region ISelectionItemProvider Members

		void ISelectionItemProvider.AddToSelection()
		{
			if (!this.IsEnabled())
				throw new ElementNotEnabledException();

			// Tab is the owning tab item; Tab.Tab is the tab info bound to it, which may be null.
			var tab = this.Tab.Tab;

			if (tab == null)
				throw new System.InvalidOperationException();

			tab.Worksheet.DisplayOptions.IsTabSelected = true;
		}

		bool ISelectionItemProvider.IsSelected
		{
			get
			{
				return this.Tab.IsSelected;
			}
		}

		void ISelectionItemProvider.RemoveFromSelection()
		{
			if (!this.IsEnabled())
				throw new ElementNotEnabledException();

			var tab = this.Tab.Tab;

			if (tab == null)
				throw new System.InvalidOperationException();

			Workbook workbook = tab.Worksheet.Workbook;

			// The workbook's selected worksheet keeps its tab selected; removing it from selection
			// is silently ignored.
			if (workbook != null && workbook.WindowOptions.SelectedWorksheet != tab.Worksheet)
				tab.Worksheet.DisplayOptions.IsTabSelected = false;
		}

		void ISelectionItemProvider.Select()
		{
			if (!this.IsEnabled())
				throw new ElementNotEnabledException();

			var tab = this.Tab.Tab;

			if (tab == null)
				throw new System.InvalidOperationException();

			Workbook workbook = tab.Worksheet.Workbook;

			if (workbook == null)
				throw new System.InvalidOperationException();

			// Selecting goes through the workbook so the chosen worksheet becomes the selected
			// one.
			workbook.WindowOptions.SetSelectedWorksheet(tab.Worksheet, true);
		}

		IRawElementProviderSimple ISelectionItemProvider.SelectionContainer
		{
			get
			{
				// The container is the nearest tab item area up the visual tree; null if the tab
				// is not inside one.
				var tabArea = PresentationUtilities.GetVisualAncestor<SpreadsheetTabItemArea>(this.Tab, null, null);

				if (tabArea != null)
				{
					var tabAreaPeer = UIElementAutomationPeer.FromElement(tabArea);

					if (tabAreaPeer != null)
						return this.ProviderFromPeer(tabAreaPeer);
				}

				return null;
			}
		}

		#endregion ISelectionItemProvider Members

		#region IScrollItemProvider Members

		void IScrollItemProvider.ScrollIntoView()
		{
			this.Tab.BringIntoView();
		}
		#endregion IScrollItemProvider Members

        #endregion Public Methods

		#endregion Methods
	}
}
