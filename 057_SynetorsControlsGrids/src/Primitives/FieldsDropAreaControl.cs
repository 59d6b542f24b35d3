/*
 * An items control for a pivot header drop area that picks a container control for each field item
 * from the kind of view model it holds and whether advanced filtering is on. When a template is
 * applied, ScrollWidth is bound one-way to the template scroll viewer's scrollable width, and the
 * static change callback turns that width into ComputedHorizontalScrollBarVisibility, though only
 * on PivotGridFieldsDropAreaControl instances. Two template repeat buttons move the horizontal
 * offset by a tenth of the scrollable width. The Empty/NonEmpty and Normal/Disabled visual states
 * are refreshed on template, item and enabled changes, and cleared containers have drag sources
 * and event triggers removed from their visual subtree.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Synetors;
using Synetors.Controls.Grids.AutomationPeers;
using Synetors.DragDrop;
using Synetors.Olap.Data;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Represents a drop area of PivotGrid Header controls
	/// </summary>
	[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    public class FieldsDropAreaControl : ItemsControl
	{
		#region Members
		
		/// <summary>
		/// Cached panel that holds the item containers; ItemsHost fills it lazily and
		/// OnApplyTemplate resets it to null.
		/// </summary>
		Panel _itemsHost;
		/// <summary>
		/// Scroll viewer named "scrollViewer" in the template; while it is null, both scroll
		/// buttons do nothing.
		/// </summary>
		ScrollViewer _scrollViewerElement;
		/// <summary>
		/// Kept between templates so their Click handlers can be removed before the next template's
		/// buttons are wired.
		/// </summary>
		RepeatButton _leftButton;
		RepeatButton _rightButton;

		#region ComputedHorizontalScrollBarVisibilityProperty

		/// <summary>
		/// DependencyProperty for <see cref="ComputedHorizontalScrollBarVisibility"/> property.
		/// </summary>
		public static readonly DependencyProperty ComputedHorizontalScrollBarVisibilityProperty =
			DependencyProperty.Register("ComputedHorizontalScrollBarVisibility",
			typeof(Visibility),
			typeof(FieldsDropAreaControl),
			null);

		#endregion //ComputedHorizontalScrollBarVisibilityProperty

		#region EmptyContentProperty

		/// <summary>
		/// DependencyProperty for <see cref="EmptyContent"/> property.
		/// </summary>
		public static readonly DependencyProperty EmptyContentProperty = DependencyProperty.Register("EmptyContent",
			typeof(object),
			typeof(FieldsDropAreaControl),
			new PropertyMetadata(null));

		#endregion //EmptyContentProperty

		#region ScrollWidthProperty

		/// <summary>
		/// DependencyProperty for <see cref="ScrollWidth"/> property.
		/// </summary>
		public static readonly DependencyProperty ScrollWidthProperty =
			DependencyProperty.Register("ScrollWidth",
			typeof(double),
			typeof(FieldsDropAreaControl),
			new PropertyMetadata(new PropertyChangedCallback(ScrollWidthChanged)));

		#endregion //ScrollWidthProperty

		#endregion //Members

		#region Constructor

		/// <summary>
		/// Creates a new instance of the FieldsDropAreaControl.
		/// </summary>
		public FieldsDropAreaControl()
		{
            this.DefaultStyleKey = typeof(FieldsDropAreaControl);

			// The property is registered without a default value, so it would start as
			// default(Visibility), which is Visible; it stays collapsed until ScrollWidthChanged
			// sees a positive scrollable width.
			this.ComputedHorizontalScrollBarVisibility = Visibility.Collapsed;

			// This handler updates only the Normal/Disabled group; Empty/NonEmpty is kept current
			// by EnsureVisualState.
			this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(FieldsDropAreaControl_IsEnabledChanged);
		}

		#endregion //Constructor

		#region Event Handlers

		#region FieldsDropAreaControl_IsEnabledChanged

		private void FieldsDropAreaControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			string stateName = IsEnabled ? "Normal" : "Disabled";

			// Passing false switches state without playing transitions.
			VisualStateManager.GoToState(this, stateName, false);
		}

		#endregion //FieldsDropAreaControl_IsEnabledChanged


		#endregion //Event Handlers

		#region Methods

		#region SetDropSourceToNull

		/// <summary>
		/// SetDropSourceToNull
		/// </summary>
		/// <param name="originalSource"></param>
		internal static void SetDropSourceToNull(object originalSource)
		{
			// Searches the visual subtree depth-first; an argument that is null or not a
			// DependencyObject leaves nothing to do.
			DependencyObject dep = originalSource as DependencyObject;
			if (dep != null)
			{
				for (int count = VisualTreeHelper.GetChildrenCount(dep), i = 0; i < count; i++)
				{
					var element = VisualTreeHelper.GetChild(dep, i);
					var source = DragDropManager.GetDragSource(element);
					// The first child found with a drag source is cleaned and the return ends the
					// scan at this level, so its later siblings are not visited, while a recursive
					// caller's loop goes on with its own next child.
					if (null != source)
					{

						// The drag source must be a DependencyObject; this cast throws otherwise.
						var control = (DependencyObject)source;
						var triggers = XamTriggers.GetEventTriggers(source);
						if (null != triggers)
						{
							// Each trigger is detached before the collection is cleared so it
							// stops listening to its events.
							foreach (XamEventTriggerBase trigger in triggers)
								trigger.Detach();

							triggers.Clear();

							// Remove reference from static controls
							control.SetValue(XamTriggers.EventTriggersProperty, null);
						}

						// Clearing and then setting null leaves an explicit null local value for
						// the drag source on the element.
						element.ClearValue(DragDropManager.DragSourceProperty);
						DragDropManager.SetDragSource(element, null);

						return;
					}
					else
					{
						// Children without a drag source are searched one level deeper.
						SetDropSourceToNull(element);
					}
				}
			}
		}

		#endregion //SetDropSourceToNull

		#endregion //Methods

		#region Properties

		#region Public Properties

		#region ComputedHorizontalScrollBarVisibility

		/// <summary>
		/// Gets/sets the visibility of the horizontal scrolling elements.
		/// </summary>
		public Visibility ComputedHorizontalScrollBarVisibility
		{
			get { return (Visibility)this.GetValue(FieldsDropAreaControl.ComputedHorizontalScrollBarVisibilityProperty); }
			set { this.SetValue(FieldsDropAreaControl.ComputedHorizontalScrollBarVisibilityProperty, value); }
		}

		#endregion //ComputedHorizontalScrollBarVisibility

		#region DropTargetType

		/// <summary>
		/// Gets the type of the drop target.
		/// </summary>
		public virtual PivotPartType DropTargetType
		{
			get
			{
				// Reads the pivot part type that XamPivotGrid has attached to this control.
				return XamPivotGrid.GetPivotPartType(this);
			}
		}

		#endregion //DropTargetType

		#region EmptyContent

		/// <summary>
		/// Gets/sets the value that is displayed when the data area is empty.
		/// </summary>
		public object EmptyContent
		{
			get { return this.GetValue(FieldsDropAreaControl.EmptyContentProperty); }
			set { this.SetValue(FieldsDropAreaControl.EmptyContentProperty, value); }
		}

		#endregion //EmptyContent										

		#region ScrollWidth

		/// <summary>
		/// Gets/sets width of the scrolled content of the data area.
		/// </summary>
		public double ScrollWidth
		{
			get
			{
				// Reads 0.0 until the template binding supplies a value, since the metadata gives
				// no default.
				return (double)this.GetValue(FieldsDropAreaControl.ScrollWidthProperty);
			}
			internal set
			{
				// Normally driven by the one-way binding set in OnApplyTemplate; a local SetValue
				// here would replace that binding.
				this.SetValue(FieldsDropAreaControl.ScrollWidthProperty, value);
			}
		}
		#endregion //ScrollWidth

		#endregion //Public Properties

		#region Internal Properties

		#region PivotViewModel

		/// <summary>
		/// Consulted by GetContainerForItemOverride to decide whether advanced filtering containers
		/// are used.
		/// </summary>
		internal virtual IPivotViewModel PivotViewModel { get; set; }

		#endregion //PivotViewModel

		#region ItemsHost

		internal Panel ItemsHost
		{
			get
			{
				if (_itemsHost == null)
				{
					// With no items or no generated container yet, null is returned and nothing is
					// cached, so the lookup is tried again on the next call.
					if (Items.Count <= 0)
						return null;
					DependencyObject container = ItemContainerGenerator.ContainerFromIndex(0);
					if (container == null)
						return null;
					// The host is the visual parent of the first container; if that parent is not
					// a Panel the cache stays null.
					_itemsHost = VisualTreeHelper.GetParent(container) as Panel;
				}
				return _itemsHost;
			}
		}

		#endregion //ItemsHost

		#region Settings

		internal virtual HeaderAreaSettings Settings
		{
			get
			{
				// The base area has no settings; callers check for null before using them.
				return null;
			}
		}

		#endregion //Settings										

		#endregion //Internal

		#endregion //Properties

		#region Overrides

		#region OnApplyTemplate
		
		/// <summary>
		/// Builds the visual tree for the control when a new template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// The new template may host items in a different panel, so the cached host must be
			// looked up again.
			this._itemsHost = null;

			base.OnApplyTemplate();

			EnsureVisualState();

			// Unhooking the previous template's buttons keeps them from scrolling after they are
			// replaced and avoids double subscription if the same buttons come back.
			if (_leftButton != null)
			{
				_leftButton.Click -= LeftButton_Scroll;
			}

			if (_rightButton != null)
			{
				_rightButton.Click -= RightButton_Scroll;
			}

			_scrollViewerElement = this.GetTemplateChild("scrollViewer") as ScrollViewer;
			
			if (_scrollViewerElement != null)
			{
				// Every change to the viewer's ScrollableWidth reaches ScrollWidthChanged through
				// this binding.
				var binding = new Binding("ScrollableWidth") { Source = _scrollViewerElement, Mode = BindingMode.OneWay };

				this.SetBinding(FieldsDropAreaControl.ScrollWidthProperty, binding);
			}

			_leftButton = this.GetTemplateChild("leftRepeat") as RepeatButton;
			
			if (_leftButton != null)
			{
				_leftButton.Click += LeftButton_Scroll;
			}

			_rightButton = this.GetTemplateChild("rightRepeat") as RepeatButton;

			if (_rightButton != null)
			{
				_rightButton.Click += RightButton_Scroll;
			}
		}

		#endregion //OnApplyTemplate
		
		#region GetContainerForItemOverride

		/// <summary>
		/// Called to retrieve a container object.
		/// </summary>
		/// <returns></returns>
		protected override DependencyObject GetContainerForItemOverride()
		{
			IPivotViewModel model = this.PivotViewModel;
			// Advanced filtering needs all three: a model, the flag enabled, and a data source
			// that implements ISupportFilters.
			bool isAdvancedFiltering = (model != null && model.EnableAdvancedFiltering && model.DataSource is ISupportFilters);

			// No item is passed in, so the first item that has no generated container yet is taken
			// as the one being requested; for example, with a measure list whose container exists
			// followed by a filter item, the filter item decides the container type.
			foreach (var o in this.Items)
			{
				var container = ItemContainerGenerator.ContainerFromItem(o);
			
				if (container == null)
				{
					// Checks run in this order and the first matching interface wins; an item
					// without a container that matches none of them is skipped and the next item
					// is tried.
					if (o is Synetors.Olap.ICalculatedItemViewModel)
					{
						return new CalculatedFieldItemControl();
					}
					else if (o is Synetors.Olap.IMeasureListViewModel)
					{
						return new FieldMeasuresItemControl();
					}
					else if (o is Synetors.Olap.IMeasureViewModel)
					{
						if (isAdvancedFiltering)
						{
							return new MeasureFilterFieldItemControl();
						}
						return new MeasureFieldItemControl();
					}
					else if (o is Synetors.Olap.IFilterViewModel)
					{
						if (isAdvancedFiltering)
						{
							return new AdvancedFilterFieldItemControl();
						}
						return new FilterFieldItemControl();
					}
				}
			}

			// Used when every item already has a container or no pending item matches a known
			// view-model kind.
			return new ContentControl();
		}

		#endregion //GetContainerForItemOverride
		
		#region IsItemItsOwnContainerOverride

		/// <summary>
		/// Called to determine if the specified item is (or is eligible to be) its own container.
		/// </summary>
		/// <returns></returns>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			// Items that are already FieldItemControl instances are used as their own containers.
			return item is FieldItemControl;
		}

		#endregion //IsItemItsOwnContainerOverride

		#region PrepareContainerForItemOverride

		/// <summary>
		/// Called to prepare the container object for the specified item.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="item"></param>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
            // When the item is its own container nothing is wrapped; otherwise the container must
            // be a ContentControl, as this cast assumes.
            if (element != item)
                ((ContentControl)element).Content = item;

			if (element is FieldItemControl)
			{
				FieldItemControl container = element as FieldItemControl;
				// Gives the field item a back-reference to the drop area that hosts it.
				container.Owner = this;
			}

			base.PrepareContainerForItemOverride(element, item);
		}

		#endregion //PrepareContainerForItemOverride

		#region ClearContainerForItemOverride

		/// <summary>
		/// Called to clear the container of settings mad in the 'PrepareContainerForItemOverride' method.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="item"></param>
		protected override void ClearContainerForItemOverride(DependencyObject element, object item)
		{
			base.ClearContainerForItemOverride(element, item);

			this.ClearCommand(element);

            // Strips drag sources and event triggers from the container's subtree so it no longer
            // takes part in drag and drop.
            SetDropSourceToNull(element);
		}

		#endregion //ClearContainerForItemOverride

		#region OnItemsChanged

		/// <summary>
		/// Called when the <see cref="ItemsControl.Items"/> collection associated with the control has changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);
			// The item count may have crossed zero, so Empty/NonEmpty is re-evaluated.
			this.EnsureVisualState();
		}

		#endregion //OnItemsChanged

		#region OnCreateAutomationPeer

		/// <summary>
		/// Called to creaet <see cref="AutomationPeer"/> for the control.
		/// </summary>
		/// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FieldsDropAreaControlAutomationPeer(this);
        }

        #endregion //OnCreateAutomationPeer

		#endregion //Overrides

		#region Event implementation

		#region LeftButton_Scroll

		private void LeftButton_Scroll(object sender, RoutedEventArgs e)
		{

			if (_scrollViewerElement != null)
			{
				// Step is a tenth of the scrollable width; with ScrollableWidth 300 and offset 20
				// the new offset is -10, clamped to 0.
				var step = _scrollViewerElement.ScrollableWidth / 10;
				var newOffset = _scrollViewerElement.HorizontalOffset - step;

				if (newOffset < 0)
				{
					newOffset = 0;
				}
				_scrollViewerElement.ScrollToHorizontalOffset(newOffset);
			}
		}

		#endregion //LeftButton_Scroll

		#region RightButton_Scroll

		private void RightButton_Scroll(object sender, RoutedEventArgs e)
		{
			if (_scrollViewerElement != null)
			{
				// With ScrollableWidth 300 and offset 280 the new offset 310 is clamped to 300, so
				// ten clicks from 0 reach the end.
				var step = _scrollViewerElement.ScrollableWidth / 10;
				var newOffset = _scrollViewerElement.HorizontalOffset + step;

				if (newOffset > _scrollViewerElement.ScrollableWidth)
				{
					newOffset = _scrollViewerElement.ScrollableWidth;
				}

				_scrollViewerElement.ScrollToHorizontalOffset(newOffset);
			}
		}

		#endregion //RightButton_Scroll		

		#region ScrollWidthChanged

		private static void ScrollWidthChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			// The property is registered on the base class, but only this subclass reacts; on a
			// plain FieldsDropAreaControl the visibility stays as set in the constructor.
			var control = obj as PivotGridFieldsDropAreaControl;

			if (control != null)
			{
				// A positive scrollable width means the content is wider than the viewport.
				control.ComputedHorizontalScrollBarVisibility = (double)e.NewValue > 0 ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		#endregion //ScrollWidthChanged

		#endregion //Event implementation

		#region Private Methods

        #region HasDefaultValue

        /// <summary>
        /// Gets a value indicating whether the specified <see cref="DependencyProperty"/> has no local value set on the control.
        /// </summary>
        /// <param name="control">The object to inspect.</param>
        /// <param name="property">The <see cref="DependencyProperty"/> to check.</param>
        /// <returns>True if the specified <b>DependencyProperty</b> has no local value set, false otherwise.</returns>
        internal static bool HasDefaultValue(DependencyObject control, DependencyProperty property)
        {
            // Values coming from styles, inheritance or the property default are not local, so
            // they count as default here.
            return control.ReadLocalValue(property) == DependencyProperty.UnsetValue;
        }

        #endregion //HasDefaultValue

		#region ClearCommand

		void ClearCommand(DependencyObject element)
		{
		}

		#endregion //ClearCommand

		#region EnsureVisualState



		private void EnsureVisualState()
		{
			// Both state groups are set on every call, each without transitions.
			string stateName = this.Items.Count > 0 ? "NonEmpty" : "Empty";
			VisualStateManager.GoToState(this, stateName, false);

			stateName = this.IsEnabled ? "Normal" : "Disabled";

			VisualStateManager.GoToState(this, stateName, false);
		}

		

		#endregion //EnsureVisualState

		#endregion //Private Methods

	}
}
