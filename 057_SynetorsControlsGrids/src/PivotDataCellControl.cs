using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using Synetors.Controls.Grids.AutomationPeers;
using System;
using Synetors.Olap;
using Synetors.Olap.Data;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Base element for a PivotHeaderCell element in the XamPivotGrid.
	/// </summary>
	[TemplatePart(Name = "ExpansionIndicator", Type = typeof(FrameworkElement))]
	public abstract class PivotHeaderCellControl : PivotCellBaseControl, ICommandTarget
	{
		#region Static

		/// <summary>
		/// Identifies the <see cref="ExpansionIndicatorStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpansionIndicatorStyleProperty =
			DependencyProperty.Register("ExpansionIndicatorStyle", typeof(Style), typeof(PivotHeaderCellControl),
			new PropertyMetadata(null, ExpansionIndicatorStyleChanged));

		/// <summary>
		/// Identifies the <see cref="IsExpanded"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsExpandedProperty =
			DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PivotHeaderCellControl),
			new PropertyMetadata(IsExpandedChanged));

		internal const string IndicatorCollapsedState = "IndicatorCollapsed";
		internal const string IndicatorVisibleState = "IndicatorVisible";
		internal const string SummaryTotalState = "SummaryTotal";
		internal const string SummaryValueState = "SummaryValue";

		#endregion Static

		#region Constructors

		/// <summary>
		/// Creates a new <see cref="PivotHeaderCellControl"/> element.
		/// </summary>
		protected PivotHeaderCellControl()
			: base()
		{
			this.DefaultStyleKey = typeof(PivotHeaderCellControl);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets the style that is used to render the element.
		/// </summary>
		public Style ExpansionIndicatorStyle
		{
			get { return (Style)GetValue(ExpansionIndicatorStyleProperty); }
			set { SetValue(ExpansionIndicatorStyleProperty, value); }
		}

		private static void ExpansionIndicatorStyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			PivotHeaderCellControl ctrl = (PivotHeaderCellControl)obj;
			// Changing the indicator style can change the header's size, so the scroll panel is
			// re-measured when the cell is attached to a grid.
			if (ctrl.Cell != null && ctrl.Cell.Grid != null)
				ctrl.Cell.Grid.InvalidateScrollPanel();
			ctrl.OnPropertyChanged("ExpansionIndicatorStyle");
		}

		/// <summary>
		/// Gets/sets whether the element is expanded or collapsed in the pivot grid.
		/// </summary>
		public bool IsExpanded
		{
			get { return (bool)GetValue(IsExpandedProperty); }
			set { SetValue(IsExpandedProperty, value); }
		}

		private static void IsExpandedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
		}

		internal FrameworkElement ExpansionIndicator { get; private set; }

		/// <summary>
		/// Gets the header cell represented by the element.
		/// </summary>
		internal PivotHeaderCell HeaderCell
		{
			get { return (PivotHeaderCell)Cell; }
		}

		/// <summary>
		/// Gets/sets whether the element is drawn with the mouse over state.
		/// </summary>
		internal bool IsMouseOverInternal
		{
			get;
			set;
		}

		#endregion Properties

		#region Methods

		#region Protected

		/// <summary>
		/// <see cref="PivotCellBaseControl.AttachContent"/>
		/// </summary>
		protected internal override void AttachContent()
		{
			// Content is resolved before the null check below, so this method expects Cell to be
			// set.
			this.Content = this.Cell.ResolveContent();

			if (this.Cell != null)
			{
				// Two-way binding lets the grid's expand/collapse changes and edits to the
				// element's IsExpanded stay in sync with the header cell.
				this.SetBinding(IsExpandedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay, Source = this.HeaderCell });
			}

			// The template is resolved last, after Content is assigned, so the chosen DataTemplate
			// renders the resolved content.
			this.ContentTemplate = this.ResolveTemplate();
		}

		/// <summary>
		/// <see cref="FrameworkElement.OnApplyTemplate"/>.  Called when template is applied to give sub-classes a chance
		/// to set up template parts.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The template part is optional; ExpansionIndicator stays null if the template does
			// not define it.
			this.ExpansionIndicator = this.GetTemplateChild("ExpansionIndicator") as FrameworkElement;
		}

		/// <summary>
		/// Overridden. Sets the IsMouseOverInternal flag.
		/// </summary>
		/// <param name="e"><see cref="MouseEventArgs"/> provided by the .NET Framework.</param>
		protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
		{
			this.IsMouseOverInternal = true;

			if (this.Cell != null)
				this.HeaderCell.OnMouseEnter();

			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Overridden. Clears the IsMouseOverInternal flag.
		/// </summary>
		/// <param name="e"><see cref="MouseEventArgs"/> provided by the .NET Framework.</param>
		protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
		{
			this.IsMouseOverInternal = false;

			if (this.Cell != null)
				this.HeaderCell.OnMouseLeave();

			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Disconnects the element from its associated cell
		/// </summary>
		/// <param name="cell">The <see cref="PivotGridCellBase"/> that has been released.</param>
		protected internal override void OnReleased(PivotGridCellBase cell)
		{
			// The element is recycled for other cells, so a stale hover flag from the released
			// cell must not carry over.
			this.IsMouseOverInternal = false;
			base.OnReleased(cell);
		}

		/// <summary>
		/// Returns a value inficating whether the target supports a command
		/// </summary>
		/// <param name="command">The command that is being configured</param>
		/// <returns>true if the target supports the command</returns>
		protected virtual bool SupportsCommand(ICommand command)
		{
			return command is PivotSelectHeaderCommand ||
					command is SwitchAxisMemberCommand ||
					command is SortAxisMemberCommand ||
					command is HideAxisCommand;
		}

		/// <summary>
		/// Returns a targed specific parameter for the specified command
		/// </summary>
		/// <param name="source">The command source that the parameter is intended for</param>
		/// <returns>A object that should be passed to the associated command as a parameter</returns>
		protected virtual object GetParameter(CommandSource source)
		{
			// Grid commands receive the cell, not the element, as their parameter.
			return Cell;
		}

		/// <summary>
		/// <see cref="UIElement.OnCreateAutomationPeer"/>
		/// </summary>
		/// <returns></returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new PivotHeaderCellControlAutomationPeer(this);
		}

		/// <summary>
		/// Called when the AllowUserResizing property is changed on the owning cell
		/// </summary>
		/// <param name="oldValue">Old value</param>
		/// <param name="newValue">New value</param>
		protected override void OnAllowUserResizingChanged(bool oldValue, bool newValue)
		{
			// Resizing affects which hover visuals apply, so the mouse-over state is recomputed.
			this.HeaderCell.EnsureMouseOverState();
		}

		/// <summary>
		/// Resolves which template from the available <see cref="HeaderTemplate"/>s will be used by the header cell.
		/// </summary>
		private System.Windows.DataTemplate ResolveTemplate()
		{
			// Picks the best-ranked HeaderTemplate for this cell; an exact hierarchy+level+label
			// match returns at once, otherwise a higher matchType replaces a lower one and null is
			// returned when nothing matches.
			PivotHeaderCell headerCell = this.HeaderCell;
			DataTemplate template = null;
			int matchType = 0;

			if (headerCell != null && headerCell.HeaderTemplates != null)
			{
				foreach (HeaderTemplate headerTemplate in headerCell.HeaderTemplates)
				{
					bool hierarchyMatched = false;
					FilterViewModelBase model = headerCell.Hierarchy();

					if (model != null)
					{
						// If the cell has no hierarchy model, hierarchyMatched stays false and
						// only templates with an empty Hierarchy can apply.
						hierarchyMatched = headerTemplate.Hierarchy == model.Caption;
					}

					// Template levels count from 1 while LevelDepth counts from 0, so a member at
					// depth 2 matches Level 3; Level 0 is treated as "any level" below.
					bool levelMatched = headerTemplate.Level == (headerCell.Member.LevelDepth + 1);
					bool labelMatched = headerTemplate.Label == ((IOlapElement)headerCell.Member).Caption;

					if (hierarchyMatched)
					{
						if (levelMatched)
						{
							if (labelMatched)
							{
								return headerTemplate.Template;
							}
							else if (string.IsNullOrEmpty(headerTemplate.Label))
							{
								// Rank 7 (hierarchy and level match, label empty) has no guard, so
								// a later template of the same rank replaces an earlier one, while
								// ranks 2 to 6 keep the first one found.
								matchType = 7;
								template = headerTemplate.Template;
							}
						}
						else if (headerTemplate.Level == 0)
						{
							if (labelMatched)
							{
								if (matchType < 6)
								{
									matchType = 6;
									template = headerTemplate.Template;
								}
							}
							else if (string.IsNullOrEmpty(headerTemplate.Label) && matchType < 5)
							{
								matchType = 5;
								template = headerTemplate.Template;
							}
						}
					}
					else if (string.IsNullOrEmpty(headerTemplate.Hierarchy))
					{
						if (levelMatched)
						{
							if (labelMatched)
							{
								if (matchType < 4)
								{
									matchType = 4;
									template = headerTemplate.Template;
								}
							}
							else if (string.IsNullOrEmpty(headerTemplate.Label) && matchType < 3)
							{
								matchType = 3;
								template = headerTemplate.Template;
							}
						}
						else if ( headerTemplate.Level == 0 )
						{
							// With both hierarchy and level unspecified, a label match is
							// required; a template with no criteria at all is never chosen.
							if (labelMatched && matchType < 2)
							{
								matchType = 2;
								template = headerTemplate.Template;
							}
						}
					}
				}
			}

			return template;

		}

		#endregion Protected

		#region ICommandTarget

		bool Synetors.ICommandTarget.SupportsCommand(ICommand command)
		{
			return SupportsCommand(command);
		}

		object Synetors.ICommandTarget.GetParameter(CommandSource source)
		{
			return GetParameter(source);
		}

		#endregion //ICommandTarget
		#endregion // Methods
	}

	/// <summary>
	/// Element representing a PivotGridRowHeaderCell element.
	/// </summary>
	public class PivotRowHeaderCellControl : PivotHeaderCellControl
	{
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="PivotRowHeaderCellControl"/> element.
		/// </summary>
		public PivotRowHeaderCellControl()
			: base()
		{
			this.DefaultStyleKey = typeof(PivotRowHeaderCellControl);
		}

		#endregion

		#region Methods

		#region Protected
		/// <summary>
		/// Overridden. Determines the mouse cursor to be displayed over the element.
		/// </summary>
		/// <param name="mousePosition">The position of the cursor.</param>
		/// <returns>Whether to prevent further determination of the cursor.</returns>
		protected override bool DetermineCursor(Point mousePosition)
		{
			if (base.DetermineCursor(mousePosition))
			{
				return true;
			}

			// If row (member) is not visible then we should show resizing cursor over a 5 px area below the bottom line of the header
			// to restore the row back.
			if (this.Cell != null)
			{
				// A hidden row has no visible height to grab, so the 5 px strip just above the
				// header's bottom edge acts as the handle for dragging it back open.
				if ( false == ((PivotDataRow)this.HeaderCell.Row).IsVisible )
				{
					UIElement root = PlatformProxy.GetRootVisual(this);
					// Bounds and mouse position are compared in root-visual coordinates, so
					// mousePosition must be relative to the root.
					Rect headerRect = GetBoundsOfElement(this, root);
					double y = mousePosition.Y;

					if (y >= headerRect.Bottom - 5 && y <= headerRect.Bottom)
					{
						this.Cursor = Cursors.SizeNS;
						return true;
					}
				}

				// Clears any resize cursor this element set earlier once the mouse is outside the
				// strip or the row is visible.
				this.Cursor = null;
			}

			return false;
		}

		/// <summary>
		/// <see cref="PivotCellBaseControl.DoubleClick"/>
		/// </summary>
		protected override void DoubleClick(double resizeValue)
		{
			// A double click on a visible row resizes as usual; on a hidden row it only makes the
			// row visible again.
			if ( ((PivotDataRow)this.HeaderCell.Row).IsVisible )
			{
				base.DoubleClick(resizeValue);
				return;
			}
		
			// restore the row because it is hidden by dragging
			((PivotDataRow)this.HeaderCell.Row).IsVisible = true;
		}

		/// <summary>
		/// <see cref="PivotCellBaseControl.InitializeDragResize"/>
		/// </summary>
		/// <returns></returns>
		protected override bool InitializeDragResize()
		{
			// Hidden rows cannot be drag-resized; they are restored through DoubleClick instead.
			return ((PivotDataRow)this.HeaderCell.Row).IsVisible && base.InitializeDragResize();
		}

		/// <summary>
		/// Resizes the specified indentation column for rows.
		/// In Standard and OutlineCompact layout modes, the sum of all ColumnWidth values of the indentation columns must 
		/// be greater than or equal to the value of the EmptyRowsHeaderWidth property.
		/// </summary>
		/// <param name="column">The indentation column for rows.</param>
		/// <param name="width">The new ColumnWidth.</param>
		protected override void ResizeColumn(double width, PivotColumnBase column)
		{
			// In Compact layout mode we do not keep total width of indentation column
			// so no restriction is needed.
			if (Cell.Grid.AllowCompactLayout)
			{
				base.ResizeColumn(width, column);
				return;
			}

			// Total width after the resize is the current sum minus this column's old width plus
			// the new width; e.g. columns 40+60 with 60 resized to 30 gives 70, which must exceed
			// MinEmptyRowsHeaderWidth.
			double oldWidth = column.ColumnWidth;
			double totalWidth = Cell.GridLayout.PrivateColumnsForRowPanel.Sum(headerColumn => headerColumn.ColumnWidth);
			// The comparison is strict, so a resize that makes the total exactly equal to the
			// minimum is ignored without any feedback.
			if ((totalWidth - oldWidth) + width > Cell.Grid.MinEmptyRowsHeaderWidth)
			{
				base.ResizeColumn(width, column);
			}
		}

		#endregion Protected
		#endregion Methods
	}

	/// <summary>
	/// Element representing super compact header cell. 
	/// </summary>
	public class PivotSuperCompactHeaderCellControl : PivotRowHeaderCellControl
	{
		/// <summary>
		/// Initializes new instance of the <see cref="PivotSuperCompactHeaderCellControl"/> class.
		/// </summary>
		public PivotSuperCompactHeaderCellControl()
			: base()
		{
			this.DefaultStyleKey = typeof(PivotSuperCompactHeaderCellControl);
		}

		/// <summary>
		/// Identifies the <see cref="Indent"/> property.
		/// </summary>
		public static readonly DependencyProperty IndentProperty = 
            DependencyProperty.Register("Indent", typeof(double), typeof(PivotSuperCompactHeaderCellControl), new PropertyMetadata(IndentChanged));        

		private static void IndentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets/sets the indentation which is used to position content controls in the pivot grid row header cell.
		/// </summary>
		public double Indent
		{
			get { return (double)GetValue(IndentProperty); }
			set { SetValue(IndentProperty, value); }
		}

		/// <summary>
		/// Ensures that the element has a content.
		/// </summary>
		protected internal override void EnsureContent()
		{
			base.EnsureContent();

			if (Cell != null)
			{
				// The binding is redone on each EnsureContent so a recycled element follows the
				// Indent of its current cell.
				this.SetBinding(IndentProperty, new Binding("Indent") { Mode = BindingMode.TwoWay, Source = this.Cell});
			}
		}
	}
}
