namespace Synetors.Controls.Layouts
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;


	/// <summary>
	/// Arguments for the popup's MeasuringContentSize event.
	/// </summary>
	public class PopupMeasuringContentSizeEventArgs : EventArgs, IWidgetExternalObject
	{
		#region Private Members

		// holds the name of the inner property while we are setting its value
		// from the outside, so that its change notification is not relayed back
		internal readonly Synetors.Controls.Layouts.Implementation.PopupMeasuringContentSizeEventArgs _implementation;
	    /// <summary>
	    /// Null while no outside set is in progress, so the handler relays every notification.
	    /// </summary>
	    protected string _innerPropertyBeingSet = null;
		#endregion // Private Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the PopupMeasuringContentSizeEventArgs class.
		/// </summary>
		public PopupMeasuringContentSizeEventArgs()
			: this(new Synetors.Controls.Layouts.Implementation.PopupMeasuringContentSizeEventArgs())
		{
		}

		internal PopupMeasuringContentSizeEventArgs(Synetors.Controls.Layouts.Implementation.PopupMeasuringContentSizeEventArgs impl)
		{
			_implementation = impl;
            
			// The back-reference lets code that holds only the inner object reach this wrapper.
			_implementation.ExternalObject = this;

            // hook up property change event and use it to sync up properties on the wrapper
            INotifyPropertyChanged notify = _implementation as INotifyPropertyChanged;
			// If the inner object does not raise change notifications, no relay is wired and
			// OnImplementation_PropertyChanged is never called.
			if (notify != null)
			{
				notify.PropertyChanged += new PropertyChangedEventHandler(OnImplementation_PropertyChangedImpl);
			}
		}
		#endregion //Constructor

        #region Properties
        
        #region Implementation
		
		internal Synetors.Controls.Layouts.Implementation.PopupMeasuringContentSizeEventArgs Implementation { get { return _implementation; } }

        #endregion // Implementation

	    /// <summary>
	    /// This explicit implementation keeps the inner object off the public surface; it is
	    /// reachable only through the interface.
	    /// </summary>
	    object IWidgetExternalObject.InternalObject
	    {
            get { return this.Implementation;}
	    }

        #endregion // Properties

        #region Methods

	    private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			string propertyName = e.PropertyName;
			// only do it if we're changing the value of a dependency property and have
			// not started the setting of the dependency property from the inside out
			if (propertyName != _innerPropertyBeingSet)
			{
				// Derived wrappers override this hook to copy the value across; the base version
				// does nothing.
				OnImplementation_PropertyChanged(propertyName);
			}
		}


	    /// <summary>
	    /// Called after the inner property value changed.
	    /// </summary>
	    /// <param name="propertyName">Name of the property whose value was changed.</param>
	    /// <remarks>
	    /// <p class="body">You can override this method in derived classes if you want to do something different than to just
	    /// copy the inner property value to the dependency property.</p>
	    /// </remarks>
	    internal virtual void OnImplementation_PropertyChanged(string propertyName)
	    {
	        return;
	    }

		internal static void SetInnerProperty<T>(T d, object newValue, Action<T, object> setter, string propertyName) where T : PopupMeasuringContentSizeEventArgs
		{
			// we will set the inner property's value to the dependency property's 
			// latest value through our OnImplementation_PropertyChanged. We need to save
			// the old _innerPropertyBeingSet value since this method could be reentered
			// as we set the inner property's value.

			string previousBeingSet = d._innerPropertyBeingSet;
			// While the setter runs, any notification carrying this name is dropped; notifications
			// for other names still pass.
			d._innerPropertyBeingSet = propertyName;
			try
			{
			    setter(d, newValue);	
			}
			finally
			{
				// Restored in finally so an exception from the setter cannot leave the name set,
				// which would silence later notifications for that property.
				d._innerPropertyBeingSet = previousBeingSet;
			}
		}
        #endregion // Methods

    }
}
