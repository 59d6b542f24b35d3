using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Exposes NetworkNodeNodeControl types to UI Automation.
	/// </summary>
	public class NetworkNodeNodeAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider, IValueProvider
	{
		/// <summary>
		/// Instantiates a new instance of the NetworkNodeNodeAutomationPeer class.
		/// </summary>
		/// <param name="owner">The associated NetworkNodeNodeControl.</param>
		public NetworkNodeNodeAutomationPeer(NetworkNodeNodeControl owner)
			: base(owner)
		{
			// The subscription below reads the owner's Node, so a null owner is rejected before
			// that happens.
			if (owner == null)
				throw new ArgumentNullException("owner");
			// Listening on the node lets selection changes made anywhere, not only through this
			// peer, be reported to automation clients.
			if (OwningNodeControl.Node != null)
				OwningNodeControl.Node.PropertyChanged += OwningNodeControl_PropertyChanged;
		}

		/// <summary>
		/// Gets the System.Windows.Automation.Peers.AutomationControlType.Custom enumeration value for the NetworkNodeNodeControl element.
		/// </summary>
		/// <returns>The System.Windows.Automation.Peers.AutomationControlType.Custom enumeration value.</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		/// <summary>
		/// Gets the class name of the NetworkNodeNodeControl that is associated with this System.Windows.Automation.Peers.NetworkNodeNodeAutomationPeer.
		/// </summary>
		/// <returns>The name.</returns>
		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		#region GetNameCore

		/// <summary>
		/// Gets the name of the NetworkNodeNodeControl that is associated with this System.Windows.Automation.Peers.NetworkNodeNodeAutomationPeer.
		/// </summary>
		/// <returns>The name.</returns>
		protected override string GetNameCore()
		{
			string name = base.GetNameCore();

			if (string.IsNullOrEmpty(name))
			{
				AutomationPeer peer = this.GetLabeledByCore();
				if (peer != null)
				{
					name = peer.GetName();
				}

				// The last fallback is the node's data text. This is the same text that Value
				// returns.
				if (string.IsNullOrEmpty(name) && OwningNodeControl.Node != null && OwningNodeControl.Node.Data != null)
				{
					name = OwningNodeControl.Node.Data.ToString();
				}
			}

			return name;
		}

		#endregion

		/// <summary>
		/// Returns the object that supports the specified control pattern.
		/// </summary>
		/// <param name="patternInterface">Enumeration value of System.Windows.Automation.Peers.PatternInterface.Special.</param>
		/// <returns>When the method returns, contains the control pattern.</returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			// Both the Value pattern and the SelectionItem pattern are served by this peer.
			if (patternInterface == PatternInterface.Value || patternInterface == PatternInterface.SelectionItem)
			{
				return this;
			}

			return base.GetPattern(patternInterface);
		}

		/// <summary>
		/// Gets an instance of NetworkNodeNodeControl that this automation peer is associated with.
		/// </summary>
		private NetworkNodeNodeControl OwningNodeControl
		{
			get
			{
				return this.Owner as NetworkNodeNodeControl;
			}
		}

		#region Internal 

		/// <summary>
		/// Raises an automation event that notifies UI Automation clients that the IsSelected 
		/// property has changed.
		/// </summary>
		/// <param name="isSelected">The new selection state.</param>
		internal void RaiseIsSelectedPropertyChangedEvent(bool isSelected)
		{
			// Building the event is skipped when no automation client is listening.
			if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
			{
				// Only a change is reported, so the old value is taken to be the opposite of the
				// new one.
				RaisePropertyChangedEvent(SelectionItemPatternIdentifiers.IsSelectedProperty, !isSelected, isSelected);
			}
		}

		#endregion

		#region Private

		private void OwningNodeControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// Only IsSelected is forwarded to automation clients. Other property changes are
				// ignored.
				case "IsSelected":
					RaiseIsSelectedPropertyChangedEvent(this.IsSelected);
					break;
			}
		}

		#endregion
		#region ISelectionItemProvider Members

		/// <summary>
		/// Adds the element to the collection of selected items.
		/// </summary>
		public void AddToSelection()
		{
			if (OwningNodeControl == null)
			{
				throw new InvalidOperationException();
			}

			if (!OwningNodeControl.IsEnabled)
			{
				throw new ElementNotEnabledException();
			}

			if (OwningNodeControl.Node != null)
			{
				// Selection goes through the owning diagram's SelectNode with the MouseMove invoke
				// action, rather than setting IsSelected directly as RemoveFromSelection does.
				OwningNodeControl.Node.NetworkNode.SelectNode(OwningNodeControl.Node, NetworkNodeInvokeAction.MouseMove);
			}
		}

		/// <summary>
		/// Removes the element from the collection of selected items.
		/// </summary>
		public void RemoveFromSelection()
		{
			if (OwningNodeControl == null)
			{
				throw new InvalidOperationException();
			}

			if (!OwningNodeControl.IsEnabled)
			{
				throw new ElementNotEnabledException();
			}

			if (OwningNodeControl.Node != null)
			{
				// If the node raises PropertyChanged for IsSelected, the handler above reports the
				// change to clients.
				OwningNodeControl.Node.IsSelected = false;
			}
		}

		/// <summary>
		/// Clears any existing selection and then selects the current element.
		/// </summary>
		public void Select()
		{
			if (OwningNodeControl == null)
			{
				throw new InvalidOperationException();
			}

			if (!OwningNodeControl.IsEnabled)
			{
				throw new ElementNotEnabledException();
			}

			if (OwningNodeControl.Node != null)
			{
				// Clearing first makes this a single selection, whatever SelectionType is set.
				OwningNodeControl.Node.NetworkNode.SelectedNodes.Clear();
				OwningNodeControl.Node.IsSelected = true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether an item is selected.
		/// </summary>
		/// <value><b>True</b> if the element is selected otherwise, <b>false</b>.</value>
		public bool IsSelected
		{
			get
			{
				if (OwningNodeControl == null)
				{
					throw new InvalidOperationException();
				}

				// A control with no node reports unselected instead of throwing.
				return OwningNodeControl.Node != null ? OwningNodeControl.Node.IsSelected : false;
			}
		}

		/// <summary>
		/// Gets the UI Automation provider that implements System.Windows.Automation.Provider.ISelectionProvider and acts as the container for the calling object.
		/// </summary>
		public IRawElementProviderSimple SelectionContainer
		{
			get { return this.ProviderFromPeer(this); }
		}
		#endregion

		#region IValueProvider Members

		/// <summary>
		/// Gets a value indicating whether the value of a control is read-only.
		/// </summary>
		/// <value><b>True</b> if the value is read-only; otherwise, <b>false</b>.</value>
		public bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// Sets the value of a control. The value is read-only, so this always fails.
		/// </summary>
		/// <param name="value">The value to be set.</param>
		public void SetValue(string value)
		{
			// The value is read-only, so every call throws. Clients are expected to check
			// IsReadOnly first.
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Gets a value that indicates the value of the control.
		/// </summary>
		/// <value>The value of the control.</value>
		public string Value
		{
			get
			{ 
				// Never returns null. It returns an empty string when there is no node or no data.
				return OwningNodeControl.Node == null || OwningNodeControl.Node.Data == null ? string.Empty : OwningNodeControl.Node.Data.ToString();
			}
		}
		#endregion
	}
}
