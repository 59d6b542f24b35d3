/*
 * A pivot field chooser that lets the user pick a database, cube and measure group from three
 * dropdowns and arrange fields in four drop areas, all driven by the IOlapViewModel held in
 * DataSource. OnApplyTemplate finds the named template parts, gives each drop area this control as
 * its view model, then binds the dropdowns and sets the visual state; DataSourceChanged repeats
 * that binding and state work whenever the source is replaced. Schema loading waits for the first
 * layout pass, which either LayoutUpdated or a later DataSourceChanged triggers. Drag-drop
 * notifications arriving through IPivotDragDrop raise public events, and an unhandled drop that
 * carries a change action edits the data source's item collections.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Olap;
using Synetors.Controls.Grids.Primitives;
using System.Windows.Input;
using Synetors;
using Synetors.DragDrop;
using System.Windows.Data;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// FlatDataSource is chosen when DataSource is a DataSourceBase with IsFlatData set; Normal is
	/// chosen for any other DataSourceBase.
	/// </summary>
	[TemplateVisualState(Name = "FlatDataSource", GroupName = "DataSourceTypeVisualParts")]
	[TemplateVisualState(Name = "Normal", GroupName = "DataSourceTypeVisualParts")]
	public class XamPivotDataSelector : Control, IPivotViewModel, IPivotStringSetting, ICommandTarget, IPivotDragDrop
	{
		#region Members
		/// <summary>
		/// Set by OnApplyTemplate, so that the first LayoutUpdated can force ApplyTemplate when no
		/// template has been applied yet.
		/// </summary>
		private bool					_isTemplateApplied		= false;
		/// <summary>
		/// False until the first layout pass; while false, DataSourceChanged skips LoadSchemaAsync
		/// and the LayoutUpdated handler loads the schema instead.
		/// </summary>
		private bool                    _isLayoutUpdated        = false;

		/// <summary>
		/// Backing store for StringSetting; it is created here, and callers may replace it.
		/// </summary>
		private PivotStringSettings		_setting				= null;

		/// <summary>
		/// Template parts, null until OnApplyTemplate runs, or left null if the template has no
		/// part of that name and type.
		/// </summary>
		private FieldsDropAreaControl	_rowsDropArea			= null;
		private FieldsDropAreaControl	_columnsDropArea		= null;
		private FieldsDropAreaControl	_filtersDropArea		= null;
		private FieldsDropAreaControl	_measuresDropArea		= null;

		/// <summary>
		/// Like the drop areas, these may be null; CreateBinding and ClearTemplateBindings skip any
		/// dropdown that is null.
		/// </summary>
		private Dropdown				_databasesDropDown		= null;
		private Dropdown				_cubesDropDown			= null;
		private Dropdown				_measureGroupsDropDown	= null;        
		#endregion // Members

		#region Constructor
		public XamPivotDataSelector()
		{
			DesignerProperties.GetIsInDesignMode(this);
			this.DefaultStyleKey = typeof(XamPivotDataSelector);
			// The handler removes itself after its first run, so this subscription acts only once.
			this.LayoutUpdated += new EventHandler(XamPivotDataSelector_LayoutUpdated);

			_setting = new PivotStringSettings();
		}
		#endregion // Constructor		

		#region Events
		public event EventHandler<PivotItemDragDropStartEventArgs> PivotItemDragStart;
		public event EventHandler<PivotItemDragDropEventArgs> PivotItemDragEnter;
		public event EventHandler<PivotItemDragDropEventArgs> PivotItemDragLeave;
		public event EventHandler<PivotItemDragDropEventArgs> PivotItemDrop;
		public event EventHandler<PivotItemDragDropEventArgs> PivotItemDragEnd;
		#endregion // Events

		#region Properties

		#region DataSource
		public IOlapViewModel DataSource
		{
			get { return (IOlapViewModel)this.GetValue(DataSourceProperty); }
			set { this.SetValue(DataSourceProperty, value); }
		}
		public static readonly DependencyProperty DataSourceProperty =
			DependencyProperty.Register("DataSource", typeof(IOlapViewModel), typeof(XamPivotDataSelector), new PropertyMetadata(new PropertyChangedCallback(DataSourceChanged)));
		/// <summary>
		/// Runs in a fixed order: clear old bindings, rebind, update the visual state, then load
		/// the schema only if layout has already happened. Example: a source set in markup before
		/// the first layout is loaded by the LayoutUpdated handler, while a source swapped in later
		/// is loaded here.
		/// </summary>
		private static void DataSourceChanged( DependencyObject obj, DependencyPropertyChangedEventArgs e )
		{
			XamPivotDataSelector me = obj as XamPivotDataSelector;
			IOlapViewModel newDataSource = e.NewValue as IOlapViewModel;
			IOlapViewModel oldDataSource = e.OldValue as IOlapViewModel;

			if (me != null)
			{
				#region Clear bindings from the old data source
				if (oldDataSource != null)
				{
					// Only a non-null old source can have created bindings, because CreateBinding
					// returns early on null. Clearing first means that a new flat or null source
					// leaves the dropdowns unbound rather than still showing the old values.
					me.ClearTemplateBindings();
				}
				#endregion Clear bindings from the old data source

				#region Create new bindings
				me.CreateBinding();
				#endregion Create new bindings
				#region Change visual state
				me.ChangeVisualState();
				#endregion Change visual state
				#region LoadSchema for the new data source              
				if (newDataSource != null && me._isLayoutUpdated)
				{
					newDataSource.LoadSchemaAsync();
				}
				#endregion LoadSchema for the new data soure
			}
		}
		#endregion DataSource

		#region FiltersDropArea
		/// <summary>
		/// Like the other part accessors below, this returns null before the template is applied.
		/// </summary>
		public FieldsDropAreaControl FiltersDropArea
		{
			get 
			{
				return _filtersDropArea;
			}
		}
		#endregion FiltersDropArea

		#region ColumnsDropArea
		public FieldsDropAreaControl ColumnsDropArea
		{
			get 
			{
				return _columnsDropArea;
			}
		}
		#endregion ColumnsDropArea

		#region RowsDropArea
		public FieldsDropAreaControl RowsDropArea
		{
			get 
			{
				return _rowsDropArea;
			}
		}
		#endregion RowsDropArea

		#region MeasuresDropArea
		public FieldsDropAreaControl MeasuresDropArea
		{
			get 
			{
				return _measuresDropArea;
			}
		}
		#endregion MeasuresDropArea

		#region DatabasesDropDown
		public Dropdown DatabasesDropDown
		{
			get 
			{
				return _databasesDropDown;
			}
		}
		#endregion DatabasesDropDown

		#region CubesDropDown
		public Dropdown CubesDropDown
		{
			get 
			{
				return _cubesDropDown;
			}
		}
		#endregion CubesDropDown

		#region MeasureGroupDropDown
		public Dropdown MeasureGroupsDropDown
		{
			get 
			{
				return _measureGroupsDropDown;
			}
		}
		#endregion

		#region EnableAdvancedFiltering
		public bool EnableAdvancedFiltering
		{
			get { return (bool)this.GetValue(EnableAdvancedFilteringProperty); }
			set { this.SetValue(EnableAdvancedFilteringProperty, value); }
		}
		/// <summary>
		/// Registered without metadata, so the default value is false.
		/// </summary>
		public static readonly DependencyProperty EnableAdvancedFilteringProperty =
			DependencyProperty.Register("EnableAdvancedFiltering", typeof(bool), typeof(XamPivotDataSelector), null);
		#endregion EnableAdvancedFiltering
		#endregion //Properties

		#region Base overrides
		#region OnApplyTemplate
		/// <summary>
		/// The flag is set before the lookups, and each part is cast with "as", so a missing part
		/// becomes null instead of throwing. Binding and visual state are redone here because
		/// DataSource may have been set while the dropdown fields were still null, in which case no
		/// bindings were made.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this._isTemplateApplied = true;

			#region FilterDropArea
			_filtersDropArea = this.GetTemplateChild("FiltersDropArea") as FieldsDropAreaControl;
			InitializeDropArea(_filtersDropArea);
			#endregion FilterDropArea

			#region ColumnsDropArea
			_columnsDropArea = this.GetTemplateChild("ColumnsDropArea") as FieldsDropAreaControl;
			InitializeDropArea(_columnsDropArea);
			#endregion ColumnsDropArea

			#region RowsDropArea
			_rowsDropArea = this.GetTemplateChild("RowsDropArea") as FieldsDropAreaControl;
			InitializeDropArea(_rowsDropArea);
			#endregion RowsDropArea

			#region MeasuresDropArea
			_measuresDropArea = this.GetTemplateChild("MeasuresDropArea") as FieldsDropAreaControl;
			InitializeDropArea(_measuresDropArea);
			#endregion MeasuresDropArea

			#region DatabasesDropDown
			_databasesDropDown = this.GetTemplateChild("DatabasesDropDown") as Dropdown;
			#endregion DatabasesDropDown

			#region CubesDropDown
			_cubesDropDown = this.GetTemplateChild("CubesDropDown") as Dropdown;
			#endregion CubesDropDown

			#region MeasureGroupDropDown
			_measureGroupsDropDown = this.GetTemplateChild("MeasureGroupsDropDown") as Dropdown;
			#endregion MeasureGroupDropDown

			CreateBinding();

			ChangeVisualState();
		}
		#endregion OnApplyTemplate
		#endregion //Base overrides

		#region Implementation of IPivotDragDrop
		/// <summary>
		/// Returns true when the drag may proceed: either no handler is attached, or no handler set
		/// Cancel.
		/// </summary>
		bool IPivotDragDrop.RaisePivotItemDragStart(DragDropEventArgs dragDropEventArgs, object data)
		{
			PivotItemDragDropStartEventArgs args = new PivotItemDragDropStartEventArgs(dragDropEventArgs, data);
			if (this.OnPivotItemDragStart(args)) return true;

			return false;
		}

		void IPivotDragDrop.RaisePivotItemDragEnter(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data)
		{
			PivotItemDragDropEventArgs args = new PivotItemDragDropEventArgs(dragDropEventArgs, pivotPartType, data);
			this.OnPivotItemDragEnter(args);
		}

		void IPivotDragDrop.RaisePivotItemDragLeave(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data)
		{
			PivotItemDragDropEventArgs args = new PivotItemDragDropEventArgs(dragDropEventArgs, pivotPartType, data);
			this.OnPivotItemDragLeave(args);
		}

		/// <summary>
		/// The public event runs first, and a handler that sets Handled suppresses the default
		/// collection edit. Without a change action, nothing further happens. Otherwise a one-item
		/// ModifyCollectionInfo is built and applied to the collection chosen below.
		/// </summary>
		void IPivotDragDrop.RaisePivotItemDrop(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, int index, NeedChangeAction? changeAction, object data)
		{
			PivotItemDragDropEventArgs args = new PivotItemDragDropEventArgs(dragDropEventArgs, pivotPartType, data);
			this.OnPivotItemDrop(args);

			if (args.Handled)
				return;

			if (changeAction.HasValue)
			{
				ModifyCollectionInfo collectionInfo = new ModifyCollectionInfo();
				collectionInfo.Index = index;
				collectionInfo.PivotPartType = pivotPartType;
				collectionInfo.ChangeAction = changeAction.Value;
				collectionInfo.Items.Add(data);

				AreaItemsCollection itemsCollection = null;
				// A drop on the delete area has no target collection of its own, so the collection
				// is looked up from the dragged item; data that is not an IAreaItemViewModel
				// leaves it null. Every other part type maps directly to its collection.
				if (pivotPartType == PivotPartType.DeleteArea)
				{
					IAreaItemViewModel areaItemView = (data as IAreaItemViewModel);
					if (areaItemView != null)
					{
						itemsCollection = PivotExtensions.GetItemsCollectionFromItem(this.DataSource, areaItemView);
					}
				}
				else
				{
					itemsCollection = PivotExtensions.GetItemCollection(this.DataSource, pivotPartType);
				}
				// When no collection can be resolved, the drop is ignored and DataSource is left
				// unchanged.
				if (itemsCollection == null)
					return;

				PivotExtensions.ModifyCollections(this.DataSource, collectionInfo, itemsCollection);
			}
		}
		void IPivotDragDrop.RaisePivotItemDragEnd(DragDropEventArgs dragDropEventArgs, PivotPartType pivotPartType, object data)
		{
			PivotItemDragDropEventArgs args = new PivotItemDragDropEventArgs(dragDropEventArgs, pivotPartType, data);
			this.OnPivotItemDragEnd(args);
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Nothing is bound when the source is null or a flat DataSourceBase. Each path starts at
		/// "DataSource" with this control as Source, so the bindings track the property itself. The
		/// selected-item bindings are TwoWay, so a user's pick writes back to Database, Cube or
		/// MeasureGroup on the source.
		/// </summary>
		protected virtual void CreateBinding()
		{
			if (this.DataSource == null || (this.DataSource is DataSourceBase && (this.DataSource as DataSourceBase).IsFlatData))
			{
				return;
			}

			#region Database DropDown

			if (this._databasesDropDown != null)
			{
				Binding itemsBinding = new Binding("DataSource.Databases") { Source = this };
				_databasesDropDown.SetBinding(ItemsControl.ItemsSourceProperty, itemsBinding);

				Binding selectedItemBinding = new Binding("DataSource.Database") { Mode = BindingMode.TwoWay, Source = this };
				_databasesDropDown.SetBinding(Selector.SelectedItemProperty, selectedItemBinding);
			}
			#endregion Database DropDown
			#region Cubes DropDown
			if (this._cubesDropDown != null)
			{
				Binding itemsBinding = new Binding("DataSource.Cubes") { Source = this };
				_cubesDropDown.SetBinding(ItemsControl.ItemsSourceProperty, itemsBinding);
				Binding selectedItemBinding = new Binding("DataSource.Cube") { Mode = BindingMode.TwoWay, Source = this };
				_cubesDropDown.SetBinding(Selector.SelectedItemProperty, selectedItemBinding);
			}
			#endregion Cubes DropDown
			#region MeasureGroup DropDown
			if (this._measureGroupsDropDown != null)
			{
				Binding itemsBinding = new Binding("DataSource.MeasureGroups") { Source = this };
				_measureGroupsDropDown.SetBinding(ItemsControl.ItemsSourceProperty, itemsBinding);
				Binding selectedItemBinding = new Binding("DataSource.MeasureGroup") { Mode = BindingMode.TwoWay, Source = this };
				_measureGroupsDropDown.SetBinding(Selector.SelectedItemProperty, selectedItemBinding);
			}
			#endregion MeasureGroup DropDown
		}

		/// <summary>
		/// The state changes only for a DataSourceBase; with a null source or another
		/// IOlapViewModel implementation, the control keeps whatever state it already had. Example:
		/// a DataSourceBase with IsFlatData true goes to FlatDataSource, while one with it false
		/// goes to Normal, without transitions.
		/// </summary>
		protected virtual void ChangeVisualState()
		{
			string state = "Normal";

			if (this.DataSource != null && this.DataSource is DataSourceBase)
			{
				if ((this.DataSource as DataSourceBase).IsFlatData)
				{
					state = "FlatDataSource";
				}

				VisualStateManager.GoToState(this, state, false);
			}
		}

		/// <summary>
		/// With several handlers, Cancel is read only after all of them have run, so any handler
		/// that sets it blocks the drag.
		/// </summary>
		protected virtual bool OnPivotItemDragStart(PivotItemDragDropStartEventArgs args)
		{
			if (PivotItemDragStart != null)
			{
				PivotItemDragStart(this, args);
				return !args.Cancel;
			}

			return true;
		}
		protected virtual void OnPivotItemDragEnter(PivotItemDragDropEventArgs args)
		{
			if (PivotItemDragEnter != null)
			{
				PivotItemDragEnter(this, args);
			}
		}

		protected virtual void OnPivotItemDragLeave(PivotItemDragDropEventArgs args)
		{
			if (PivotItemDragLeave != null)
			{
				PivotItemDragLeave(this, args);
			}
		}

		protected virtual void OnPivotItemDrop(PivotItemDragDropEventArgs args)
		{
			if (PivotItemDrop != null)
			{
				PivotItemDrop(this, args);
			}
		}

		protected virtual void OnPivotItemDragEnd(PivotItemDragDropEventArgs args)
		{
			if (PivotItemDragEnd != null)
			{
				PivotItemDragEnd(this, args);
			}
		}

		#region ClearTemplateBindings
		/// <summary>
		/// ClearValue removes the ItemsSource and SelectedItem bindings that CreateBinding set,
		/// including the TwoWay one that would otherwise keep writing selections to the old source.
		/// </summary>
		private void ClearTemplateBindings()
		{
			if (this._databasesDropDown != null)
			{
				this._databasesDropDown.ClearValue(Selector.SelectedItemProperty);
				this._databasesDropDown.ClearValue(ItemsControl.ItemsSourceProperty);
			}
			if (this._cubesDropDown != null)
			{
				this._cubesDropDown.ClearValue(Selector.SelectedItemProperty);
				this._cubesDropDown.ClearValue(ItemsControl.ItemsSourceProperty);
			}
			if (this._measureGroupsDropDown != null)
			{
				this._measureGroupsDropDown.ClearValue(Selector.SelectedItemProperty);
				this._measureGroupsDropDown.ClearValue(ItemsControl.ItemsSourceProperty);
			}           
		}
		/// <summary>
		/// Drop areas get this control as their pivot view model; a null part is skipped.
		/// </summary>
		protected virtual void InitializeDropArea(FieldsDropAreaControl dropAreaControl)
		{
			if (dropAreaControl != null)
			{
				dropAreaControl.PivotViewModel = this;
			}
		}
		#endregion ClearTemplateBindings
		#endregion Methods

		#region Event Handlers
		/// <summary>
		/// Applies the template if needed so that the parts exist, then unsubscribes; removal with
		/// a new delegate works because delegates compare equal by target and method. After that it
		/// records that layout has occurred and starts loading the schema for whatever source is
		/// already set.
		/// </summary>
		private void XamPivotDataSelector_LayoutUpdated(object sender, EventArgs e)
		{
			if (!this._isTemplateApplied)
			{
				this.ApplyTemplate();
			}

			this.LayoutUpdated -= new EventHandler(XamPivotDataSelector_LayoutUpdated);
			this._isLayoutUpdated = true;
			if (this.DataSource != null)
			{
				this.DataSource.LoadSchemaAsync();
			}


		}
		#endregion Event Handlers

		#region IPivotStringSetting Members
		public PivotStringSettings StringSetting
		{
			get
			{
				return this._setting;
			}
			// Any value is stored as is, null included.
			set
			{
				this._setting = value;
			}
		}

		#endregion IPivotStringSetting Members
		#region ICommandTarget Members

		/// <summary>
		/// Only the two refresh command types are accepted.
		/// </summary>
		public bool SupportsCommand( ICommand command )
		{
			return ( command is RefreshGridImmediatelyCommand ) || ( command is RefreshGridCommand );
		}

		/// <summary>
		/// For a refresh command the parameter is the current DataSource, which may itself be null;
		/// any other command gets null.
		/// </summary>
		public object GetParameter( CommandSource source )
		{
			if ( source.Command is RefreshGridImmediatelyCommand || source.Command is RefreshGridCommand )
				return this.DataSource;

			return null;
		}
		#endregion
	}
}
