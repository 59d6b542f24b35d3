/*
 * WPF control that shows one ThemeItem and exposes visibility and label values for its template to
 * bind to. Item, ThemeNameVisibility, WashThemeButtonVisibility and BaseColorVisibility are
 * dependency properties registered in the static constructor. WashButtonText,
 * RemoveButtonVisibility and BaseColorVisibilityResolved are computed on each read from those
 * values and from the item's IsReadOnly and WashColor. As a command target, the control accepts
 * ThemeCommandBase commands and passes them the Item.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Synetors.Controls;
using System.Windows.Markup;
using System.Runtime.CompilerServices;

namespace Synetors.ColorTuner
{
	public class ThemeItemControl : Control, ICommandTarget, INotifyPropertyChanged
	{
		static ThemeItemControl()
		{
			ItemProperty = DependencyProperty.Register("Item", typeof(ThemeItem), typeof(ThemeItemControl),
				new PropertyMetadata(ItemChanged));


			// Defaults to Visible. WashThemeButtonVisibility gets no default and so starts at
			// default(Visibility), which is Visible; BaseColorVisibility starts null.
			ThemeNameVisibilityProperty = DependencyProperty.Register("ThemeNameVisibility", typeof(Visibility), typeof(ThemeItemControl),
				new PropertyMetadata(Visibility.Visible, ThemeNameVisibilityChanged));

			WashThemeButtonVisibilityProperty = DependencyProperty.Register("WashThemeButtonVisibility", typeof(Visibility), typeof(ThemeItemControl),
				new PropertyMetadata(WashThemeButtonVisibilityChanged));

            BaseColorVisibilityProperty = DependencyProperty.Register("BaseColorVisibility", typeof(Visibility?), typeof(ThemeItemControl),
                new PropertyMetadata(BaseColorVisibilityChanged));

			// Sets the default style key to this type, so WPF looks up the style keyed to
			// ThemeItemControl for the template.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ThemeItemControl), new FrameworkPropertyMetadata(typeof(ThemeItemControl)));
		}

		#region Item Property

		public static readonly DependencyProperty ItemProperty;

		/// <summary>
		/// Theme Item.
		/// </summary>
		public ThemeItem Item
		{
			get { return (ThemeItem)this.GetValue(ItemProperty); }
			set { this.SetValue(ItemProperty, value); }
		}

		private static void ItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{

		}

		#endregion // Item Property
        #region WashButtonText

		public string WashButtonText
        {
            // A missing item and a non-read-only item both show the edit label; only a read-only
            // item shows the wash label. This class raises no PropertyChanged for this property.
            get { return this.Item == null || !this.Item.IsReadOnly ? SR.GetString("EditThemeButtonText") : SR.GetString("WashThemeButtonText"); }
        }

        #endregion
        #region ThemeNameVisibility

        public static readonly DependencyProperty ThemeNameVisibilityProperty;

		public Visibility ThemeNameVisibility
		{
			get { return (Visibility)this.GetValue(ThemeNameVisibilityProperty); }
			set { this.SetValue(ThemeNameVisibilityProperty, value); }
		}

		private static void ThemeNameVisibilityChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{

		}

		#endregion //ThemeNameVisibility

		#region WashThemeButtonVisibility

		public static readonly DependencyProperty WashThemeButtonVisibilityProperty;

		public Visibility WashThemeButtonVisibility
		{
			get { return (Visibility)this.GetValue(WashThemeButtonVisibilityProperty); }
			set { this.SetValue(WashThemeButtonVisibilityProperty, value); }
		}

		private static void WashThemeButtonVisibilityChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion //WashThemeButtonVisibility

        #region RemoveButtonVisibility Property

        /// <summary>
        /// Follows WashThemeButtonVisibility, except that a read-only item turns Visible into
        /// Collapsed: Visible with a read-only item gives Collapsed, while Hidden stays Hidden
        /// whatever the item is.
        /// </summary>
        public Visibility RemoveButtonVisibility
        {
            get {
                var ret = this.WashThemeButtonVisibility;
                if ( ret == Visibility.Visible) {
                    if (this.Item != null && this.Item.IsReadOnly)
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible; 
                }
                return ret; }
        }

        #endregion // RemoveButtonVisibility

        #region BaseColorVisibility

        public static readonly DependencyProperty BaseColorVisibilityProperty;

        public Visibility? BaseColorVisibility
        {
            get { return (Visibility?)this.GetValue(BaseColorVisibilityProperty); }
            set { this.SetValue(BaseColorVisibilityProperty, value); }
        }

        /// <summary>
        /// Raises PropertyChanged for the computed BaseColorVisibilityResolved so its bindings
        /// refresh when the nullable override changes; a change of Item does not raise it.
        /// </summary>
        private static void BaseColorVisibilityChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var ti = (ThemeItemControl)obj;
            ti.OnPropertyChanged("BaseColorVisibilityResolved");
        }
        
        /// <summary>
        /// An explicit BaseColorVisibility wins. When it is null, a read-only item whose wash color
        /// is Transparent collapses the base colors, and every other case, including no item, shows
        /// them.
        /// </summary>
        public Visibility BaseColorVisibilityResolved
        {
            get
            {
                if (this.BaseColorVisibility.HasValue)
                {
                    return this.BaseColorVisibility.Value;
                }
                else if (this.Item != null && this.Item.IsReadOnly && this.Item.WashColor == Colors.Transparent)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        #endregion // BaseColorVisibility

        #region ICommandTarget Members

        public bool SupportsCommand(ICommand command)
        {
			// Only commands that derive from ThemeCommandBase are accepted.
			return command is ThemeCommandBase;
        }

        public object GetParameter(CommandSource source)
        {
            // Every accepted command receives the bound ThemeItem as its parameter, which may be
            // null.
            return this.Item;
        }

        #endregion


        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Implementation
    }
}
