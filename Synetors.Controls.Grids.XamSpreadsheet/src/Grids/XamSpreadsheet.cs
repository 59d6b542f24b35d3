/*
 * Part of a spreadsheet control: it declares the control's dependency properties, its private
 * working state, the static and instance constructors, the template hookup and the property
 * wrappers. Change callbacks turn property changes into invalidation flags passed to
 * QueueInvalidation, sometimes followed by a direct VerifyState call. The instance constructor
 * builds the helpers in dependency order, sets default context menu, undo and resource providers,
 * then installs a one-sheet workbook through SetCurrentValue. OnApplyTemplate first detaches the
 * previous formula bar and layout panel, then attaches the new ones and hands them the sheet
 * manager, tab manager, pixel converter and resolved resource provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Synetors.Themes;
using Synetors.Undo;
using Synetors.Windows.Licensing;

namespace Synetors.Controls.Grids
{
    [UltraLicense("XamSpreadsheet")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [TemplatePart(Name = PartRootPanel, Type = typeof(SpreadsheetLayoutPanel))]
    [TemplatePart(Name = PartFormulaBar, Type = typeof(FormulaBarControl))]
    public partial class XamSpreadsheet : Control, ICommandTarget
    {
        /// <summary>
        /// Writable active cell; changes go through OnActiveCellChanged, while the range form below
        /// is read-only and set only from code holding its key.
        /// </summary>
        public static readonly DependencyProperty ActiveCellProperty = DependencyPropertyUtilities.Register("ActiveCell",
            typeof(SpreadsheetCell), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(default(SpreadsheetCell),
            OnActiveCellChanged));
        /// <summary>
        /// Read-only range view of the active cell. Its callback ignores old and new values, so any
        /// change, including to null, refreshes name box, formula bar, editor host and active cell
        /// value together in one QueueInvalidation call.
        /// </summary>
        private static readonly DependencyPropertyKey ActiveCellAsRangePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActiveCellAsRange", typeof(SpreadsheetCellRange), typeof(XamSpreadsheet),
            default(SpreadsheetCellRange), (d, e) =>
            {
                XamSpreadsheet control = (XamSpreadsheet)d;

                control.QueueInvalidation(InternalFlags.NeedsNameBoxValueVerification
                    | InternalFlags.NeedsFormulaBarValueVerification
                    | InternalFlags.UpdateCellEditorHost
                    | InternalFlags.ActiveCellValue);
                // VerifyState is called right away here, whereas the constructor also wraps it in
                // _deferredValidationOperation for later runs.
                control.VerifyState();
            });
        /// <summary>
        /// Exposed as internal only; the key stays private, so code outside this class can read but
        /// not set the value.
        /// </summary>
        internal static readonly DependencyProperty ActiveCellAsRangeProperty = ActiveCellAsRangePropertyKey.DependencyProperty;

        /// <summary>
        /// Read-only; only code holding ActivePanePropertyKey can change the active pane.
        /// </summary>
        private static readonly DependencyPropertyKey ActivePanePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActivePane", typeof(SpreadsheetPane), typeof(XamSpreadsheet),
            default(SpreadsheetPane), OnActivePaneChanged);
        public static readonly DependencyProperty ActivePaneProperty = ActivePanePropertyKey.DependencyProperty;

        /// <summary>
        /// Read-only selection of the active pane, changed only through ActiveSelectionPropertyKey.
        /// </summary>
        private static readonly DependencyPropertyKey ActiveSelectionPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActiveSelection", typeof(SpreadsheetSelection), typeof(XamSpreadsheet),
            default(SpreadsheetSelection), OnActiveSelectionChanged);
        public static readonly DependencyProperty ActiveSelectionProperty = ActiveSelectionPropertyKey.DependencyProperty;

        public static readonly DependencyProperty ActiveWorksheetProperty = DependencyPropertyUtilities.Register("ActiveWorksheet",
            typeof(Worksheet), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(default(Worksheet),
            OnActiveWorksheetChanged));

        /// <summary>
        /// KnownBoxes.TrueBox supplies a shared boxed true as the default, so the metadata does not
        /// box a new bool.
        /// </summary>
        public static readonly DependencyProperty AreGridlinesVisibleProperty = DependencyPropertyUtilities.Register("AreGridlinesVisible",
            typeof(bool), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox,
            OnAreGridlinesVisibleChanged));

        public static readonly DependencyProperty AreHeadersVisibleProperty = DependencyPropertyUtilities.Register("AreHeadersVisible",
            typeof(bool), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox,
            OnAreHeadersVisibleChanged));

        /// <summary>
        /// Starts at NotInEditMode; the key is private, so edit mode is changed only from inside
        /// the control.
        /// </summary>
        private static readonly DependencyPropertyKey CellEditModePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("CellEditMode", typeof(SpreadsheetCellEditMode), typeof(XamSpreadsheet),
            SpreadsheetCellEditMode.NotInEditMode,
            OnCellEditModeChanged);
        public static readonly DependencyProperty CellEditModeProperty = CellEditModePropertyKey.DependencyProperty;

        public static readonly DependencyProperty ContextMenuProviderProperty = DependencyPropertyUtilities.Register("ContextMenuProvider",
            typeof(SpreadsheetContextMenuProvider), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(default(SpreadsheetContextMenuProvider),
            OnContextMenuProviderChanged));

        /// <summary>
        /// Holds the provider actually in use: the constructor sets it to ContextMenuProvider when
        /// one is set, otherwise to a fresh default provider.
        /// </summary>
        private static readonly DependencyPropertyKey ContextMenuProviderResolvedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ContextMenuProviderResolved", typeof(SpreadsheetContextMenuProvider), typeof(XamSpreadsheet),
            default(SpreadsheetContextMenuProvider), OnContextMenuProviderResolvedChanged);
        public static readonly DependencyProperty ContextMenuProviderResolvedProperty = ContextMenuProviderResolvedPropertyKey.DependencyProperty;

        /// <summary>
        /// Registered without a change callback, so the value is only read when Enter is handled;
        /// default direction is Down.
        /// </summary>
        public static readonly DependencyProperty EnterKeyNavigationDirectionProperty = System.Windows.DependencyProperty.Register("EnterKeyNavigationDirection",
            typeof(SpreadsheetEnterKeyNavigationDirection), typeof(XamSpreadsheet), new FrameworkPropertyMetadata(SpreadsheetEnterKeyNavigationDirection.Down));

        /// <summary>
        /// Default 2 and no validation callback, so any int is accepted here; it is paired with
        /// IsFixedDecimalEnabled.
        /// </summary>
        public static readonly DependencyProperty FixedDecimalPlaceCountProperty = System.Windows.DependencyProperty.Register("FixedDecimalPlaceCount",
            typeof(int), typeof(XamSpreadsheet), new FrameworkPropertyMetadata(2));

        public static readonly DependencyProperty IsEnterKeyNavigationEnabledProperty = System.Windows.DependencyProperty.Register("IsEnterKeyNavigationEnabled",
            typeof(bool), typeof(XamSpreadsheet), new FrameworkPropertyMetadata(KnownBoxes.TrueBox,
            OnIsEnterKeyNavigationEnabled));

        /// <summary>
        /// Off by default, so FixedDecimalPlaceCount has no effect until this is set to true.
        /// </summary>
        public static readonly DependencyProperty IsFixedDecimalEnabledProperty = System.Windows.DependencyProperty.Register("IsFixedDecimalEnabled",
            typeof(bool), typeof(XamSpreadsheet), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

        public static readonly DependencyProperty IsFormulaBarVisibleProperty = DependencyPropertyUtilities.Register("IsFormulaBarVisible",
            typeof(bool), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox));

        /// <summary>
        /// Read-only edit state. true.Equals(e.NewValue) yields false for null or non-bool values,
        /// so the mirrored flag is only set for a real true.
        /// </summary>
        private static readonly DependencyPropertyKey IsInEditModePropertyKey = System.Windows.DependencyProperty.RegisterReadOnly("IsInEditMode",
            typeof(bool), typeof(XamSpreadsheet), new FrameworkPropertyMetadata(false, (d, e) =>
            {
                XamSpreadsheet control = (XamSpreadsheet)d;
                bool isInEditMode = true.Equals(e.NewValue);

                // Keeps the internal flag in step with the dependency property so code reading
                // _flags sees the same state.
                control.SetFlag(InternalFlags.IsInEditMode, isInEditMode);
                // Command availability depends on edit mode, so CanExecute is re-queried whenever
                // it changes.
                control.QueueInvalidation(InternalFlags.NotifyCanExecuteChanged);
                // The sheet manager can be absent; the flag above still records the value, but
                // OwnerState only gets it while a manager exists.
                if (control._sheetManager != null)
                {
                    control._sheetManager.OwnerState.IsInEditMode = isInEditMode;
                }
            }));
        public static readonly DependencyProperty IsInEditModeProperty = IsInEditModePropertyKey.DependencyProperty;

        public static readonly DependencyProperty IsInEndModeProperty = DependencyPropertyUtilities.Register("IsInEndMode",
            typeof(bool), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(false, OnIsInEndModeChanged));

        /// <summary>
        /// Read-only with no callback; it only reports whether a tab rename is in progress.
        /// </summary>
        private static readonly DependencyPropertyKey IsRenamingWorksheetPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("IsRenamingWorksheet", typeof(bool), typeof(XamSpreadsheet),
            KnownBoxes.FalseBox, null);
        public static readonly DependencyProperty IsRenamingWorksheetProperty = IsRenamingWorksheetPropertyKey.DependencyProperty;

        public static readonly DependencyProperty IsTouchSupportEnabledProperty = DependencyPropertyUtilities.Register("IsTouchSupportEnabled",
            typeof(bool), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox,
            OnIsTouchSupportEnabledChanged));

        public static readonly DependencyProperty IsUndoEnabledProperty = DependencyPropertyUtilities.Register("IsUndoEnabled",
            typeof(bool), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox,
            OnIsUndoEnabledChanged));

        /// <summary>
        /// Default width 125; OnNameBoxWidthChanged reacts to changes.
        /// </summary>
        public static readonly DependencyProperty NameBoxWidthProperty = System.Windows.DependencyProperty.Register("NameBoxWidth",
            typeof(double), typeof(XamSpreadsheet), new FrameworkPropertyMetadata(125d, OnNameBoxWidthChanged));

        /// <summary>
        /// Optional user-supplied provider; the control's parts use ResourceProviderResolved
        /// instead.
        /// </summary>
        public static readonly DependencyProperty ResourceProviderProperty = DependencyPropertyUtilities.Register("ResourceProvider",
            typeof(SpreadsheetResourceProvider), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(default(SpreadsheetResourceProvider),
            OnResourceProviderChanged));

        /// <summary>
        /// The constructor sets this to a new default provider, and OnApplyTemplate passes it to
        /// the layout panel.
        /// </summary>
        private static readonly DependencyPropertyKey ResourceProviderResolvedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ResourceProviderResolved", typeof(SpreadsheetResourceProvider), typeof(XamSpreadsheet),
            default(SpreadsheetResourceProvider), OnResourceProviderResolvedChanged);
        public static readonly DependencyProperty ResourceProviderResolvedProperty = ResourceProviderResolvedPropertyKey.DependencyProperty;

        public static readonly DependencyProperty SelectionModeProperty = DependencyPropertyUtilities.Register("SelectionMode",
            typeof(SpreadsheetCellSelectionMode), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(SpreadsheetCellSelectionMode.Normal,
            OnSelectionModeChanged));

        /// <summary>
        /// Array value, so replacing the array raises OnSelectedWorksheetsChanged, while changing
        /// its elements in place does not.
        /// </summary>
        public static readonly DependencyProperty SelectedWorksheetsProperty = DependencyPropertyUtilities.Register("SelectedWorksheets",
            typeof(Worksheet[]), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(default(Worksheet[]),
            OnSelectedWorksheetsChanged));

        /// <summary>
        /// The constructor assigns a new UndoManager, so this is non-null unless cleared later.
        /// </summary>
        public static readonly DependencyProperty UndoManagerProperty = DependencyPropertyUtilities.Register("UndoManager",
            typeof(UndoManager), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(default(UndoManager),
            OnUndoManagerChanged));

        public static readonly DependencyProperty WorkbookProperty = DependencyPropertyUtilities.Register("Workbook",
            typeof(Workbook), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(default(Workbook),
            OnWorkbookChanged));

        /// <summary>
        /// Default 100; no coercion is registered here, so range checks, if any, happen in
        /// OnZoomLevelChanged.
        /// </summary>
        public static readonly DependencyProperty ZoomLevelProperty = DependencyPropertyUtilities.Register("ZoomLevel",
            typeof(int), typeof(XamSpreadsheet), DependencyPropertyUtilities.CreateMetadata(100,
            OnZoomLevelChanged));

        /// <summary>
        /// Internal read-only text for the name box, with no change callback.
        /// </summary>
        private static readonly DependencyPropertyKey NameBoxValuePropertyKey = DependencyPropertyUtilities.RegisterReadOnly("NameBoxValue", typeof(string), typeof(XamSpreadsheet),
            default(string), null);
        internal static readonly DependencyProperty NameBoxValueProperty = NameBoxValuePropertyKey.DependencyProperty;

        /// <summary>
        /// Both names must match the TemplatePart attributes; GetTemplateChild uses "as", so a
        /// missing or mistyped part yields null and the control runs without it.
        /// </summary>
        private const string PartRootPanel = "RootPanel";
        private const string PartFormulaBar = "FormulaBar";
        private const int AsyncPendingActiveCellValueChangeDelay = 250;
        private SpreadsheetLayoutPanel _rootPanel;
        private FormulaBarControl _formulaBar;
        /// <summary>
        /// Shared with the layout panel in OnApplyTemplate, and may be null, as the IsInEditMode
        /// callback checks.
        /// </summary>
        private ExcelSheetPaneManager _sheetManager;
        private PixelConverter _pixelConverter;
        /// <summary>
        /// _workbookOwner refers to this control; _ownerToRegister wraps it in a WeakWorkbookOwner
        /// rather than handing out the control itself.
        /// </summary>
        private WorkbookOwner _workbookOwner;
        private IWorkbookOwner _ownerToRegister;
        private ReadOnlyNotifyCollection<SpreadsheetPane> _panes;
        /// <summary>
        /// Receives property changes from attached sub-objects, such as the tab manager, and routes
        /// them to OnSubObjectPropertyChanged.
        /// </summary>
        private IPropertyChangeListener _listener;
        private SpreadsheetCommandsHelper _commands;
        /// <summary>
        /// Bit set of internal state written through SetFlag, e.g. IsInEditMode and IsUndoEnabled.
        /// </summary>
        private InternalFlags _flags;
        /// <summary>
        /// Wraps VerifyState so validation can run later instead of inside the caller.
        /// </summary>
        private DeferredOperation _deferredValidationOperation;
        private SheetEditHelper _editHelper;
        private WeakPropertyChangedHandler<XamSpreadsheet> _undoManagerHandler;
        private UndoManager _cachedUndoManager;
        private SpreadsheetTabManager _tabManager;
        private SpreadsheetTabItem _tabInEdit;
        private SelectionWorksheetCellFormat _activeSelectionCellFormat;
        /// <summary>
        /// Format view over the whole selection: it reads through _activeSelectionCellFormat and
        /// gets the affected ranges from GetSelectionCellRanges, so it must be built after that
        /// field.
        /// </summary>
        private SpreadsheetCellRangeFormat _activeSelectionCellRangeFormat;
        private List<SimpleNamedReference> _sortedSimpleNamedReferences;
        private NameBoxList _namedReferenceList;
        private SpreadsheetContextMenuHelper _contextMenuHelper;
        /// <summary>
        /// Nesting counter, so several suspend calls can overlap.
        /// </summary>
        private int _suspendSynchronizationCount;
        private SelectionSnapshot _previousNameboxSnapshot;

        private SpreadsheetMouseOperation _mouseOperationWithCapture;
        /// <summary>
        /// Pairs a timed operation with the cell it was started for, so a pending active cell value
        /// change is tied to one cell.
        /// </summary>
        private Tuple<TimedOperation, SpreadsheetCell> _asyncPendingActiveCellValueChange;
        private bool _accessClipboardFailed;

        #region RoutedCommand Mapping
        /// <summary>
        /// Static, so a single map from routed commands to spreadsheet command types is shared by
        /// every instance.
        /// </summary>
        private static readonly Dictionary<RoutedCommand, SpreadsheetCommandType> _routedCommandMap = new Dictionary<RoutedCommand, SpreadsheetCommandType>();
        #endregion // RoutedCommand Mapping

        #region Constructors

        /// <summary>
        /// Runs once per type: the style key override makes themes find the XamSpreadsheet style,
        /// the focus visual is replaced by the style from CreateEmptyStyle, then command bindings
        /// and theme registration follow.
        /// </summary>
        static XamSpreadsheet()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamSpreadsheet), new FrameworkPropertyMetadata(typeof(XamSpreadsheet)));
            FocusVisualStyleProperty.OverrideMetadata(typeof(XamSpreadsheet), new FrameworkPropertyMetadata(SpreadsheetUtilities.CreateEmptyStyle()));

            RegisterCommandBindings();

            ThemeManager.RegisterControl(typeof(XamSpreadsheet));
        }

        /// <summary>
        /// Order matters here: the listener must exist before the tab manager is attached, the cell
        /// format before the range format that wraps it, and the workbook is set last, just before
        /// the control registers as a command target.
        /// </summary>
        public XamSpreadsheet()
        {
            // License validation runs before any field is set up.
            Synetors.Windows.Utilities.ValidateLicense(typeof(XamSpreadsheet), this);
            _listener = new PropertyChangeListener<XamSpreadsheet>(this, OnSubObjectPropertyChanged);

            _deferredValidationOperation = new DeferredOperation(VerifyState);
            _commands = new SpreadsheetCommandsHelper();
            _panes = new ReadOnlyNotifyCollection<SpreadsheetPane>(new SpreadsheetPane[0]);
            _pixelConverter = new PixelConverter();
            _workbookOwner = new WorkbookOwner(this);
            _ownerToRegister = new WeakWorkbookOwner(_workbookOwner);
            _editHelper = new SheetEditHelper(this);
            _editHelper.Initialize();
            _contextMenuHelper = new SpreadsheetContextMenuHelper(this);
            _contextMenuHelper.RootElement = this;
            _namedReferenceList = new NameBoxList(this);
            _activeSelectionCellFormat = new SelectionWorksheetCellFormat(this);
            _activeSelectionCellRangeFormat = new SpreadsheetCellRangeFormat(_activeSelectionCellFormat, GetSelectionCellRanges);
            // Assigns _tabManager through the ref parameter and hooks it to _listener in one step.
            PropertyChangeListenerList.ManageListenerHelper(ref _tabManager, new SpreadsheetTabManager(), _listener);

            // ContextMenuProvider still has its default here, so unless a default provider is
            // supplied elsewhere the fallback instance is used.
            ContextMenuProviderResolved = ContextMenuProvider ?? new SpreadsheetContextMenuProvider();
            UndoManager = new UndoManager();
            // Sets the internal undo flag directly to true, matching the IsUndoEnabled default.
            SetFlag(InternalFlags.IsUndoEnabled, true);

            ResourceProviderResolved = new SpreadsheetResourceProvider();

            var workbook = new Workbook(WorkbookFormat.Excel2007);
            // New workbook with one sheet, named from the "NewSheetName" resource with argument 1,
            // and made the selected sheet.
            var worksheet = workbook.Worksheets.Add(SpreadsheetUtilities.GetResourceString("NewSheetName", 1));
            workbook.WindowOptions.SelectedWorksheet = worksheet;
            // SetCurrentValue changes the effective value without setting a local value, so a
            // later binding or explicit Workbook setting can still replace this default workbook.
            this.SetCurrentValue(WorkbookProperty, workbook);

            CommandSourceManager.RegisterCommandTarget(this);
        }

        /// <summary>
        /// Each template application detaches the previous parts before taking new ones, so old
        /// parts stop referring to this control and its shared objects.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // DPI is refreshed before parts get the pixel converter below.
            UpdateDpiFactor();
            // Any edit in progress is ended before the parts that host the editor are replaced.
            ForceExitEditMode(true);

            if (_formulaBar != null)
            {
                // Initialize(null) detaches the old formula bar from this control.
                _formulaBar.Initialize(null);
            }

            _formulaBar = this.GetTemplateChild(PartFormulaBar) as FormulaBarControl;

            if (_formulaBar != null)
            {
                // The enabled state is checked before the new bar is attached with
                // Initialize(this).
                VerifyFormulaBarEnabled();
                _formulaBar.Initialize(this);
            }

            if (_rootPanel != null)
            {
                // Clearing these references on the old panel means it no longer shares the sheet
                // manager, tab manager, resource provider and pixel converter.
                _rootPanel.SheetPaneManager = null;
                _rootPanel.TabManager = null;
                _rootPanel.ResourceProvider = null;
                _rootPanel.PixelConverter = null;
            }

            _rootPanel = this.GetTemplateChild(PartRootPanel) as SpreadsheetLayoutPanel;

            if (_rootPanel != null)
            {
                // Row and column headers receive the same four provider types, each as new
                // instances per panel.
                _rootPanel.PaneRowHeaderGeneratorProviders.Add(new SpreadsheetHeaderGridlineGeneratorProvider());
                _rootPanel.PaneRowHeaderGeneratorProviders.Add(new SpreadsheetHeaderContentGeneratorProvider());
                _rootPanel.PaneRowHeaderGeneratorProviders.Add(new SpreadsheetHeaderBackgroundGeneratorProvider());
                _rootPanel.PaneRowHeaderGeneratorProviders.Add(new SpreadsheetHeaderSelectionGeneratorProvider());

                _rootPanel.PaneColumnHeaderGeneratorProviders.Add(new SpreadsheetHeaderGridlineGeneratorProvider());
                _rootPanel.PaneColumnHeaderGeneratorProviders.Add(new SpreadsheetHeaderContentGeneratorProvider());
                _rootPanel.PaneColumnHeaderGeneratorProviders.Add(new SpreadsheetHeaderBackgroundGeneratorProvider());
                _rootPanel.PaneColumnHeaderGeneratorProviders.Add(new SpreadsheetHeaderSelectionGeneratorProvider());

                // Eight cell-area providers added in a fixed order; the panel receives them in
                // this order.
                _rootPanel.PaneGeneratorProviders.Add(new SpreadsheetPaneInteractionOverlayGeneratorProvider());
                _rootPanel.PaneGeneratorProviders.Add(new SpreadsheetPaneShapeGeneratorProvider());
                _rootPanel.PaneGeneratorProviders.Add(new SpreadsheetPaneCellValueGeneratorProvider());
                _rootPanel.PaneGeneratorProviders.Add(new SpreadsheetPaneSelectionGeneratorProvider());
                _rootPanel.PaneGeneratorProviders.Add(new SpreadsheetPaneGridlineGeneratorProvider());
                _rootPanel.PaneGeneratorProviders.Add(new SpreadsheetPaneBackgroundGeneratorProvider());
                _rootPanel.PaneGeneratorProviders.Add(new SpreadsheetPaneCellBackgroundGeneratorProvider());
                _rootPanel.PaneGeneratorProviders.Add(new SpreadsheetPaneCellBorderGeneratorProvider());

                // The panel gets the resolved provider, never ResourceProvider directly, so it
                // always has a provider set in the constructor.
                _rootPanel.ResourceProvider = ResourceProviderResolved;
                _rootPanel.SheetPaneManager = _sheetManager;
                _rootPanel.TabManager = _tabManager;
                _rootPanel.PixelConverter = _pixelConverter;
            }

            // New parts show stale content until these flags are processed; unlike the
            // ActiveCellAsRange callback, no direct VerifyState call follows.
            QueueInvalidation(InternalFlags.NeedsFormulaBarValueVerification
                | InternalFlags.UpdateCellEditorHost
                | InternalFlags.ActiveCellValue);

            // The base template handling runs only after both parts are wired.
            base.OnApplyTemplate();
        }

        #endregion // Constructors

        #region Public Properties

        public SpreadsheetCell ActiveCell
        {
            get { return (SpreadsheetCell)GetValue(ActiveCellProperty); }
            // SetValue sets a local value, which replaces any binding on the property.
            set { this.SetValue(ActiveCellProperty, value); }
        }

        public Worksheet ActiveWorksheet
        {
            get { return (Worksheet)GetValue(ActiveWorksheetProperty); }
            // Setting the worksheet runs OnActiveWorksheetChanged.
            set { this.SetValue(ActiveWorksheetProperty, value); }
        }

        public bool AreGridlinesVisible
        {
            get { return (bool)GetValue(AreGridlinesVisibleProperty); }
            set { this.SetValue(AreGridlinesVisibleProperty, value); }
        }

        public bool AreHeadersVisible
        {
            get { return (bool)GetValue(AreHeadersVisibleProperty); }
            set { this.SetValue(AreHeadersVisibleProperty, value); }
        }

        public SpreadsheetContextMenuProvider ContextMenuProvider
        {
            get { return (SpreadsheetContextMenuProvider)GetValue(ContextMenuProviderProperty); }
            set { this.SetValue(ContextMenuProviderProperty, value); }
        }

        public SpreadsheetEnterKeyNavigationDirection EnterKeyNavigationDirection
        {
            get { return (SpreadsheetEnterKeyNavigationDirection)GetValue(EnterKeyNavigationDirectionProperty); }
            set { this.SetValue(EnterKeyNavigationDirectionProperty, value); }
        }

        public int FixedDecimalPlaceCount
        {
            get { return (int)GetValue(FixedDecimalPlaceCountProperty); }
            set { this.SetValue(FixedDecimalPlaceCountProperty, value); }
        }

        public bool IsEnterKeyNavigationEnabled
        {
            get { return (bool)GetValue(IsEnterKeyNavigationEnabledProperty); }
            set { this.SetValue(IsEnterKeyNavigationEnabledProperty, value); }
        }

        public bool IsFixedDecimalEnabled
        {
            get { return (bool)GetValue(IsFixedDecimalEnabledProperty); }
            set { this.SetValue(IsFixedDecimalEnabledProperty, value); }
        }

        public bool IsFormulaBarVisible
        {
            get { return (bool)GetValue(IsFormulaBarVisibleProperty); }
            set { this.SetValue(IsFormulaBarVisibleProperty, value); }
        }

        public bool IsInEndMode
        {
            get { return (bool)GetValue(IsInEndModeProperty); }
            set { this.SetValue(IsInEndModeProperty, value); }
        }

        public bool IsTouchSupportEnabled
        {
            get { return (bool)GetValue(IsTouchSupportEnabledProperty); }
            set { this.SetValue(IsTouchSupportEnabledProperty, value); }
        }

        public bool IsUndoEnabled
        {
            get { return (bool)GetValue(IsUndoEnabledProperty); }
            set { this.SetValue(IsUndoEnabledProperty, value); }
        }

        public double NameBoxWidth
        {
            get { return (double)GetValue(NameBoxWidthProperty); }
            set { this.SetValue(NameBoxWidthProperty, value); }
        }

        public SpreadsheetResourceProvider ResourceProvider
        {
            get { return (SpreadsheetResourceProvider)GetValue(ResourceProviderProperty); }
            set { this.SetValue(ResourceProviderProperty, value); }
        }

        public SpreadsheetCellSelectionMode SelectionMode
        {
            get { return (SpreadsheetCellSelectionMode)GetValue(SelectionModeProperty); }
            set { this.SetValue(SelectionModeProperty, value); }
        }

        /// <summary>
        /// Returns the stored array itself, so callers see the same instance the property holds.
        /// </summary>
        public Worksheet[] SelectedWorksheets
        {
            get { return (Worksheet[])GetValue(SelectedWorksheetsProperty); }
            set { this.SetValue(SelectedWorksheetsProperty, value); }
        }

        /// <summary>
        /// Replacing the manager runs OnUndoManagerChanged; the constructor's default instance is
        /// used until then.
        /// </summary>
        public UndoManager UndoManager
        {
            get { return (UndoManager)GetValue(UndoManagerProperty); }
            set { this.SetValue(UndoManagerProperty, value); }
        }

        public Workbook Workbook
        {
            get { return (Workbook)GetValue(WorkbookProperty); }
            // Setting a local value here overrides the default workbook installed with
            // SetCurrentValue in the constructor.
            set { this.SetValue(WorkbookProperty, value); }
        }

        public int ZoomLevel
        {
            get { return (int)GetValue(ZoomLevelProperty); }
            // Plain int wrapper with default 100; values are not clamped by this accessor.
            set { this.SetValue(ZoomLevelProperty, value); }
        }

        #endregion // Public Properties

        #region Internal Properties

        /// <summary>
        /// Returns the instance created in the constructor, which is also handed to the layout
        /// panel in OnApplyTemplate.
        /// </summary>
        internal SpreadsheetTabManager TabManager
        {
            get { return _tabManager; }
        }

        #endregion 
    }
}
