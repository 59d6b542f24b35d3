namespace Synetors.Controls.Editors
{
	#region Using Directives

	using System.Linq;
	using System.Windows;
	using System.ComponentModel;
	using System.Windows.Controls;

	#endregion // Using Directives

    /// <summary>
    /// Tracks information about an item contained in an <see cref="Primitives.AdornmentLayer"/>.
    /// </summary>
    /// <remarks>
    /// <para class="note">
    /// <b>Note:</b> This class is not intended for public use. Instances of this class 
    /// should never be created by user code. They are created through the various 
    /// AddAdornment methods on the <see cref="Primitives.AdornmentLayer"/> class. Instances of this 
    /// type should be used merely to modify and keep track of information about adornments directly.
    /// </para>
    /// </remarks>
    /// <seealso cref="Primitives.AdornmentLayer"/>
    public class AdornmentInfo : INotifyPropertyChanged
	{
		#region Private Members

        /// <summary>
        /// Changes made by writing this field directly skip the PropertyChanged notification; only
        /// the property setter raises it.
        /// </summary>
        private Point _pixelLocation;

        #endregion //Private Members 

		#region Constructor

		// Constructor
        internal AdornmentInfo()
		{
		}

		#endregion // Constructor

        #region Base class overrides

        #region Public Members

        #region Element

        /// <summary>
        /// Gets the element that is used to display the adornment.
        /// </summary>
        public UIElement Element { get; internal set; }

        #endregion // Element 

        #region PixelLocation
        /// <summary>
        /// Gets or sets the pixel location within the area where the adornment will be
        /// displayed.
        /// </summary>
        /// <value>The pixel location.</value>
        /// <remarks>
        /// <para class="body">
        /// The PixelLocation property determines the offset from the top left corner of the
        /// area where the adornment is being displayed that the adornment will be displayed.
        /// </para>
        /// </remarks>
        public Point PixelLocation
        {
            // The location is relative to the top-left corner of the layer's area.
            get
            {
                return _pixelLocation;
            }
            set
            {
                // The event is raised on every set, even when the new point equals the old one.
                _pixelLocation = value;
                this.RaisePropertyChanged( "PixelLocation" );
            }
        }
        #endregion // PixelLocation 

        #region UserData

        /// <summary>
        /// Gets or sets a custom object used to store metadata about the adornment.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The UserData property can be used to associate a custom object with the AdornmnetInfo
        /// instance. This data does not affect the adorment layer in any way. Use this property
        /// to store data that you will use in the UI to change or customize the adornment, such
        /// as an Synetors.Windows.Text.Tag instance for handling whitespace characters in
        /// a special way.
        /// </para>
        /// </remarks>
        public object UserData { get; set; }

        #endregion // UserData 

        #endregion // Public Members 

        #region Private Members

        #region RaisePropertyChanged
        /// <summary>
        /// Copying the handler to a local variable before invoking it would close the race between
        /// the null check and the call if a handler is removed on another thread.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion // RaisePropertyChanged 

        #endregion // Private Members

        #region IPropertyChanged Members

        /// <summary>
		/// Occurs when a property value has been modified.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion // IPropertyChanged Members

		#endregion // Base class overrides
	}
}
