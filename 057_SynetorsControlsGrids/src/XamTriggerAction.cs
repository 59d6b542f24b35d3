using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// XamTriggerAction is the base for all action invocations for the behaviors
    /// in XamDataChart. This is similar to the blend <see cref="Microsoft.Expression.Interactivity.Core.TriggerAction"/>
    /// base class, but provides the ability to specify the type of the DependencyObject to which it is to attach.
    /// </summary>
    public abstract class XamTriggerAction<T> : XamTriggerAction where T : DependencyObject
    {
        /// <summary>
        /// Gets the <see cref="XamTriggerAction{T}.AssociatedObject"/> as type T.
        /// </summary>
        protected new T AssociatedObject
        {
            // The cast throws if the action was attached to an object that is not a T. While
            // nothing is attached, it returns null.
            get { return (T)base.AssociatedObject; }
        }
    }


    /// <summary>
    /// XamTriggerAction is the base for all action invocations for the behaviors
    /// in XamDataChart. This is similar to the blend <see cref="Microsoft.Expression.Interactivity.Core.TriggerAction"/>
    /// base class.
    /// </summary>
    public abstract class XamTriggerAction : DependencyObject, IAttachableObject
    {
        /// <summary>
        /// When implemented in a derived class, contains the custom logic of this action.
        /// </summary>
        /// <param name="parameter">The parameter to the action. 
        /// If the action does not require a parameter, the parameter may be set to a null reference.</param>
        protected abstract void Invoke(object parameter);

        /// <summary>
        /// Value of the IsEnabled property. Action.Invoke is only called when true.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Initializes a new instance with IsEnabled set to true.
        /// </summary>
        protected XamTriggerAction()
        {
            IsEnabled = true;
        }


        /// <summary>
        /// Gets the AssociatedObject.
        /// </summary>
        public DependencyObject AssociatedObject
        {
            get; private set;
        }

        /// <summary>
        /// Attaches to the specified object.
        /// </summary>
        /// <param name="dependencyObject">The object to attach to.</param>
        /// <remarks>
        /// Override OnAttached() to add functionality after the Attach method.
        /// </remarks>
        public void Attach(DependencyObject dependencyObject)
        {
            // Attaching again to the same object does nothing. Attaching to a different object
            // calls OnAttached but does not call OnDetaching for the previous one.
            if (this.AssociatedObject != dependencyObject)
            {
                this.AssociatedObject = dependencyObject;
                this.OnAttached();
            }
        }


        /// <summary>
        /// Detaches this instance from its associated object.
        /// </summary>
        /// <remarks>
        /// Override OnDetaching() to add functionality after the Detach method.
        /// </remarks>
        public void Detach()
        {
            // OnDetaching runs while AssociatedObject is still set, so overrides can unhook from
            // it.
            this.OnDetaching();
            this.AssociatedObject = null;
        }

        #region IAttachableObject Members

        DependencyObject IAttachableObject.AssociatedObject
        {
            get { return AssociatedObject; }
        }

        #endregion

        /// <summary>
        /// Called after the action is attached to an AssociatedObject.
        /// </summary>
        /// <remarks>
        /// Override this to hook up functionality to the AssociatedObject.
        /// </remarks>
        public virtual void OnAttached()
        {
        }

        /// <summary>
        /// Called when the action is being detached from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        /// <remarks>
        /// Override this to unhook functionality from the AssociatedObject.
        /// </remarks>
        public virtual void OnDetaching()
        {
        }

        /// <summary>
        /// Internal helper to call the <see cref="Invoke"/> method.
        /// </summary>
        /// <param name="parameter">The parameter to the action. 
        /// If the action does not require a parameter, the parameter may be set to a null reference.</param>
        internal void CallInvoke(object parameter)
        {
            // IsEnabled is a plain bool that starts true, so Invoke runs unless IsEnabled is
            // set to false.
            if (IsEnabled)
            {
                Invoke(parameter);
            }
        }
    }
}
