using System;
using System.Windows;
using System.Windows.Markup;
using System.Reflection;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// The base class for a trigger using the event trigger behavior.
	/// </summary>
	[ContentProperty("Actions")]
    public abstract class XamEventTriggerBase : DependencyObject, IAttachableObject
    {
		/// <summary>
		/// The depndency property instance for the Actions property.
		/// </summary>
		public static readonly DependencyProperty ActionsProperty = DependencyProperty.Register("Actions", typeof(XamTriggerActionCollection), typeof(XamEventTriggerBase), null);

		/// <summary>
		/// The dependency property instance for the EventName property.
		/// </summary>
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(XamEventTriggerBase), 
                new PropertyMetadata(OnEventNameChanged));

		/// <summary>
		/// An empty or null EventName falls back to the Loaded event.
		/// </summary>
		private const string DefaultEventName = "Loaded";
		/// <summary>
		/// The handler is looked up by this name through reflection, so renaming OnEventRaised
		/// breaks every trigger without any compile error.
		/// </summary>
		private const string EventHandlerName = "OnEventRaised";

        private DependencyObject _associatedObject;

		internal XamEventTriggerBase()
        {
			XamTriggerActionCollection actions = new XamTriggerActionCollection();
			this.SetValue(XamEventTriggerBase.ActionsProperty, actions);
        }

		/// <summary>
		/// The XamTriggerActionCollection instance set on the Actions property of an XamEventTrigger
		/// definition.
		/// </summary>
		public XamTriggerActionCollection Actions
		{
			get { return (XamTriggerActionCollection)GetValue(ActionsProperty); }
		}

		/// <summary>
		/// Gets or sets the event name to which the event trigger be tied.
		/// </summary>
		public String EventName
        {
            get
			{
				return (String)GetValue(EventNameProperty);
			}
            set
			{
				SetValue(EventNameProperty, value);
			}
        }

		private String ResolveEventName()
		{
			String eventName;
			if (String.IsNullOrEmpty(this.EventName))
			{
				eventName = XamEventTriggerBase.DefaultEventName;
			}
			else
			{
				eventName = this.EventName;
			}

			return eventName;
		}

		/// <summary>
		/// The event is found by name on the runtime type of the associated object. If that type
		/// has no such event, nothing is registered and nothing is reported.
		/// </summary>
		private void RegisterEvent()
		{
			String eventName = this.ResolveEventName();
			if (this.AssociatedObject != null)
			{
				EventInfo eventInfo = this.AssociatedObject.GetType().GetEvent(eventName);
				if (eventInfo != null && eventInfo.EventHandlerType != null)
				{
					const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
					MethodInfo mi = typeof(XamEventTriggerBase).GetMethod(XamEventTriggerBase.EventHandlerName, flags);
					// The delegate is built for the event's own handler type so that events with
					// derived argument types can bind to OnEventRaised(object, EventArgs).
					Delegate d = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, mi);
					eventInfo.AddEventHandler(this.AssociatedObject, d);
				}
			}
		}

		private void UnregisterEvent()
		{
			this.UnregisterEvent(this.ResolveEventName());
		}

		private void UnregisterEvent(String eventName)
		{
			if (this.AssociatedObject != null)
			{
				EventInfo eventInfo = this.AssociatedObject.GetType().GetEvent(eventName);
				if (eventInfo != null && eventInfo.EventHandlerType != null)
				{
					const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
					MethodInfo mi = typeof(XamEventTriggerBase).GetMethod(XamEventTriggerBase.EventHandlerName, flags);
					Delegate d = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, mi);
					// Removal works because a new delegate for the same method and target compares
					// equal to the one that was added.
					eventInfo.RemoveEventHandler(this.AssociatedObject, d);
				}
			}
		}

		/// <summary>
		/// Moves the subscription to the new event name. When the trigger is not attached, both
		/// calls do nothing.
		/// </summary>
		private static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamEventTriggerBase trigger = d as XamEventTriggerBase;
			if (trigger != null)
			{
				// The handler is removed from the old event name before it is added to the new one.
				String oldName = e.OldValue as String;
				trigger.UnregisterEvent(String.IsNullOrEmpty(oldName) ? XamEventTriggerBase.DefaultEventName : oldName);
				trigger.RegisterEvent();
			}
		}

		/// <summary>
		/// The Dependency Object to which the trigger is attached.
		/// </summary>
		protected DependencyObject AssociatedObjectBase
        {
            get { return this._associatedObject; }
        }

		/// <summary>
		/// Invokes the actions contained within the Actions property when and event is raised.
		/// </summary>
		/// <param name="parameter">the event arguments from the event raised.</param>
		protected void InvokeActions(Object parameter)
        {
            // Actions run in collection order with the raw event arguments as the parameter.
            foreach (XamTriggerAction action in this.Actions)
            {
                action.CallInvoke(parameter);
            }
        }
        
		private void OnEventRaised(object sender, EventArgs args)
        {
            InvokeActions(args);
        }

		/// <summary>
		/// Called when the trigger has been attached.
		/// </summary>
		protected virtual void OnAttached()
        {
        }

		/// <summary>
		/// Called when the trigger is about to be detached.
		/// </summary>
		protected virtual void OnDetaching()
        {
        }

		#region IAttachableObject	Members
		/// <summary>
		/// Attaches the trigger and its actions to the specified DependencyObject.
		/// </summary>
		public void Attach(DependencyObject dependencyObject)
		{
			// The object is stored first because RegisterEvent and the actions read it.
			this._associatedObject = dependencyObject;
			this.RegisterEvent();

			foreach (XamTriggerAction triggerAction in this.Actions)
			{
				triggerAction.Attach(this._associatedObject);
			}

			this.OnAttached();
		}

		/// <summary>
		/// Detaches the trigger and its actions from the DependencyObject.
		/// </summary>
		public void Detach()
		{
			// Teardown runs in reverse order of Attach: actions are detached first, the event is
			// unregistered last, and the object is cleared at the very end because UnregisterEvent
			// needs it.
			foreach (XamTriggerAction triggerAction in this.Actions)
			{
				triggerAction.Detach();
			}

			this.OnDetaching();

			this.UnregisterEvent();
			this._associatedObject = null;
		}

		/// <summary>
		/// Gets the DependencyObject to which the <see cref="XamEventTrigger" /> is attached.
		/// </summary>
		/// <value></value>
		/// <returns>The <see cref="T:System.Windows.DependencyObject" /> to which the <see cref="XamEventTrigger" /> is attached.</returns>
		public DependencyObject AssociatedObject
		{
			get { return this._associatedObject; }
		} 
		#endregion //IAttachableObject	Members
		
	}

	/// <summary>
	/// Generic instantiation of the event trigger base.
	/// </summary>
	/// <typeparam name="T">Object type the trigger can be attached to.</typeparam>
	public abstract class XamEventTrigger<T> : XamEventTriggerBase where T : DependencyObject
	{
		/// <summary>
		/// The Object to which the trigger is attached.
		/// </summary>
		public new T AssociatedObject
		{
			// Direct cast: a trigger attached to an object that is not a T throws when this
			// property is read.
			get { return (T)base.AssociatedObject; }
		}
	}

	/// <summary>
	/// Type of event trigger instance to use when using the XamTriggers when
	/// the object type is unknown or unsupported directly in the typing of the
	/// collections contained in XamTriggers.
	/// </summary>
    public sealed class XamEventTrigger : XamEventTrigger<DependencyObject>
    {
    }
}
