using System.Windows;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Media;
using Synetors.Olap;
using Synetors.Olap.Data;
using System.Windows.Input;
using Synetors.Controls.Grids;
using System.Windows.Data;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Represents data that is used in <see cref="XamPivotDataSlicer"/>.
	/// </summary>
	[TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "PartialSelected", GroupName = "SelectionStates")]
    [TemplateVisualState(Name = "ReferenceExcluded", GroupName = "SelectionStates")]
	public class XamPivotDataSlicerItem : System.Windows.Controls.Control, IPivotDataSlicerItem
	{
		#region Members

		/// <summary>
		/// Identifies the IsSelected dependency property
		/// </summary>
		/// <returns>The identifier for the IsSelected dependency property.</returns>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), 
            typeof(XamPivotDataSlicerItem), new PropertyMetadata(OnIsSelectedChanged));

        /// <summary>
        /// Identifies the ItemColorScheme dependency property
        /// </summary>		
		public static readonly DependencyProperty ItemColorSchemeProperty = DependencyProperty.Register("ItemColorScheme", typeof(Brush),
            typeof(XamPivotDataSlicerItem), null);

        /// <summary>
        /// Identifies the DisplayName dependency property
        /// </summary>		
		public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string),
            typeof(XamPivotDataSlicerItem), null);

		/// <summary>
		/// Stays false while the constructor runs, so the initial IsSelected assignment neither
		/// writes back to FilterSource nor notifies the slicer.
		/// </summary>
		private bool _isInitialized;
		#endregion //Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="XamPivotDataSlicerItem"/> class.
		/// </summary>
		/// <param name="dataSlicer">Instance of the data slicer that parents this item.</param>
		/// <param name="filterItemSource">An <see cref="IFilterSource"/> that is responsible for the state of the item in the data slicer.</param>
        public XamPivotDataSlicerItem(XamPivotDataSlicer dataSlicer, IFilterSource filterItemSource)
		{
			// Makes the item use the theme style keyed to this type rather than the base Control
			// style.
			this.DefaultStyleKey = typeof(XamPivotDataSlicerItem);

			this.Slicer = dataSlicer;
			this.FilterSource = filterItemSource;
			// This handler keeps the item attached to the filter source until CleanupContainer
			// removes it.
			this.FilterSource.PropertyChanged += this.FilterItemSource_PropertyChanged;

			this.DisplayName = filterItemSource.Member.Caption;
			// Runs before _isInitialized is set. The callback fires only when the value differs
			// from the default false, and then it only updates the visual state.
			this.IsSelected = this.GetSelectionState();

			_isInitialized = true;
		}

		#endregion Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Gets or sets the string that is displayed for this item.
		/// </summary>
		public string DisplayName
		{
			get { return (string)this.GetValue(DisplayNameProperty); }
			set { this.SetValue(DisplayNameProperty, value); }
		}

        /// <summary>
        /// Gets or sets the color scheme for the slicer item which can be bound in templates
        /// </summary>
        public Brush ItemColorScheme
        {
            get { return (Brush)this.GetValue(ItemColorSchemeProperty); }
            set { this.SetValue(ItemColorSchemeProperty, value); }
        }

		/// <summary>
		/// Gets or sets a value that indicates whether this item is selected in the slicer.
		/// </summary>
		public bool IsSelected
		{
			get { return (bool)this.GetValue(IsSelectedProperty); }
			set { this.SetValue(IsSelectedProperty, value); }
		}

		/// <summary>
		/// Gets <see cref="IPivotDataSlicer"/> instance that parents this item.
		/// </summary>
		public IPivotDataSlicer Slicer { get; private set; }

		/// <summary>
		/// Gets an <see cref="IFilterSource"/> that is responsible for the state of the item in the data slicer.
		/// </summary>
		public IFilterSource FilterSource { get; private set; }

		#endregion Public Properties

		#region Internal Properties

		/// <summary>
		/// True only while FilterItemSource_PropertyChanged copies the source's state, so
		/// OnIsSelectedChanged does not write it back to the same source.
		/// </summary>
		internal bool IsFilterSourceSelectionChanged { get; private set; }

		#endregion Internal Properties

		#endregion Properties

		#region Methods

		#region Public Methods

		#region OnApplyTemplate

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// States requested before a template existed had nothing to act on, so the current
			// state is applied again here.
			this.UpdateVisualState();

			// The binding is made only if the slicer has a scheme when the template is applied. It
			// reads the slicer's property instead of copying the value once.
			if(this.Slicer.SlicerItemsColorScheme != null)
			{
				Binding binding = new Binding("SlicerItemsColorScheme");
				binding.Source = this.Slicer;
				this.SetBinding(ItemColorSchemeProperty, binding);
			}
		}

		#endregion OnApplyTemplate

		#endregion Public Methods

		#region Private Methods

		#region CleanupContainer

		/// <summary>
		/// After this call the item no longer follows selection or reference-exclusion changes from
		/// its filter source.
		/// </summary>
		internal void CleanupContainer()
		{
            this.FilterSource.PropertyChanged -= this.FilterItemSource_PropertyChanged;
		}

		#endregion CleanupContainer

		#region UpdateVisualState

		/// <summary>
		/// Updates the visual state of the control.
		/// </summary>
		protected virtual void UpdateVisualState()
		{
			// ReferenceExcluded applies only to selected items. An unselected item shows
			// Unselected whatever its exclusion flag.
			if (this.IsSelected)
			{
                if (this.FilterSource.IsReferenceExcluded)
                    VisualStateManager.GoToState(this, "ReferenceExcluded", true);
                else
				    VisualStateManager.GoToState(this, "Selected", true);
			}
			else
				VisualStateManager.GoToState(this, "Unselected", true);
		}

		#endregion UpdateVisualState
		#endregion Private Methods

		#endregion Methods

		#region Event Handling

        #region OnMouseLeftButtonDown (override)
        /// <summary>
		/// Called when a mouse button is pressed.
		/// </summary>
		/// <param name="e">Arguments associated with this event.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Capture makes the matching button-up reach this item even if the pointer leaves it.
            // The capture is released in OnMouseLeftButtonUp.
            this.CaptureMouse();

            ((XamPivotDataSlicer)this.Slicer).Focus();
            ((XamPivotDataSlicer)this.Slicer).OnSlicerItemClicked(this);
        }
		#endregion OnMouseLeftButtonDown (override)

		#region OnMouseLeftButtonUp (override)
		/// <summary>
		/// Called when a mouse button is released.
		/// </summary>
		/// <param name="e">Arguments associated with this event.</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			this.ReleaseMouseCapture();
		}
		#endregion OnMouseLeftButtonUp (override)

		#region OnContentIsSelectedChanged
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            XamPivotDataSlicerItem slicerContainer = d as XamPivotDataSlicerItem;
			if(slicerContainer == null)
				return;

            // The constructor takes an XamPivotDataSlicer and Slicer has a private setter, so this
            // cast holds. Only the call that activated the slicer deactivates it later.
            bool wasActivated = ((XamPivotDataSlicer)slicerContainer.Slicer).TryActivate();

			slicerContainer.UpdateVisualState();

			// Write-back and slicer notification happen only once construction has finished.
			if (slicerContainer._isInitialized)
			{
			    // we don't want to update the slicer item source on the item source change is made from the 
			    // IPivotDataSlicerItem.FilterSource, thus don't set the IsSelected property
				if(!slicerContainer.IsFilterSourceSelectionChanged)
				    slicerContainer.FilterSource.IsSelected = (bool)e.NewValue;

				((XamPivotDataSlicer)slicerContainer.Slicer).OnSlicerItemSelectionChanged(slicerContainer);
			}

            // Leaves the slicer active if it was already active before this change.
            if (wasActivated)
            {
                ((XamPivotDataSlicer)slicerContainer.Slicer).TryDeactivate();
            }
		}
		#endregion OnContentIsSelectedChanged

		#region FilterItemSource_PropertyChanged
		/// <summary>
		/// A null (indeterminate) source state counts as selected. For example, true and null give
		/// true, and false gives false.
		/// </summary>
		private bool GetSelectionState()
		{
			bool? state = this.FilterSource.IsSelected;
			return state == true || state == null;
		}

		void FilterItemSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsSelected")
			{
				bool originallySelected = this.IsSelected;

				// Set around the assignment so OnIsSelectedChanged can tell that this change came
				// from the filter source.
				this.IsFilterSourceSelectionChanged = true;

				bool? isSelected = this.FilterSource.IsSelected;
				// Uses the same mapping as GetSelectionState: null shows as selected.
				this.IsSelected = isSelected == true || isSelected == null;

				this.IsFilterSourceSelectionChanged = false;

                // An unchanged value, such as a move from true to null, fires no
                // OnIsSelectedChanged and so no OnSlicerItemSelectionChanged. The slicer is asked
                // to recheck its applied filter instead.
                if (originallySelected == this.IsSelected)
                {
                    ((XamPivotDataSlicer)this.Slicer).RequeryHasAppliedFilter();
                }
			}
            // Reference exclusion changes only the visual state, not IsSelected.
            if (e.PropertyName == "IsReferenceExcluded")
            {
                this.UpdateVisualState();
            }
		}
		#endregion FilterItemSource_PropertyChanged

		#endregion Event Handling
	}
}
