/*
 * A WPF control that displays one worksheet tab, copies the state of a bound SpreadsheetTabInfo
 * into read-only dependency properties, and turns mouse and keyboard input into selection, drag,
 * context menu and in-place rename actions. The Tab and ResourceProvider setters attach one shared
 * change listener, and OnPrivateSubObjectPropertyChanged copies later changes into the mirrored
 * properties, the tab color and the z-order. Renaming starts in EnterEditMode, which registers
 * this item as the spreadsheet's TabInEdit and fills the template TextBox. It ends in
 * ExitEditMode, which validates the text, reports failures through the spreadsheet's user prompt,
 * and writes the worksheet name only when the text is valid. A left press captures the mouse and
 * starts a 500 ms timer, and either that timer or a move of more than 16 units hands the drag to
 * the enclosing SpreadsheetTabItemPanel.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Synetors.AutomationPeers;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Represents an individual tab in XamSpreadsheet.
	/// </summary>
	[TemplatePart(Name = "TextBox", Type = typeof(TextBox))]
	[TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Active", GroupName = "ActiveStates")]
	[TemplateVisualState(Name = "Inactive", GroupName = "ActiveStates")]
	[TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
	public class SpreadsheetTabItem : Control
	{
		#region CustomColorPropertyKey

		/// <summary>
		/// Only the private CustomColor setter can write this read-only property, and DirtyTabBrush
		/// is where that happens. The default null means the tab has no color of its own.
		/// </summary>
		private static readonly DependencyPropertyKey CustomColorPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"CustomColor",
				typeof(Color?),
				typeof(SpreadsheetTabItem),
				null,
				OnCustomColorChanged
			);
		#endregion

		#region CustomColorProperty

		/// <remarks>
		/// <para class="body">Identifies the <see cref="CustomColor"/> dependency property</para>
		/// </remarks>
		/// <seealso cref="SpreadsheetTabItem.CustomColor"/>
		public static readonly DependencyProperty CustomColorProperty = CustomColorPropertyKey.DependencyProperty;

		private static void OnCustomColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetTabItem item = (SpreadsheetTabItem)d;
		}
		#endregion //CustomColorProperty

		#region HasCustomColorPropertyKey

		/// <summary>
		/// DirtyTabBrush keeps this in step with CustomColor, so a template can switch on a bool
		/// instead of testing a nullable color.
		/// </summary>
		private static readonly DependencyPropertyKey HasCustomColorPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"HasCustomColor",
				typeof(bool),
				typeof(SpreadsheetTabItem),
				KnownBoxes.FalseBox,
				OnHasCustomColorChanged
		);

		#endregion //HasCustomColorPropertyKey

		#region HasCustomColorProperty

		/// <summary>
		/// Identifies the <see cref="HasCustomColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HasCustomColorProperty = HasCustomColorPropertyKey.DependencyProperty;

		private static void OnHasCustomColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetTabItem item = (SpreadsheetTabItem)d;
		}
		#endregion //HasCustomColorProperty

		#region IsActivePropertyKey

		private static readonly DependencyPropertyKey IsActivePropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"IsActive",
				typeof(bool),
				typeof(SpreadsheetTabItem),
				false,
				OnIsActiveChanged
			);
		#endregion

		#region IsActiveProperty

		/// <summary>
		/// Identifies the <see cref="IsActive"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsActiveProperty = IsActivePropertyKey.DependencyProperty;

		private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetTabItem item = (SpreadsheetTabItem)d;

			// EnsureVisualStates reads _tab.IsActive, not this mirrored property, so the states
			// follow the tab info that raised the change.
			item.EnsureVisualStates(true);
		}
		#endregion //IsActiveProperty

		#region IsEditingPropertyKey

		private static readonly DependencyPropertyKey IsEditingPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"IsEditing",
				typeof(bool),
				typeof(SpreadsheetTabItem),
				KnownBoxes.FalseBox,
				null
			);
		#endregion

		#region IsEditingProperty

		/// <remarks>
		/// <para class="body">Identifies the <see cref="IsEditing"/> dependency property</para>
		/// </remarks>
		/// <seealso cref="SpreadsheetTabItem.IsEditing"/>
		public static readonly DependencyProperty IsEditingProperty = IsEditingPropertyKey.DependencyProperty;
		#endregion //IsEditingProperty

		#region IsSelectedPropertyKey

		private static readonly DependencyPropertyKey IsSelectedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"IsSelected",
				typeof(bool),
				typeof(SpreadsheetTabItem),
				false,
				OnIsSelectedChanged
			);
		#endregion

		#region IsSelectedProperty

		/// <summary>
		/// Identifies the <see cref="IsSelected"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty = IsSelectedPropertyKey.DependencyProperty;

		private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetTabItem item = (SpreadsheetTabItem)d;

			item.EnsureVisualStates(true);

			var tabItemPeer =
				UIElementAutomationPeer.FromElement(item) as SpreadsheetTabItemAutomationPeer;

			if (tabItemPeer != null)
			{
				// true.Equals treats null or a non-bool value as false. The old value is sent as
				// the opposite of the new one, because the callback only runs when the value
				// really changes.
				bool isNewValueTrue = true.Equals(e.NewValue);

				// The automation peer exists only if automation has already asked for one, so no
				// selection event is raised otherwise.
				tabItemPeer.RaisePropertyChangedEvent(
					System.Windows.Automation.SelectionItemPatternIdentifiers.IsSelectedProperty,
					!isNewValueTrue,
					isNewValueTrue);
			}
		}
		#endregion //IsSelectedProperty

		#region WorksheetNamePropertyKey

		/// <summary>
		/// Copied from the tab info's Name; EnterEditMode seeds the rename TextBox from it.
		/// </summary>
		private static readonly DependencyPropertyKey WorksheetNamePropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"WorksheetName",
				typeof(string),
				typeof(SpreadsheetTabItem),
				null,
				null
			);
		#endregion

		#region WorksheetNameProperty

		/// <remarks>
		/// <para class="body">Identifies the <see cref="WorksheetName"/> dependency property</para>
		/// </remarks>
		/// <seealso cref="SpreadsheetTabItem.WorksheetName"/>
		public static readonly DependencyProperty WorksheetNameProperty = WorksheetNamePropertyKey.DependencyProperty;
		#endregion //WorksheetNameProperty

		private const string PartTextBox = "TextBox";
		/// <summary>
		/// Template part; stays null until a template supplies it, and no rename can start without
		/// it.
		/// </summary>
		private TextBox _textBox;
		/// <summary>
		/// The tab info shown by this item. The Tab setter links it back through its Element
		/// property.
		/// </summary>
		private SpreadsheetTabInfo _tab;
		/// <summary>
		/// One listener serves both _tab and _resourceProvider, and it routes their changes to
		/// OnPrivateSubObjectPropertyChanged.
		/// </summary>
		private IPropertyChangeListener _listener;
		private SpreadsheetResourceProvider _resourceProvider;
		/// <summary>
		/// The spreadsheet captured when editing starts. Exiting uses it to clear TabInEdit, raise
		/// prompts and give focus back.
		/// </summary>
		private XamSpreadsheet _ctrlForEdit;
		private MouseHelper _mouseHelper;
		/// <summary>
		/// Where the left press that took mouse capture happened. Non-null means this item is
		/// tracking a possible drag, and EndMouseCapture releases capture only in that case.
		/// </summary>
		private Point? _mouseDownPoint;
		private TimedOperation _dragStartTimer;
		private bool _reverseZIndex;
		/// <summary>
		/// Reentrancy guard: leaving edit mode moves focus, which raises the TextBox focus
		/// handlers, and they would call ExitEditMode again.
		/// </summary>
		private bool _isExitingEditMode;
		/// <summary>
		/// Set for the rest of the current dispatcher turn after a focus change was blocked, so
		/// further failed exits in that turn show no second prompt.
		/// </summary>
		private bool _tempSkipExitEditPrompts;

		static SpreadsheetTabItem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SpreadsheetTabItem), new FrameworkPropertyMetadata(typeof(SpreadsheetTabItem)));
			FocusVisualStyleProperty.OverrideMetadata(typeof(SpreadsheetTabItem), new FrameworkPropertyMetadata(SpreadsheetUtilities.CreateEmptyStyle()));
		}

		/// <summary>
		/// Initializes a new <see cref="SpreadsheetTabItem"/> using default style.
		/// </summary>
		public SpreadsheetTabItem()
		{
			// The Tab and ResourceProvider setters attach this listener to their objects through
			// ManageListenerHelper.
			_listener = new PropertyChangeListener<SpreadsheetTabItem>(this, OnPrivateSubObjectPropertyChanged, false);
			_mouseHelper = new MouseHelper(this);
		}

		/// <summary>
		/// Called when the control template has been applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Unhook the previous TextBox before the part is replaced, so a discarded TextBox can
			// no longer end edit mode on this item.
			if (_textBox != null)
			{
				_textBox.LostFocus -= this.OnTextBoxLostFocus;
				_textBox.PreviewLostKeyboardFocus -= this.OnTextBoxPreviewLostFocus;
			}

			// A rename in progress is cancelled because the TextBox holding its text is about to
			// be replaced.
			this.ExitEditMode(true);

			_textBox = this.GetTemplateChild(PartTextBox) as TextBox;

			if (_textBox != null)
			{
				_textBox.LostFocus += this.OnTextBoxLostFocus;
				_textBox.PreviewLostKeyboardFocus += this.OnTextBoxPreviewLostFocus;

				// Removes the TextBox's own context menu while renaming.
				_textBox.ContextMenu = null;
			}

			// No transitions here, so a new template starts directly in the current states.
			this.EnsureVisualStates(false);
		}

		/// <summary>
		/// Creates an instance of the automation peer.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new SpreadsheetTabItemAutomationPeer(this);
		}

		/// <summary>
		/// Called when a key has been pressed.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Escape cancels a rename and Return commits it. Both keys are marked handled even
			// when no rename is running, because ExitEditMode then just returns.
			Key key = PresentationUtilities.GetKey(e);

			switch (key)
			{
				case Key.Escape:
					{
						e.Handled = true;
						this.ExitEditMode(true);
						return;
					}
				case Key.Return:
					{
						e.Handled = true;
						this.ExitEditMode(false);
						return;
					}
			}
		}

		/// <summary>
		/// Called when the mouse capture has been lost.
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			base.OnLostMouseCapture(e);

			// no longer dragging
			_mouseDownPoint = null;
			this.CancelDragTimer();
		}

		/// <summary>
		/// Invoked when the mouse button is pressed. 
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// A right click cancels a pending drag. If this tab isn't being renamed and the
			// spreadsheet leaves its own edit mode, the tab is selected as a plain click and the
			// context menu opens at the pointer. The event is handled whenever a spreadsheet
			// ancestor exists, even if no menu is shown.
			if (e.ChangedButton == MouseButton.Right && _tab != null)
			{
				this.CancelDragTimer();
				XamSpreadsheet spreadsheet = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>(this, null, null);

				if (spreadsheet != null)
				{
					if (!this.IsEditing && spreadsheet.TryExitEditMode(true))
					{
						_tab.OnMouseDown(false, false, false);
						spreadsheet.ShowContextMenu(this, e.GetPosition(this));
					}

					e.Handled = true;
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Called when the mouse enters this element.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);

			this.EnsureVisualStates(true);
		}

		/// <summary>
		/// Called when the mouse leave this element.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);

			this.EnsureVisualStates(true);
		}

		/// <summary>
		/// Invoked when the left mouse button is pressed. 
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			this.CancelDragTimer();

			// Work starts only when the mouse helper accepts the press and a tab is bound.
			if (_mouseHelper.OnMouseLeftButtonDown(e, true) && _tab != null)
			{
				e.Handled = true;
				_mouseDownPoint = null;
				XamSpreadsheet spreadsheet = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>(this, null, null);

				// A double click on the active tab runs the RenameWorksheet command instead of
				// selecting. Capture taken by the first click is released first.
				if (_mouseHelper.ClickCount == 2 && _textBox != null && _tab.IsActive)
				{
					this.ReleaseMouseCapture();

					if (spreadsheet != null)
						spreadsheet.ExecuteCommand(SpreadsheetCommandType.RenameWorksheet, null, this);
				}
				else if (this.IsEditing || spreadsheet == null || spreadsheet.TryExitEditMode(true))
				{
					ModifierKeys keys = PresentationUtilities.GetCurrentModifierKeys(e);
					bool control = (keys & ModifierKeys.Control) == ModifierKeys.Control;
					bool shift = (keys & ModifierKeys.Shift) == ModifierKeys.Shift;

					// only capture the mouse if we're not doing a ctrl+select
					if (!control && e.ButtonState == MouseButtonState.Pressed)
					{
						_mouseDownPoint = e.GetPosition(this);

						// If capture fails, no drag is tracked. Otherwise holding the button for
						// 500 ms starts a drag through OnStartDragTimeout.
						if (!this.CaptureMouse())
							_mouseDownPoint = null;
						else
							_dragStartTimer = new TimedOperation(this.OnStartDragTimeout, 500);
					}

					// The last argument is true here, unlike the right-click path, which passes
					// false.
					_tab.OnMouseDown(control, shift, true);
				}
			}

			base.OnMouseLeftButtonDown(e);
		}

		/// <summary>
		/// Invoked when an unhandled MouseLeftButtonUp routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			// Releasing capture raises OnLostMouseCapture, which clears the press point and the
			// drag timer.
			this.EndMouseCapture();
			base.OnMouseLeftButtonUp(e);
		}

		/// <summary>
		/// Called when the mouse is moved over this element.
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (_dragStartTimer != null && _mouseDownPoint.HasValue)
			{
				Point pt = e.GetPosition(this);
				Point mousePoint = _mouseDownPoint.Value;

				// The drag starts once the pointer moves more than 16 units along either axis. For
				// a press at (10,5), a move to (27,5) is 17 away and starts it; a move to (26,20)
				// is 16 and 15 away and does not.
				if (Math.Abs(pt.X - mousePoint.X) > 16 || Math.Abs(pt.Y - mousePoint.Y) > 16)
				{
					this.StartDrag();
				}

				e.Handled = true;
			}
		}
		#region Properties

		#region CustomColor

		/// <remarks>
		/// <para class="body">Specifies the <see cref="Color"/> that a <see cref="SpreadsheetTabItem"/> has.</para>
		/// </remarks>
		/// <value><see cref="Color"/></value>
		/// <seealso cref="SpreadsheetTabItem.CustomColorProperty"/>
		public Color? CustomColor
		{
			get
			{
				return (Color?)this.GetValue(SpreadsheetTabItem.CustomColorProperty);
			}
			private set
			{
				this.SetValue(CustomColorPropertyKey, value);
			}
		}
		#endregion //CustomColor

		#region HasCustomColor

		/// <summary>
		/// Returns a boolean indicating if the tab has a <see cref="CustomColor"/>.
		/// </summary>
		public bool HasCustomColor
		{
			get
			{
				return (bool)this.GetValue(SpreadsheetTabItem.HasCustomColorProperty);
			}
			private set
			{
				this.SetValue(HasCustomColorPropertyKey, value);
			}
		}
		#endregion //HasCustomColor

		#region IsActive

		/// <summary>
		/// Returns a boolean indicating if this tab is the active tab of the workbook.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return (bool)this.GetValue(SpreadsheetTabItem.IsActiveProperty);
			}
			private set
			{
				this.SetValue(IsActivePropertyKey, value);
			}
		}
		#endregion //IsActive

		#region IsEditing

		/// <remarks>
		/// <para class="body">Specifies whether this <see cref="SpreadsheetTabItem"/> is being edited.</para>
		/// </remarks>
		/// <seealso cref="SpreadsheetTabItem.IsEditingProperty"/>
		public bool IsEditing
		{
			get
			{
				return (bool)this.GetValue(SpreadsheetTabItem.IsEditingProperty);
			}
			private set
			{
				this.SetValue(IsEditingPropertyKey, value);
			}
		}
		#endregion //IsEditing

		#region IsSelected

		/// <summary>
		/// Returns a boolean indicating if this tab is one of the tabs currently selected.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return (bool)this.GetValue(SpreadsheetTabItem.IsSelectedProperty);
			}
			private set
			{
				this.SetValue(IsSelectedPropertyKey, value);
			}
		}
		#endregion //IsSelected

		#region ResourceProvider

		internal SpreadsheetResourceProvider ResourceProvider
		{
			get
			{
				return _resourceProvider;
			}
			set
			{
				if (value != _resourceProvider)
				{
					// ManageListenerHelper moves the shared listener from the old provider to the
					// new one and stores the new value in the field.
					PropertyChangeListenerList.ManageListenerHelper(ref _resourceProvider, value, _listener, true);

					// Also sets the provider as an attached value on this element.
					Synetors.Controls.Primitives.ResourceProvider.SetResourceProvider(this, value);
				}
			}
		}
		#endregion //ResourceProvider

		#region ReverseZIndex

		internal bool ReverseZIndex
		{
			get
			{
				return _reverseZIndex;
			}
			set
			{
				if (value != _reverseZIndex)
				{
					_reverseZIndex = value;

					// Recomputed only when the flag really changes.
					this.InitializeZIndex();
				}
			}
		}
		#endregion //ReverseZIndex

		#region Tab

		/// <summary>
		/// Returns the <see cref="SpreadsheetTabInfo"/> associated with this tab item.
		/// </summary>
		internal SpreadsheetTabInfo Tab
		{
			get
			{
				return _tab;
			}
			set
			{
				if (value != _tab)
				{
					// The old tab's back-reference is cleared only if it still points here, since
					// another item may already have claimed that tab.
					if (_tab != null && _tab.Element == this)
						_tab.Element = null;

					// After this call _tab holds the new value, which DirtyTabBrush and
					// InitializeZIndex below rely on.
					PropertyChangeListenerList.ManageListenerHelper(ref _tab, value, _listener, true);

					if (value != null)
					{
						this.IsActive = value.IsActive;
						this.IsSelected = value.IsSelected;
						this.WorksheetName = value.Name;
						// Any worksheet visibility other than Visible collapses the tab.
						this.Visibility = value.Visibility == WorksheetVisibility.Visible ? Visibility.Visible : Visibility.Collapsed;
						this.DirtyTabBrush();

						value.Element = this;

						// Runs after IsActive and IsSelected are set, because the z-index reads
						// both.
						this.InitializeZIndex();
					}

					// Cancels any rename, including one begun on the previous tab or when the tab
					// is cleared to null.
					this.ExitEditMode(true);
				}
			}
		}
		#endregion //Tab

		#region WorksheetName

		/// <remarks>
		/// <para class="body">Specifies the <see cref="String"/> that a <see cref="SpreadsheetTabItem"/> has.</para>
		/// </remarks>
		/// <value><see cref="String"/></value>
		/// <seealso cref="SpreadsheetTabItem.WorksheetNameProperty"/>
		public string WorksheetName
		{
			get
			{
				return (string)this.GetValue(SpreadsheetTabItem.WorksheetNameProperty);
			}
			private set
			{
				this.SetValue(WorksheetNamePropertyKey, value);
			}
		}
		#endregion //WorksheetName
		#endregion //Properties

		#region Methods

		#region Private

		/// <summary>
		/// Nulling the field also stops OnMouseMove from checking the drag threshold.
		/// </summary>
		private void CancelDragTimer()
		{
			if (_dragStartTimer != null)
			{
				_dragStartTimer.Cancel();
				_dragStartTimer = null;
			}
		}

		/// <summary>
		/// The worksheet's tab color info is resolved against its workbook. CustomColor becomes
		/// null when there is no tab, no workbook or no tab color info, and HasCustomColor follows
		/// it.
		/// </summary>
		private void DirtyTabBrush()
		{
			Color? customColor = null;

			if (_tab != null && _tab.Worksheet.Workbook != null)
			{
				WorkbookColorInfo colorInfo = _tab.Worksheet.DisplayOptions.TabColorInfo;

				if (colorInfo != null)
					customColor = colorInfo.GetResolvedColor(_tab.Worksheet.Workbook);
			}

			this.CustomColor = customColor;
			this.HasCustomColor = customColor != null;
		}

		private void EndMouseCapture()
		{
			if (_mouseDownPoint != null)
			{
				this.ReleaseMouseCapture();
			}
		}

		/// <summary>
		/// One state is set in each of the three groups on every call; the active and selected
		/// states come from _tab.
		/// </summary>
		private void EnsureVisualStates(bool useTransitions)
		{
			if (_tab != null && _tab.IsActive)
				VisualStateManager.GoToState(this, "Active", useTransitions);
			else
				VisualStateManager.GoToState(this, "Inactive", useTransitions);

			if (this.IsMouseOver)
				VisualStateManager.GoToState(this, "MouseOver", useTransitions);
			else
				VisualStateManager.GoToState(this, "Normal", useTransitions);

			if (_tab != null && _tab.IsSelected)
				VisualStateManager.GoToState(this, "Selected", useTransitions);
			else
				VisualStateManager.GoToState(this, "Unselected", useTransitions);
		}

		/// <summary>
		/// Returns false when there is no template TextBox, a rename is already running, no tab is
		/// bound, no spreadsheet ancestor exists, or the spreadsheet won't leave its own edit mode.
		/// </summary>
		internal bool EnterEditMode()
		{
			if (_textBox != null && !this.IsEditing && this.Tab != null)
			{
				XamSpreadsheet spreadsheet = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>(this, null, null);

				if (spreadsheet == null)
					return false;

				if (spreadsheet != null && spreadsheet.IsInEditMode && !spreadsheet.TryExitEditMode(true))
					return false;

				_ctrlForEdit = spreadsheet;
				_ctrlForEdit.TabInEdit = this;

				// Caps the typed name at 31 characters.
				_textBox.MaxLength = 31;
				_textBox.Text = this.WorksheetName;
				this.IsEditing = true;
				// Layout is forced so template changes driven by IsEditing are applied before the
				// TextBox is asked to take focus.
				this.UpdateLayout();
				_textBox.Focus();
				_textBox.SelectAll();

				// Returns IsEditing rather than true, so it reports false if the focus change has
				// already ended the edit.
				return this.IsEditing;
			}

			return false;
		}

		/// <summary>
		/// cancel discards the text, force turns a validation failure into a cancel, and
		/// skipChangeFocus leaves keyboard focus where it is. Returns true when no rename remains,
		/// including when none was running, and false on reentry or failed validation.
		/// </summary>
		internal bool ExitEditMode(bool cancel, bool force = false, bool skipChangeFocus = false)
		{
			if (_isExitingEditMode)
				return false;

			_isExitingEditMode = true;

			try
			{
				return ExitEditModeImpl(cancel, force, skipChangeFocus);
			}
			finally
			{
				_isExitingEditMode = false;
			}
		}

		private bool ExitEditModeImpl(bool cancel, bool force = false, bool skipChangeFocus = false)
		{
			if (this.IsEditing)
			{
				TextBox tempTextBox = _textBox;
				string name = _textBox.Text;
				// The worksheet is looked up only when the edit is being committed.
				Worksheet ws = cancel ? null : _tab.Worksheet;

				if (!cancel)
				{
					try
					{
						// Validation runs in two steps: first the name's own rules, then, below,
						// whether it conflicts within the workbook.
						Worksheet.VerifyNameIsValid(name, "name");
					}
					catch (Exception ex)
					{
						if (force)
							return this.ExitEditModeImpl(true, true, skipChangeFocus);

						// Without force, the text is reselected and edit mode stays on so the user
						// can correct it.
						tempTextBox.SelectAll();

						if (!_tempSkipExitEditPrompts)
						{
							SpreadsheetUserPromptInfo info = new SpreadsheetUserPromptInfo(
								SpreadsheetUserPromptTrigger.InvalidWorksheetName, 
								SpreadsheetUtilities.GetResourceString("SheetNameError_Message_Invalid", name), 
								ex, name, false);
							_ctrlForEdit.OnUserPrompt(info);
						}
						return false;
					}

					try
					{
						// The conflict check is skipped when the worksheet has no workbook.
						if (ws.Workbook != null)
							ws.Workbook.VerifyWorksheetName(ws, name, "value");
					}
					catch (Exception ex)
					{
						if (force)
							return this.ExitEditModeImpl(true, true, skipChangeFocus);

						tempTextBox.SelectAll();

						if (!_tempSkipExitEditPrompts)
						{
							SpreadsheetUserPromptInfo info = new SpreadsheetUserPromptInfo(
								SpreadsheetUserPromptTrigger.ConflictingWorksheetName,
								SpreadsheetUtilities.GetResourceString("SheetNameError_Message_NameIsUsed", name),
								ex, name, false);
							_ctrlForEdit.OnUserPrompt(info);
						}

						return false;
					}
				}

				// TabInEdit is cleared only if it still refers to this item.
				if (_ctrlForEdit.TabInEdit == this)
					_ctrlForEdit.TabInEdit = null;

				// Focus goes back to the spreadsheet only if the TextBox still holds keyboard
				// focus.
				if (!skipChangeFocus && PresentationUtilities.GetElementWithKeyboardFocus() == _textBox)
					XamSpreadsheet.FocusSpreadsheet(_ctrlForEdit);

				// Edit mode ends before the new name is written to the worksheet.
				this.IsEditing = false;

				if (!cancel)
					ws.Name = name;
			}

			return !this.IsEditing;
		}

		/// <summary>
		/// Example: index 3 reversed gives -3; selected adds 10000 for 9997; active adds 50000 for
		/// 59997. While indices stay under 10000, active tabs sit above selected ones and selected
		/// above the rest; within a band a higher index is in front, or a lower one when reversed.
		/// </summary>
		private void InitializeZIndex()
		{
			int zIndex = _tab != null ? _tab.Index : 0;

			if (_reverseZIndex)
				zIndex *= -1;

			if (this.IsSelected)
				zIndex += 10000;

			if (this.IsActive)
				zIndex += 50000;

			Panel.SetZIndex(this, zIndex);
		}

		/// <summary>
		/// A press held for 500 ms without enough movement still starts the drag.
		/// </summary>
		private void OnStartDragTimeout()
		{
			this.StartDrag();
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Delegated Event Handler")]
		private void OnPrivateSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			if (sender is SpreadsheetTabInfo)
			{
				SpreadsheetTabInfo info = sender as SpreadsheetTabInfo;

				switch (property)
				{
					case "Color":
						this.DirtyTabBrush();
						break;
					case "IsActive":
						this.IsActive = info.IsActive;
						this.InitializeZIndex();
						break;
					case "IsSelected":
						this.IsSelected = info.IsSelected;
						this.InitializeZIndex();
						break;
					case "Name":
						this.WorksheetName = info.Name;
						break;
					case "Index":
						this.InitializeZIndex();
						break;
					case "Visibility":
						this.Visibility = info.Visibility == WorksheetVisibility.Visible ? Visibility.Visible : Visibility.Collapsed;
						break;
				}
			}
			else if (sender is SpreadsheetResourceProvider)
			{
				switch (property)
				{
					case "ResourceVersion":
						this.DirtyTabBrush();
						break;
				}
			}
		}

		/// <summary>
		/// Static form that forwards to the instance handler for the given item.
		/// </summary>
		private static void OnPrivateSubObjectPropertyChanged(SpreadsheetTabItem tab, object sender, string property, object extraInfo)
		{
			tab.OnPrivateSubObjectPropertyChanged(sender, property, extraInfo);
		}

		private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
		{
			if (_ctrlForEdit != null && _ctrlForEdit.TabInEdit == this)
			{
				// Commits with force when focus leaves the TextBox during this item's rename, so
				// an invalid name is thrown away instead of keeping the edit open.
				this.ExitEditMode(false, true, false);
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Windows.Threading.Dispatcher.BeginInvoke(System.Delegate,System.Object[])")]
		private void OnTextBoxPreviewLostFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			if (!_isExitingEditMode && e.NewFocus is DependencyObject)
			{
				DependencyObject thisObj = FocusManager.GetFocusScope(this);
				DependencyObject newFocus = FocusManager.GetFocusScope(e.NewFocus as DependencyObject);

				if (newFocus == thisObj && !this.ExitEditMode(false, false, true))
				{
					_tempSkipExitEditPrompts = true;

					this.Dispatcher.BeginInvoke(new Action(() => _tempSkipExitEditPrompts = false));
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Both drag triggers end here. Capture is released and the timer cancelled before the
		/// checks, so even a refused drag ends tracking.
		/// </summary>
		private void StartDrag()
		{
			SpreadsheetTabItemPanel panel = PresentationUtilities.GetVisualAncestor<SpreadsheetTabItemPanel>(this, null, null);

			if (panel != null)
			{
				// Copied first because releasing capture runs OnLostMouseCapture, which clears
				// _mouseDownPoint.
				Point? origin = _mouseDownPoint;

				this.CancelDragTimer();
				this.ReleaseMouseCapture();

				if (_tab != null)
				{
					// No drag when the worksheet has no workbook or workbook protection doesn't
					// allow structure edits.
					if (_tab.Worksheet.Workbook == null || 
						!_tab.Worksheet.Workbook.Protection.AllowEditStructure)
						return;
				}

				// A running rename must commit before the drag is handed to the panel; if the
				// commit fails, no drag starts.
				if (!this.IsEditing || this.ExitEditMode(false))
					panel.StartDrag(this, origin);
			}
		}
		#endregion //Private
		#endregion //Methods
	}
}
