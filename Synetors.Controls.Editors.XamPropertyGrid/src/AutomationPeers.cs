using System.Windows.Automation.Peers;
using Synetors.Controls.Editors;
using Synetors.Controls.Editors.Primitives;

namespace Synetors.AutomationPeers
{
	/// <summary>
	/// Exposes a <see cref="XamPropertyGrid"/> to UI automation as a table of property rows.
	/// </summary>
	public class XamPropertyGridAutomationPeer : FrameworkElementAutomationPeer
	{
		public XamPropertyGridAutomationPeer(XamPropertyGrid owner)
			: base(owner)
		{
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Table;
		}

		protected override string GetClassNameCore()
		{
			return typeof(XamPropertyGrid).Name;
		}
	}
}

namespace Synetors.Controls.Editors.AutomationPeers
{
	/// <summary>
	/// Exposes one row of the property grid to UI automation under its property's display name.
	/// </summary>
	public class PropertyGridItemViewAutomationPeer : FrameworkElementAutomationPeer
	{
		public PropertyGridItemViewAutomationPeer(PropertyGridPropertyItemView owner)
			: base(owner)
		{
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.DataItem;
		}

		protected override string GetClassNameCore()
		{
			return typeof(PropertyGridPropertyItemView).Name;
		}

		protected override string GetNameCore()
		{
			PropertyGridItem item = ((PropertyGridPropertyItemView)this.Owner).PropertyItem;
			return item != null ? item.DisplayName : base.GetNameCore();
		}
	}
}
