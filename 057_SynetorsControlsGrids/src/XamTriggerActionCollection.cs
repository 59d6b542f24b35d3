using System.Windows;
using System.Collections.ObjectModel;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// An ObservableCollection of triggers that can be attached to a DependencyObject.
	/// </summary>
	public class XamTriggerActionCollection : XamAttachableCollection<XamTriggerAction>
	{
		/// <summary>
		/// Called when the collection is being attached.
		/// </summary>
		public override void OnAttached()
		{
			// Items added before the collection was attached are attached here. Items added later
			// are attached in ItemAdded.
			foreach (XamTriggerAction triggerAction in this.Items)
			{
				triggerAction.Attach(this.AssociatedObject);
			}
		}

		/// <summary>
		/// Called whent he collection is being detached.
		/// </summary>
		public override void OnDetaching()
		{
			foreach (XamTriggerAction triggerAction in this.Items)
			{
				triggerAction.Detach();
			}
		}

		internal override void ItemAdded(XamTriggerAction item)
		{
			// When the collection is not attached, a new item stays unattached until OnAttached
			// runs.
			if (this.AssociatedObject != null)
			{
				item.Attach(this.AssociatedObject);
			}
		}

		internal override void ItemRemoved(XamTriggerAction item)
		{
			// When the collection is not attached, its items were never attached, so there is
			// nothing to detach.
			if (this.AssociatedObject != null)
			{
				item.Detach();
			}
		}
	}
}
