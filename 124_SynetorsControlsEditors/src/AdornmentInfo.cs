/*
 * Holds one adornment's element, its pixel position and free caller data, and raises
 * PropertyChanged only when PixelLocation is assigned; Element and UserData change silently.
 */
using System.ComponentModel;
using System.Windows;
using Synetors.Controls.Editors;

namespace Synetors.Controls.Editors
{
    public class AdornmentInfo : INotifyPropertyChanged
    {
        #region Member Variables

        private Point _pixelLocation;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Internal, so code outside this assembly cannot create instances; the generators here get
        /// theirs as the return value of AdornmentLayer.AddAdornment.
        /// </summary>
        internal AdornmentInfo()
        {
        }

        #endregion Constructor

        #region Public Properties

        #region Element

        public UIElement Element
        {
            get;
            // Only code in this assembly can replace the element; outside code can read it.
            internal set;
        }

        #endregion Element

        #region PixelLocation

        public Point PixelLocation
        {
            get { return _pixelLocation; }
            // Raises PropertyChanged on every assignment, even when the new point equals the old
            // one; the caret generator pushes each caret move through here.
            set
            {
                _pixelLocation = value;
                RaisePropertyChanged("PixelLocation");
            }
        }

        #endregion PixelLocation

        #region UserData

        public object UserData
        {
            get;
            set;
        }

        #endregion UserData

        #endregion Public Properties

        #region INotifyPropertyChanged

        /// <summary>
        /// Raises only when a handler is subscribed, so with no listeners a set just stores the
        /// point.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged
    }
}
