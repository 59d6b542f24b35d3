using Synetors.Controls;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Class that is used within the PivotDataSelector to generate a dropdown for the
	/// FieldChooser items.
	/// </summary>
	[DesignTimeVisible(false)]
	public class Dropdown : ComboBox, ISupportInitialize
    {
		/// <summary>
		/// Initializes a new instance of the Dropdown class.
		/// </summary>
        public Dropdown()
        {
            this.DefaultStyleKey = typeof(Dropdown);

            this.SelectionChanged += Dropdown_SelectionChanged;
        }

		/// <summary>
		/// Gets the PivotStringSettings to be used when the Dropdown is created and
		/// shown.
		/// </summary>
		public PivotStringSettings StringSource
		{
			get
			{
				// Walks up the visual tree from the dropdown and returns the string settings of
				// the first ancestor that supplies them. Before the control is in a visual tree
				// this returns null.
				DependencyObject parent = this;
				while(parent != null)
				{
					parent = VisualTreeHelper.GetParent(parent);
					if (parent is IPivotStringSetting)
						return ((IPivotStringSetting)parent).StringSetting;
				}
				return null;
			}
		}

		/// <summary>
		/// The dependency property used for the EmptyString property.
		/// </summary>
		public static readonly DependencyProperty EmptyStringProperty = DependencyProperty.Register("EmptyString", typeof(string), typeof(Dropdown), null);

		/// <summary>
		/// Gets or sets the string to be shown when the control does not have a value assigned.
		/// </summary>
		public string EmptyString
		{
			get
			{
				return (string)this.GetValue(Dropdown.EmptyStringProperty);
			}
			set
			{
				this.SetValue(Dropdown.EmptyStringProperty, value);
			}
		}

		/// <summary>
		/// Called when the template has been applied to the Dropdown.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The visual state has to be set after the template is applied, because the states
			// live in the template. SelectedIndex -1 means nothing is selected, which shows the
			// Empty state.
			if (this.SelectedIndex == -1)
				VisualStateManager.GoToState(this, "Empty", false);
			else
				VisualStateManager.GoToState(this, "Selected", false);
		}

		void Dropdown_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Keeps the Empty or Selected state in line with the selection whenever it changes
			// after the template is applied.
			if (this.SelectedIndex == -1)
				VisualStateManager.GoToState(this, "Empty", false);
			else
				VisualStateManager.GoToState(this, "Selected", false);
		}

		/// <summary>
		/// The explicit implementation passes through to the base ComboBox initialization methods.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			base.BeginInit();
		}

		void ISupportInitialize.EndInit()
		{
			base.EndInit();
		}
	}
}
