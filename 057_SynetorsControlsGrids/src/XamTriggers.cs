/*
 * Stores an XamEventTriggerCollection on any DependencyObject as an attached property. The change
 * callback detaches the old collection and attaches the new one.
 */
using System.Windows;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Static helper class for declaring trigger collections on attached to a
	/// DependecyObject.
	/// </summary>
    public static class XamTriggers
    {
		internal static readonly DependencyProperty EventTriggersProperty = DependencyProperty.RegisterAttached("EventTriggersInternal", typeof(XamEventTriggerCollection), typeof(XamTriggers), new PropertyMetadata(OnEventTriggersChanged));

		/// <summary>
		/// Gets a XamEventTriggerCollection from the specified DependencyObject.
		/// </summary>
		public static XamEventTriggerCollection GetEventTriggers(DependencyObject obj)
		{
			XamEventTriggerCollection triggers = (XamEventTriggerCollection)obj.GetValue(EventTriggersProperty);

			// The first read creates and stores a collection. That store runs
			// OnEventTriggersChanged, which attaches the collection to obj.
			if (triggers == null)
			{
				triggers = new XamEventTriggerCollection();
				obj.SetValue(XamTriggers.EventTriggersProperty, triggers);
			}

			return triggers;
		}

		private static void OnEventTriggersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamEventTriggerCollection oldTriggers = e.OldValue as XamEventTriggerCollection;
			XamEventTriggerCollection newTriggers = e.NewValue as XamEventTriggerCollection;

			// Setting the same instance again does nothing.
			if (oldTriggers != newTriggers)
			{
				// The collection is detached only if attached, because
				// XamAttachableCollection.Attach throws when it is already bound to another
				// object.
				if (oldTriggers != null && oldTriggers.AssociatedObject != null)
				{
					oldTriggers.Detach();
				}

				if (newTriggers != null && d != null)
				{
					newTriggers.Attach(d);
				}
			}
		}
	}
}
