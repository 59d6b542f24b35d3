using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// An ObservableCollection of triggers that can be attached to a DependencyObject.
	/// </summary>
	public class XamEventTriggerCollection : XamAttachableCollection<XamEventTriggerBase>
    {
		/// <summary>
		/// Called when the collection is being attached.
		/// </summary>
		public override void OnAttached()
        {
            // Items added before the collection was attached are attached here; items added later
            // go through ItemAdded.
            foreach (XamEventTriggerBase triggerAction in this.Items)
            {
                triggerAction.Attach(this.AssociatedObject);
            }
        }

		/// <summary>
		/// Called whent he collection is being detached.
		/// </summary>
		public override void OnDetaching()
        {
            foreach (XamEventTriggerBase triggerAction in this.Items)
            {
                triggerAction.Detach();
            }
        }

		/// <summary>
		/// While the collection is not yet attached, new triggers wait until OnAttached attaches
		/// them.
		/// </summary>
		internal override void ItemAdded(XamEventTriggerBase item)
		{
			if (this.AssociatedObject != null)
			{
				item.Attach(this.AssociatedObject);
			}
		}

		internal override void ItemRemoved(XamEventTriggerBase item)
		{
			// A trigger is detached on removal only if the collection is attached, matching how it
			// was attached.
			if (this.AssociatedObject != null)
			{
				item.Detach();
			}
		}
    }
}
