using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows;
using System.ComponentModel;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Creates <see cref="AutomationPeer"/> for <see cref="OrgChartNodeControl"/> class.
	/// </summary>
	public class OrgChartNodeAutomationPeer : FrameworkElementAutomationPeer,
											  ISelectionItemProvider,
											  IExpandCollapseProvider,
											  IValueProvider
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OrgChartNodeAutomationPeer"/> class.
		/// </summary>
		/// <param name="owner"><see cref="OrgChartNodeControl"/> instance for which to create the automation peer object.</param>
		public OrgChartNodeAutomationPeer(OrgChartNodeControl owner)
			: base(owner)
		{
			if (owner != null && owner.Node != null)
			{
				// Selection changes on the data node are forwarded to UI Automation listeners
				// through this handler.
				this.OwningNodeControl.Node.PropertyChanged += this.OwningNodeControl_PropertyChanged;
			}
		}

		#region Overrides

		/// <summary>
		/// Gets the <see cref="AutomationControlType"/> of the of the <see cref="OrgChartNodeControl"/>.
		/// </summary>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.TreeItem;
		}

		/// <summary>
		/// Returns the collection of child <see cref="AutomationPeer"/> objects.
		/// </summary>
		protected override List<AutomationPeer> GetChildrenCore()
		{
			// This returns no children while the control has no node assigned.
			if (this.OwningNodeControl != null &&
				this.OwningNodeControl.Node == null)
			{
				// Node's control hasn't been set yet.
				return new List<AutomationPeer>();
			}

			// The list is presized to the child count, since at most one peer is added per child.
			List<AutomationPeer> collection = new List<AutomationPeer>(this.OwningNodeControl.Node.ChildNodes.Count);
			foreach (OrgChartNode node in this.OwningNodeControl.Node.ChildNodes)
			{
				if (node.Control != null)
				{
					AutomationPeer peer = UIElementAutomationPeer.FromElement(node.Control);
					if (peer == null)
					{
						peer = UIElementAutomationPeer.CreatePeerForElement(node.Control);
					}
					if (peer != null)
					{
						collection.Add(peer);
					}
				}
			}
			return collection;
		}

		/// <summary>
		/// Gets the class name of the <see cref="OrgChartNodeControl"/>.
		/// </summary>
		protected override string GetClassNameCore()
		{
			if (this.Owner != null)
			{
				return this.Owner.GetType().Name;
			}

			// This fixed class name is used only when the peer has no owner element.
			return "OrgChartNode";
		}

		/// <summary>
		/// Gets the name of the <see cref="OrgChartNodeControl"/>.
		/// </summary>
		protected override string GetNameCore()
		{
			string name = base.GetNameCore();
			if (string.IsNullOrEmpty(name))
			{
				AutomationPeer labelPeer = this.GetLabeledByCore();
				if (labelPeer != null)
				{
					name = labelPeer.GetName();
				}

				if (string.IsNullOrEmpty(name) &&
					this.OwningNodeControl != null &&
					this.OwningNodeControl.Node != null &&
					this.OwningNodeControl.Node.Data != null)
				{
					// This is the last name fallback: the node's Data as text. It is used when
					// AutomationProperties.Name and the label are both empty.
					name = this.OwningNodeControl.Node.Data.ToString();
				}
			}
			return name;
		}

		/// <summary>
		/// Returns the object that supports the specified control pattern of the <see cref="OrgChartNodeControl"/>.
		/// </summary>
		/// <param name="patternInterface">Enumeration value that specifies the pattern interface.</param>
		public override object GetPattern(PatternInterface patternInterface)
		{
			// These three patterns are served by this peer itself. All others go to the base
			// class.
			switch (patternInterface)
			{
				case PatternInterface.Value:
				case PatternInterface.SelectionItem:
				case PatternInterface.ExpandCollapse:
					return this;
			}

			return base.GetPattern(patternInterface);
		}
		#endregion //Overrides

		#region Properties

		#region Private

		/// <summary>
		/// Returns the <see cref="OrgChartNodeControl"/> object as an <see cref="OrgChartNodeControl"/>.
		/// </summary>
		private OrgChartNodeControl OwningNodeControl
		{
			get { return (OrgChartNodeControl)this.Owner; }
		}
		 
		#endregion // Private
		#endregion // Properties   

		#region Methods

		#region Private
		internal void RaiseExpandCollapsePropertyChangedEvent(bool newValue)
		{
			if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
			{
			}
		}

		internal void RaiseIsSelectedPropertyChangedEvent(bool isSelected)
		{
			if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
			{
				// The handler runs only when IsSelected changes, so the old value is taken as the
				// negation of the new one.
				this.RaisePropertyChangedEvent(
					SelectionItemPatternIdentifiers.IsSelectedProperty,
					!isSelected, isSelected);
			}
		}

		void OwningNodeControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Changes are forwarded only while the control has a parent.
			if (this.OwningNodeControl != null &&
				this.OwningNodeControl.Parent != null)
			{
				switch (e.PropertyName)
				{
					case "IsSelected":
						this.RaiseIsSelectedPropertyChangedEvent(this.IsSelected);
						break;
					case "IsExpanded":
						this.RaiseExpandCollapsePropertyChangedEvent(this.IsExpanded);
						break;
				}
			}
		} 

		#endregion //Private
		#endregion //Methods

		#region Interface Implementations

		#region ISelectionItemProvider Members
		/// <summary>
		/// Adds the current <see cref="OrgChartNodeControl"/> to the selection of controls.
		/// </summary>
		public void AddToSelection()
		{
			if (this.OwningNodeControl == null)
			{
				return;
			}

			// A disabled node control rejects selection calls with ElementNotEnabledException. A
			// peer without an owner does nothing.
			if (!this.OwningNodeControl.IsEnabled)
			{
				throw new ElementNotEnabledException();
			}

			if (this.OwningNodeControl.Node != null)
			{
                // This goes through the chart's SelectNode, passing the MouseMove action.
                // RemoveFromSelection and Select set IsSelected directly instead.
                this.OwningNodeControl.Node.OrgChart.SelectNode(this.OwningNodeControl.Node, OrgChartInvokeAction.MouseMove);
			}
		}

		/// <summary>
		/// Removes the current <see cref="OrgChartNodeControl"/> from the selection of controls.
		/// </summary>
		public void RemoveFromSelection()
		{
			if (this.OwningNodeControl == null)
			{
				return;
			}

			if (!this.OwningNodeControl.IsEnabled)
			{
				throw new ElementNotEnabledException();
			}

			if (this.OwningNodeControl.Node != null)
			{
				this.OwningNodeControl.Node.IsSelected = false;
			}
		}

		/// <summary>
		/// Clears the selection and selects the current <see cref="OrgChartNodeControl"/>.
		/// </summary>
		public void Select()
		{
			if (this.OwningNodeControl == null)
			{
				return;
			}

			if (!this.OwningNodeControl.IsEnabled)
			{
				throw new ElementNotEnabledException();
			}

			if (this.OwningNodeControl.Node != null)
			{
				// The selection is cleared first, so this node ends up as the only selected one.
				this.OwningNodeControl.Node.OrgChart.SelectedNodes.Clear();
				this.OwningNodeControl.Node.IsSelected = true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current <see cref="OrgChartNodeControl"/> is in an expanded state.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				if (this.OwningNodeControl == null)
				{
					return false;
				}

				return (this.OwningNodeControl.Node == null ? false : this.OwningNodeControl.Node.IsExpanded);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current <see cref="OrgChartNodeControl"/> is selected.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				if (this.OwningNodeControl == null)
				{
					return false;
				}

				return (this.OwningNodeControl.Node == null ? false : this.OwningNodeControl.Node.IsSelected);
			}
		}

		/// <summary>
		/// Gets the UI Automation provider of the selection container of the current <see cref="OrgChartNodeControl"/>.
		/// </summary>
		public IRawElementProviderSimple SelectionContainer
		{
			get { return this.ProviderFromPeer(this); }
		}
		#endregion // ISelectionItemProvider Members

		#region IExpandCollapseProvider Members
		
		/// <summary>
		/// Collapses the current <see cref="OrgChartNodeControl"/>.
		/// </summary>
		public void Collapse()
		{
			if (this.OwningNodeControl != null && this.OwningNodeControl.Node != null)
			{
				this.OwningNodeControl.Node.IsExpanded = false;
			}
		}

		/// <summary>
		/// Expands the current <see cref="OrgChartNodeControl"/>.
		/// </summary>
		public void Expand()
		{
			if (this.OwningNodeControl != null && this.OwningNodeControl.Node != null)
			{
				this.OwningNodeControl.Node.IsExpanded = true;
			}
		}

		/// <summary>
		/// Gets the collapsed or expanded state of the current <see cref="OrgChartNodeControl"/>.
		/// </summary>
		public ExpandCollapseState ExpandCollapseState
		{
			get
			{
				if (this.OwningNodeControl != null && 
					this.OwningNodeControl.Node != null &&
					this.OwningNodeControl.Node.IsExpanded)
				{
					return ExpandCollapseState.Expanded;
				}

				// A missing node also reports Collapsed. Only Expanded or Collapsed are ever
				// reported.
				return ExpandCollapseState.Collapsed;
			}
		}
		
		#endregion // IExpandCollapseProvider Members

		#region IValueProvider Members

		/// <summary>
		/// Gets a value indicating whether the value is read-only in a UI element.
		/// </summary>
		public bool IsReadOnly
		{
			// The value is always reported read-only, and SetValue always throws.
			get { return true; }
		}

		/// <summary>
		/// Sets the value of a UI element.
		/// </summary>
		public void SetValue(string value)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Gets the value of a UI element.
		/// </summary>
		public string Value
		{
			get
			{
				if (this.OwningNodeControl.Node == null)
				{
					// A control with no node yet reports an empty string.
					return string.Empty;
				}
				return this.OwningNodeControl.Node.Data.ToString();
			}
		}
		#endregion //IValueProvider Members

		#endregion //Interface Implementations
	}
}
