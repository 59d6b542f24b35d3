/*
 * A control that hosts the worksheet tab strip. It holds the resource provider and tab manager and
 * passes both to the SpreadsheetTabItemPanel its template supplies, both when the template is
 * applied and whenever either value changes. A new tab manager is also passed to the automation
 * peer when one already exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Synetors.AutomationPeers;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Represents the area that hosts the worksheet tabs.
	/// </summary>
	[TemplatePart(Name = "TabItemPanel", Type = typeof(SpreadsheetTabItemPanel))]
	public class SpreadsheetTabItemArea : Control
	{
		#region Constants
		private const string PartTabItemPanel = "TabItemPanel";
		#endregion //Constants

		#region Member Variables

		private SpreadsheetTabItemPanel _itemPanel;
		private SpreadsheetTabManager _tabManager;
		private SpreadsheetResourceProvider _resourceProvider;

		#endregion //Member Variables

		#region Constructor
		static SpreadsheetTabItemArea()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SpreadsheetTabItemArea), new FrameworkPropertyMetadata(typeof(SpreadsheetTabItemArea)));
			FocusVisualStyleProperty.OverrideMetadata(typeof(SpreadsheetTabItemArea), new FrameworkPropertyMetadata(SpreadsheetUtilities.CreateEmptyStyle()));
		}

        #endregion //Constructor

		#region Base class overrides

		#region OnApplyTemplate
		/// <summary>
		/// Indicates when the template has been applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The old panel is detached before the part is replaced, so it stops using this area's
			// manager and provider.
			if (_itemPanel != null)
			{
				_itemPanel.ResourceProvider = null;
				_itemPanel.TabManager = null;
			}

			_itemPanel = this.GetTemplateChild(PartTabItemPanel) as SpreadsheetTabItemPanel;

			// The new panel gets the current values, so values set before the template was applied
			// still reach it.
			if (_itemPanel != null)
			{
				_itemPanel.ResourceProvider = _resourceProvider;
				_itemPanel.TabManager = _tabManager;
			}
		}
        #endregion //OnApplyTemplate

		#region OnCreateAutomationPeer
		/// <summary>
		/// Creates an instance of the automation peer.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new SpreadsheetTabItemAreaAutomationPeer(this);
		}
		#endregion //OnCreateAutomationPeer

		#endregion //Base class overrides

		#region Properties

		#region Internal Properties

		#region ResourceProvider

		internal SpreadsheetResourceProvider ResourceProvider
		{
			get { return _resourceProvider; }
			set 
			{ 
				if (value != _resourceProvider)
				{
					_resourceProvider = value;

					// Also sets the provider as an attached value on this element.
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider(this, value);

					if (_itemPanel != null)
						_itemPanel.ResourceProvider = value;
				}
			}
		}
		#endregion //ResourceProvider

		#region TabManager

		internal SpreadsheetTabManager TabManager
		{
			get { return _tabManager; }
			set 
			{ 
				if (value != _tabManager)
				{
					_tabManager = value;

					if (_itemPanel != null)
						_itemPanel.TabManager = value;

					// FromElement returns only a peer that already exists, so no peer is created
					// just to pass it the manager.
					SpreadsheetTabItemAreaAutomationPeer areaPeer =
						UIElementAutomationPeer.FromElement(this) as SpreadsheetTabItemAreaAutomationPeer;
					if (areaPeer != null)
					{
						areaPeer.TabManager = value;
					}
				}
			}
		}
        #endregion //TabManager

        #endregion //Internal Properties

        #endregion //Properties
	}
}
