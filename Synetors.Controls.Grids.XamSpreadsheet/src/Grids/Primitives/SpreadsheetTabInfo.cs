/*
 * Mirrors one worksheet for a tab in the sheet tab area. Its name, resolved tab colour and
 * visibility are copied from the worksheet by VerifyState, while index, selection, active state
 * and measured width are pushed in from outside; each change raises a notification through
 * SetField. The tab's visual element is held only weakly. OnMouseDown turns a click on the tab,
 * together with its Ctrl, Shift and button state, into changes to which of the workbook's
 * worksheets have their tabs selected.
 */
using System;
using System.Windows.Media;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetTabInfo : PropertyChangeNotifierExtended
    {
        #region Private Members

        private string                      _name;
        private readonly Worksheet          _worksheet;
        /// <summary>
        /// Starts as ColorsInternal.Empty, the same value Color gets when ColorInfo is null.
        /// Afterwards only the ColorInfo setter replaces it.
        /// </summary>
        private Color?                      _color = ColorsInternal.Empty;
        private WorkbookColorInfo           _colorInfo;
        private WorksheetVisibility         _visibility;
        private bool                        _isSelected;
        private bool                        _isActive;
        private int                         _index;
        private double                      _actualWidth;
        /// <summary>
        /// Held weakly so this object does not keep a tab element alive. The Element getter yields
        /// null once the element is collected or if it was never set.
        /// </summary>
        private WeakReference               _element;

        #endregion //Private Members

        #region Constructor

        internal SpreadsheetTabInfo( Worksheet worksheet ) 
        {
            CoreUtilities.ValidateNotNull(worksheet, "worksheet");

            _worksheet = worksheet;

            // Runs after _worksheet is assigned, because VerifyState reads from it. This way the
            // properties hold the sheet's values from construction on.
            this.VerifyState();
        }

        #endregion //Constructor

        #region Properties

            #region Public Properties

                #region ActualWidth

        internal double ActualWidth
        {
            get { return _actualWidth; }
            set
            {
                this.SetField(ref _actualWidth, value, "ActualWidth");
            }
        }



                #endregion //ActualWidth

                #region Color

        public Color? Color
        {
            get
            {
                return _color;
            }
            private set
            {
                this.SetField(ref _color, value, "Color");
            }
        }

                #endregion //Color

                #region ColorInfo

        internal WorkbookColorInfo ColorInfo
        {
            get
            {
                return _colorInfo;
            }
            private set
            {
                // Color is derived only here, when SetField reports a new ColorInfo. It is
                // resolved against the owning workbook, and a null ColorInfo maps to
                // ColorsInternal.Empty.
                if (this.SetField(ref _colorInfo, value, "ColorInfo"))
                {
                    // Set the color to the resolved color.
                    this.Color = _colorInfo == null
                        ? ColorsInternal.Empty
                        : _colorInfo.GetResolvedColor(_worksheet.Workbook);
                }
            }
        } 

                #endregion //ColorInfo

                #region Element

        internal SpreadsheetTabItem Element
        {
            get { return CoreUtilities.GetWeakReferenceTargetSafe(_element) as SpreadsheetTabItem; }
            set { _element = value == null ? null : new WeakReference(value); }
        } 

                #endregion //Element

                #region Index

        public int Index
        {
            get
            {
                return _index;
            }
            internal set
            {
                this.SetField(ref _index, value, "Index");
            }
        } 

                #endregion //Index

                #region IsActive

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            internal set
            {
                this.SetField(ref _isActive, value, "IsActive");
            }
        }

                #endregion //IsActive

                #region IsSelected

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            internal set
            {
                this.SetField(ref _isSelected, value, "IsSelected");
            }
        }

                #endregion //IsSelected

                #region Name

        public string Name
        {
            get
            {
                return _name;
            }
            private set
            {
                this.SetField(ref _name, value, "Name");
            }
        }

                #endregion //Name

                #region Visibility

        public WorksheetVisibility Visibility
        {
            get
            {
                return _visibility;
            }
            private set
            {
                this.SetField(ref _visibility, value, "Visibility");
            }
        }

                #endregion // Visibility 

            #endregion //Public Properties

            #region Internal Properties
               
                #region Worksheet

        internal Worksheet Worksheet
        {
            get { return _worksheet; }
        } 

                #endregion //Worksheet 

            #endregion // Internal Properties

        #endregion //Properties

        #region Methods

            #region Internal Methods

                #region OnMouseDown

        internal void OnMouseDown(bool isCtrlKeyDown, bool isShiftKeyDown, bool isLeftButton)
        {
            Workbook wb = _worksheet.Workbook;

            if (wb != null)
            {
                // Ctrl being held affects all use cases.
                if (isCtrlKeyDown)
                {
                    // Ctrl toggles this tab. It is deselected only when it is selected and is not
                    // the workbook's selected worksheet, so Ctrl+click never deselects the
                    // selected sheet; in every other case the tab is selected. The check uses the
                    // cached IsSelected rather than the worksheet's own flag.
                    if (wb.WindowOptions.SelectedWorksheet != _worksheet && this.IsSelected)
                        _worksheet.DisplayOptions.IsTabSelected = false;
                    else
                        _worksheet.DisplayOptions.IsTabSelected = true;
                    return;
                }

                // all shift+range selection are done in the shift case
                if (isShiftKeyDown)
                {
                    int indexOfTabBeingClicked = _worksheet.Index;
                    // With no selected worksheet, the range collapses to the clicked tab alone.
                    int currentSelectedSheetIndex = wb.WindowOptions.SelectedWorksheet == null
                        ? indexOfTabBeingClicked
                        : wb.WindowOptions.SelectedWorksheet.Index;

                    int minOfCurrentSheetAndClickedSheet = Math.Min(indexOfTabBeingClicked,currentSelectedSheetIndex);
                    
                    // Max is whichever index min did not take. Example: with the selected sheet at
                    // 5, a click on 2 gives min 2 and max 5; clicking 5 while 5 is selected gives
                    // the range 5 to 5.
                    int maxOfCurrentSheetAndClickedSheet = minOfCurrentSheetAndClickedSheet == indexOfTabBeingClicked
                        ? currentSelectedSheetIndex
                        : indexOfTabBeingClicked;
                    
                    for (int i = 0; i < wb.Worksheets.Count; i++)
                    {
                        Worksheet worksheet = wb.Worksheets[i];
                        // Every worksheet is rewritten, so tabs outside the range are deselected
                        // and hidden sheets inside it stay unselected. With the range 2 to 5, a
                        // hidden sheet at 3 ends up unselected.
                        worksheet.DisplayOptions.IsTabSelected = worksheet.DisplayOptions.Visibility == WorksheetVisibility.Visible
                            && i >= minOfCurrentSheetAndClickedSheet
                            && i <= maxOfCurrentSheetAndClickedSheet;
                    }
                    return;
                }
                
                //HACK USED TO MIMIC EXCEL BEHAVIOR BASED ON ACTIVE WORKSHEET
                if (!isLeftButton && _worksheet.DisplayOptions.IsTabSelected)
                {
                    // A non-left click on a tab that is already selected makes it the selected
                    // worksheet and passes false.
                    wb.WindowOptions.SetSelectedWorksheet(_worksheet, false);
                }
                else
                {
                    // True only when the clicked sheet is not already the selected worksheet and
                    // SpreadsheetUtilities.AreAllVisibleSheetsSelected reports true for the
                    // workbook; otherwise false is passed.
                    bool selectTab = wb.WindowOptions.SelectedWorksheet != _worksheet &&
                        SpreadsheetUtilities.AreAllVisibleSheetsSelected(_worksheet.Workbook);

                    wb.WindowOptions.SetSelectedWorksheet(_worksheet, selectTab);
                }
            }
        }

                #endregion //OnMouseDown

                #region VerifyState

        /// <summary>
        /// Call this after the worksheet's name, tab colour info or visibility changes. The values
        /// are pulled here rather than observed, so these properties do not update on their own.
        /// </summary>
        internal void VerifyState()
        {
            // Collect the data.
            this.Name = _worksheet.Name;
            // Goes through the ColorInfo setter so that Color is re-resolved whenever the info
            // changes.
            this.ColorInfo = _worksheet.DisplayOptions.TabColorInfo;
            this.Visibility = _worksheet.DisplayOptions.Visibility;
        } 

                #endregion //VerifyState

            #endregion // Internal Methods
           
        #endregion //Methods
    }
}
