namespace Synetors.Controls.Grids
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Synetors.Olap;
    using System.Windows.Input;

    /// <summary>
    /// This is the common base class for all pivot grid cell types.
    /// </summary>
    public abstract class PivotGridCellBase : Synetors.RecyclingContainer<PivotGridCellControlBase>
    {
		#region Constructor

        #region Protected

        /// <summary>
        /// Initializes a new <see cref="PivotGridCellBase"/>
        /// </summary>
        protected PivotGridCellBase()
        {
        }

        #endregion // Protected

		#endregion // Constructor

		#region Base class overrides

		#region OnElementAttached

        /// <summary>
        /// Called when the <see cref="RecyclingContainer&lt;TElement&gt;.Element"/> is attached.
        /// </summary>
        /// <param name="element">Element that has been attached.</param>
        protected override void OnElementAttached(PivotGridCellControlBase element)
        {
            // The control is stored before ApplyStyle because ApplyStyle and ResolveStyle work
            // only through Control.
            if (null != element)
            {
                this._control = element;
                this.ApplyStyle();
                element.OnAttached(this);
            }
        }

		#endregion // OnElementAttached

		#region OnElementReleased
		
		/// <summary>
        /// Called when the <see cref="RecyclingContainer&lt;TElement&gt;.Element"/> is released.
        /// </summary>
        /// <param name="element">Element that has been released.</param>
        protected override void OnElementReleased(PivotGridCellControlBase element)
        {
            if (null != element)
            {
                // The element is told first so that it can still reach this cell before the link
                // is cleared.
                element.OnReleased(this);
                this._control = null;
            }
        }

		#endregion // OnElementReleased
		
		#endregion // Base class overrides

		#region Properties

        private PivotGridCellControlBase _control;
        private Style _style;

        /// <summary>
        /// Gets or sets the <see cref="XamPivotGrid"/> object.
        /// </summary>
        public XamPivotGrid Grid { get; set; }

        /// <summary>
        /// Gets the visual container of this <see cref="PivotGridCellBase"/>.
        /// </summary>
        public PivotGridCellControlBase Control
        {
			get { return this._control; }
			protected internal set { this._control = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="Style"/> used when rendering the cell.
        /// </summary>
        public Style Style
        {
            get { return this._style; }
            set
            {
                this._style = value;
                this.ApplyStyle();
            }
        }
        #endregion // Properties

		#region Properties (Internal-Static)

        /// <summary>
        /// Gets the layout of the owning <see cref="XamPivotGrid"/>.
        /// </summary>
        protected internal PivotGridLayout GridLayout
        {
            get
            {
                return this.Grid.GridLayout;
            }
        }

		#endregion // Properties (Internal-Static)

		#region Virtual Members

        #region Protected
		/// <summary>
		/// Determines the desired size for this element.
		/// </summary>
		/// <param name="availableSize">Size of the availabe area.</param>
		/// <param name="panel">Panel whom children is this <see cref="PivotGridCellBase"/>.</param>
		/// <returns>Desired size of this cell.</returns>
		protected internal abstract Size GetDesiredSize(Size availableSize, Panel panel);

		/// <summary>
		/// Called when mouse is pressed over this <see cref="PivotGridCellBase"/>.
		/// </summary>
		/// <param name="e">Mouse event arguments.</param>
		/// <returns>Returns <see cref="PivotDragSelectType.None"/>.</returns>
        protected virtual internal PivotDragSelectType OnCellMouseDown(System.Windows.Input.MouseEventArgs e)
        {
            return PivotDragSelectType.None;
        }

		/// <summary>
		/// Called when this <see cref="PivotGridCellBase"/> is clicked by mouse.
		/// </summary>
        protected virtual internal void OnCellClick()
        {
        }

		/// <summary>
		/// Called when this <see cref="PivotGridCellBase"/> is double clicked by mouse.
		/// </summary>
        protected virtual internal void OnCellDoubleClick()
        {
        }

		/// <summary>
		/// Called when mouse is over this <see cref="PivotGridCellBase"/>.
		/// </summary>
		/// <param name="e">Moudse event arguments.</param>
        protected virtual internal void OnCellMouseMove(System.Windows.Input.MouseEventArgs e)
        {
        }

		/// <summary>
		/// Called when selection is in pregress and mouse is over this <see cref="PivotGridCellBase"/>.
		/// </summary>
		/// <param name="type">The type of the mouse operation.</param>
        protected virtual internal void OnCellDragging(PivotDragSelectType type)
        {
        }

		/// <summary>
		/// Ensures, this cell displays in the correct state.
		/// </summary>
        protected virtual internal void EnsureCurrentState()
        {
        }

        /// <summary>
        /// Handles KeyDown event
        /// </summary>        
        /// <returns>Returns true if the event was handled</returns>
        protected virtual internal bool HandleKeyDown(Key key, int platformKey)
        {
            return false;
        }

		#endregion // Protected

		#region Internal
		
		/// <summary>
		/// Resolves the content for the corresponding <see cref="Control"/>.
		/// </summary>
        internal virtual object ResolveContent()
        {
            return null;
        }
		
		#endregion // Internal

		#endregion // Virtual Members
        
        #region Style Resolution

        /// <summary>
        /// Gets <see cref="Style"/>.
        /// </summary>
        protected virtual Style ResolveStyle
        {
            get
            {
                if (null != this.Style)
                {
                    return this.Style;
                }

                // With no explicit Style, the implicit style keyed by the control's concrete type
                // is looked up; this needs Control to be non-null.
                return this.Control.FindResource(this.Control.GetType()) as Style;
            }
        }

        #endregion // Style Resolution
        
        #region Methods

        /// <summary>
        /// Applies current setting of <see cref="ResolveStyle"/> to control.
        /// </summary>
        protected internal void ApplyStyle()
        {
            if (null != this.Control)
            {
                var style = this.ResolveStyle;
                // States are refreshed before the style changes, and only on a real change, so
                // reapplying the same style does no extra work.
                if (this.Control.Style != style)
                {
                    this.EnsureCurrentState();
                    this.Control.Style = style;
                }
            }
        }
        #endregion // Methods

		#region Public Properties

        #region NormalState

        /// <summary>
        /// Gets the name of Normal State.
        /// </summary>
        protected internal virtual string NormalState
        {
            get 
            {
                return "Normal";
            }
        }
        #endregion // NormalState
        #region MouseOverState

        /// <summary>
        /// Gets the name of MouseOver State.
        /// </summary>
        protected internal virtual string MouseOverState
        {
            get 
            {
                return "MouseOver";
            }
        }
        #endregion//MouseOverState

		#endregion // Public Properties
    }    

    /// <summary>
    /// This is base class for all pivot cells.
    /// </summary>
    public abstract class PivotCellBase : PivotGridCellBase
    {
		#region Constructor

        #region Protected

        /// <summary>
        /// Initializes a new <see cref="PivotCellBase"/>
        /// </summary>
        protected PivotCellBase()
        {
		}

        #endregion // Protected

		#endregion // Constructor

        /// <summary>
        /// Gets or sets <see cref="PivotRowBase"/>.
        /// </summary>
        public PivotRowBase Row { get; set; }

        /// <summary>
        /// Gets or sets <see cref="PivotColumnBase"/>.
        /// </summary>
        public PivotColumnBase Column { get; set; }
    }

	/// <summary>
	/// This is base class for pivot cells inside header.
	/// </summary>
	public abstract class PivotHeaderCell : PivotCellBase, IPivotSelectableItem
	{
		#region Constructor

		/// <summary>
        /// Initializes a new <see cref="PivotHeaderCell"/>
        /// </summary>
        protected PivotHeaderCell()
		{
			this.RowSpan = 1;
            this.ColumnSpan = 1;
        }

		#endregion // Constructor

		#region Fields
		
		private bool _isExpanded;
        private bool _isToggleVisible;
        private PivotHeaderCell _parentCell;
        private Synetors.Olap.Data.IMember _member;
        private bool _isSelected;
		#endregion // Fields		        
        
		#region Properties (Public)
		
		/// <summary>
		/// Determines, the <see cref="PivotHeaderCell"/> should span row.
		/// </summary>
        public int RowSpan { get; set; }

		/// <summary>
		/// Determines, the <see cref="PivotHeaderCell"/> should span columns.
		/// </summary>
        public int ColumnSpan { get; set; }

        /// <summary>
        /// Gets <see cref="PivotHeaderCell"/> that stays one level above this cell.
        /// </summary>
        public PivotHeaderCell ParentCell
        {
            get
            {
                // Cached on first read; a parent cell of null is looked up again on every read.
                if (this._parentCell != null)
                {
                    return this._parentCell;
                }
                else
                {
                    this._parentCell = this.AxisProvider.GetParentCell(this);
                    return this._parentCell;
                }
            }
        }

        /// <summary>
        /// Gets all <see cref="PivotHeaderCell"/> that are one level below this cell.
        /// </summary>		
        public System.Collections.ObjectModel.Collection<PivotHeaderCell> Children
        {
            get
            {
                return this.AxisProvider.GetChildren(this);
            }
        }

        internal bool IsExpandInternal { get; set; }
        /// <summary>
        /// Gets or sets value determines whether this <see cref="PivotHeaderCell"/> is expanded.
        /// </summary>
        public virtual bool IsExpanded
        {
            get
            {
                return this._isExpanded;
            }
            set
            {
                // OnAxisExpansionChanging returning true cancels the change; the expander control
                // is then put back to the old state so it shows the unchanged value.
                if (this._isExpanded != value)
                {
                    if (!this.Grid.OnAxisExpansionChanging(this))
                    {
                        this._isExpanded = value;
                        var model = this.Grid.DataSource;
                        if (null != model && null != this.Member && null != this.Member.Tuple)
                        {
                            // Marks the layout as expanding before the data source switches the
                            // member, so the next layout pass can treat it as an expansion.
                            this.GridLayout.IsExpanding = true;
                            this.Grid.OnAxisExpansionChanged(this);
                            model.SwitchAxisMember(this.Member);
                        }
                        this.OnPropertyChanged("IsExpanded");                        
                    }
                    else
                    {
                        // Reset expander
                        if (this.Control != null && this.Control is PivotHeaderCellControl)
                        {
                            (this.Control as PivotHeaderCellControl).IsExpanded = !value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets value determines whether toggle (expander) is visible for this <see cref="PivotHeaderCell"/>.
        /// </summary>
        public bool IsToggleVisible
        {
            get
            {
                return this._isToggleVisible;
            }
            set
            {
                this._isToggleVisible = value;
                this.OnPropertyChanged("IsToggleVisible");
            }
        }

        /// <summary>
        /// Gets or sets value determines whether this <see cref="PivotHeaderCell"/> is selected.
        /// </summary>
    	public bool IsSelected
    	{
    		get { return this._isSelected; }
			set
            {
            }
    	}
		        
		
		/// <summary>
		/// Gets or sets model for this measure represented by this cell element.
		/// </summary>
        public Synetors.Olap.Data.IMember Member
        {
            get
            {
                return this._member;
            }
            set
            {
                this._member = value;
				this.OnPropertyChanged("Member");
            }
        }
        
		#endregion // Properties

		#region Properties (Internal)

        internal PivotHeaderCell ParentCellInternal
        {
            get
            {
                return this.GridLayout.RowHeaderCellsProvider.GetParentHeaderCell(this, this.Row.Index);
            }
            set
            {
            }
        }

        internal PivotHeaderCell ChildCellInternal { get; set; }

        internal PivotHeaderCell FakeCellInternal { get; set; }

        internal int MemberIndex { get; set; }

        internal bool IsFake { get; set; }

        #endregion // Properties (Internal)

		#region Properties (Protected-Internal)

        /// <summary>
        /// Gets fixed size templates if present for this cell type.
        /// </summary>
        protected internal virtual System.Collections.ObjectModel.Collection<HeaderTemplate> HeaderTemplates
        {
            get { return null; }
        }

		#endregion // Properties (Protected-Internal)

		#region Base class overrides
		
		/// <summary>
        /// Returns <see cref="String"/> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            if (null != this.Member)
            {
                return this.Member.Caption;
            }

            return string.Empty;
        }
        
		#endregion // Base class overrides

		#region Virtual Members

        #region Protected - Internal
		/// <summary>
		/// Overrides the <see cref="PivotGridCellBase.ResolveContent"/>.
		/// Returns <see cref="Member"/>.
		/// </summary>
		/// <returns>Value of <see cref="Member"/>.</returns>
        internal override object ResolveContent()
        {
            return this.Member;
        }
		#endregion // Protected - Internal

		#region Protected - Internal

        /// <summary>
        /// Sets the flag without raising events or asking the data source to expand.
        /// </summary>
        internal void SetIsExpandedSilence(bool value)
        {
            this._isExpanded = value;
        }

        protected internal override void EnsureCurrentState()
        {
            if (this.Control != null)
            {
                this.EnsureMouseOverState();
                if (this.IsToggleVisible)
                {
                    VisualStateManager.GoToState(this.Control, "IndicatorVisible", false);
                }
                else
                {
                    VisualStateManager.GoToState(this.Control, "IndicatorCollapsed", false);
                }

                // The total state is used only for multi-span cells without an expander whose
                // member is a total; this needs Member to be non-null.
                if (this.AxisSpan > 1 && !this.IsToggleVisible && this.Member.IsTotal)
                {
                    VisualStateManager.GoToState(this.Control, "SummaryTotal", false);
                }
                else
                {
                    VisualStateManager.GoToState(this.Control, "SummaryValue", false);
                }
            }
        }

        #endregion // Protected - Internal

		#region Public
        /// <summary>
        /// Called when user clicked this <see cref="PivotHeaderCell"/>.
        /// </summary>
        protected internal override void OnCellClick()
        {
            this.Grid.OnHeaderCellClicked(this);
        }

		#endregion // Public

		#region Internal

        internal virtual double GetWidth(System.Collections.Generic.IList<PivotColumnBase> columns, out bool hasToRemoveLeftOffset, double leftOffset, double left)
        {
            hasToRemoveLeftOffset = default(bool);
            return default(double);
        }

        internal virtual double GetHeight(System.Collections.Generic.IList<PivotRowBase> rows, out bool hasToRemoveTopOffset, out double newTopPosition, double topOffset, double topPos)
        {
            double height = default(double);
            newTopPosition = default(double);
            hasToRemoveTopOffset = default(bool);
            return height;
        }

		#endregion // Internal

		#region Private/Internal Methods
        internal void EnsureMouseOverState()
        {
            if (this.Control != null)
            {
                var headerCellControl = (PivotHeaderCellControl)this.Control;
                // Check the following condition
                // 1) allow user resizing (row, column) 
                // 2) mouse over state 
                // 3) column resizing
                if (!headerCellControl.AllowUserResizing && headerCellControl.IsMouseOverInternal && !this.Grid.IsColumnResizing)
                {
                    this.Control.GoToState(this.MouseOverState, true);
                }
                else
                {
                    this.Control.GoToState(this.NormalState, true);
                }
            }
        }

		/// <summary>
        /// Checks the hierarchy level for the cell. 
        /// </summary>
        internal virtual FilterViewModelBase Hierarchy()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Called by framework after mouse enter <see cref="PivotHeaderCellControl"/>.
        /// </summary>
        protected internal virtual void OnMouseEnter()
        {
            this.EnsureMouseOverState();
        }

        /// <summary>
        /// Called by framework after mouse leave <see cref="PivotHeaderCellControl"/>.
        /// </summary>
        protected internal virtual void OnMouseLeave()
        {
            if (this.Control != null)
            {
                this.Control.GoToState(this.NormalState, false);
            }
        }

        internal static bool IsObjectFromHeadeCell(DependencyObject root, object originalSource)
        {
            DependencyObject parent = originalSource as DependencyObject;
            while (null != parent)
            {
                if (object.ReferenceEquals(parent, root))
                {
                    return true;
                }

                var next = VisualTreeHelper.GetParent(parent);
                if (null == next)
                {
                    var fe = (parent as FrameworkElement);
                    if (null != fe)
                    {
                        next = fe.Parent;
                    }
                }

                parent = next;
            }

            return false;
        }

        /// <summary>
        /// Searches all descendants depth first for an element with a PivotSelectHeaderCommand
        /// attached, through Command or through the Commands collection.
        /// </summary>
        internal static bool IsObjectAttachedSelectCommand(DependencyObject originalSource)
        {
            if (null == originalSource)
                return false;

            // Get the total count of child items held by a Visual object.
            int childrenCount = VisualTreeHelper.GetChildrenCount(originalSource);
            for (int i = 0; i < childrenCount; i++)
            {
                var depObj = VisualTreeHelper.GetChild(originalSource, i);

                if (CheckForSelectCommand(depObj as FrameworkElement))
                    return true;

                var childCount = VisualTreeHelper.GetChildrenCount(depObj);
                if (childCount > 0)
                {
                    if (IsObjectAttachedSelectCommand(depObj))
                        return true;
                }
            }

            return false;
        }

        private static bool CheckForSelectCommand(FrameworkElement source)
        {
            if (source != null)
            {
                var commandSource = Commanding.GetCommand(source);
                if (commandSource != null && commandSource.Command is PivotSelectHeaderCommand)
                    return true;
                else
                {
                    var commands = Commanding.GetCommands(source);
                    if (commands != null)
                    {
                        foreach (var item in commands)
                        {
                            if (item.Command is PivotSelectHeaderCommand)
                                return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion //private Methods

        #region IPivotSelectableItem

        bool IPivotSelectableItem.IsSelected
        {
            get
            {
                return this.IsSelected;
            }
            set
            {
                this.IsSelected = value;
            }
        }

        void IPivotSelectableItem.SetSelected(bool isSelected)
        {
            this.SetSelected(isSelected);
        }
        #endregion

        #region Internal SetSelected
        /// <summary>
        /// Sets the field directly because the IsSelected setter ignores its value; the scroll
        /// panel is then invalidated so the selection is drawn again.
        /// </summary>
        protected internal void SetSelected(bool isSelected)
        {
            this._isSelected = isSelected;
            this.Grid.InvalidateScrollPanel();
        }
        #endregion
        protected abstract AxisProvider AxisProvider { get; }

        protected abstract int AxisSpan { get; }
    }
}
