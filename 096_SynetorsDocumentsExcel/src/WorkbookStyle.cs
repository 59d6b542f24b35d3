/*
 * Abstract base for workbook styles. The constructor makes sure each style holds a cell format
 * data object that nothing else references and that belongs to the style's workbook, marks it as a
 * style format, and routes its value changes to OnCellFormatValueChanged. When a border option
 * changes, the Normal style recomputes every worksheet's default-row thick-border flags. Any style
 * with a border change dirties row thicknesses on every worksheet, and every change then raises
 * the style's single change notification. Two separate counts are kept. The format's reference
 * count moves as the style is added to or removed from a collection, while the style's own count
 * of attached child formats decides whether the base class saves it.
 */
using System;
using System.Collections.Generic;
using Synetors.Documents.Core;

namespace Synetors.Documents.Excel
{
    /// <summary>
    /// Represents a style in the workbook.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// A workbook style holds a cell format which can be applied to cells, rows, columns and the workbook. Styles are either user-defined or built-in.
    /// </p>
    /// </remarks>
    /// <seealso cref="Workbook.Styles"/>
    /// <seealso cref="WorkbookStyleCollection"/>
    /// <seealso cref="WorkbookUserDefinedStyle"/>
    /// <seealso cref="WorkbookBuiltInStyle"/>
    public abstract class WorkbookStyle
    {
        #region Constants

        // This is workbook limit.
        // 
        internal const int MaxNameLength = 255;

        /// <summary>
        /// IDs index into _ChangeInfos, and NextID is the array length, so a new change ID goes
        /// before NextID and NextID rises by one.
        /// </summary>
        private const int CellFormatValueChangedID = 0,
                          NextID = 1;
        #endregion // Constants

        #region Private/Internal Members

        /// <summary>
        /// Built once, when the type is initialized, and shared by all styles.
        /// </summary>
        private readonly static ChangeInfo[] _ChangeInfos = WorkbookStyle.CreateChangeInfos();

        private bool _isHidden;
        /// <summary>
        /// Number of child formats currently attached; the base ShouldSaveIn2003/2007 save the
        /// style only while this is above zero.
        /// </summary>
        private int _referenceCount;

        /// <summary>
        /// Always a WorksheetCellFormatData after the constructor, held by this style alone and
        /// marked as a style format.
        /// </summary>
        private WorksheetCellFormatData _styleFormat;
        private Workbook _workbook;

        #endregion // Private/Internal Members

        #region Constructor

        internal WorkbookStyle(Workbook workbook, IWorksheetCellFormat styleFormat)
        {
            this._workbook = workbook;

            // The given format is either used directly as data, unwrapped from a proxy, or used as
            // a source to copy from.
            var format = styleFormat as WorksheetCellFormatData;

            if (format == null)
            {
                var formatProxy = styleFormat as WorksheetCellFormatProxy;

                if (formatProxy != null)
                {
                    format = formatProxy.Element;
                }
                else
                {
                    // For any other implementation, the workbook's default element is cloned and
                    // the given formatting is copied onto the clone.
                    format = workbook.CellFormats.DefaultElement.CloneInternal(workbook, false);
                    format.SetFormatting(styleFormat);
                }
            }

            // A format already referenced elsewhere or owned by another workbook is cloned. For
            // example, a proxy whose element is used by one cell has ReferenceCount 1 and gets
            // copied instead of shared.
            if (format.ReferenceCount != 0 || this._workbook != format.Workbook)
            {
                format = format.CloneInternal(workbook, false);
            }

            this._styleFormat = format;

            // Type and callback are set after any cloning, so they change the style's own copy and
            // never the caller's object.
            this._styleFormat.Type = WorksheetCellFormatType.StyleFormat;
            this._styleFormat.ValueChangeCallback = this.OnCellFormatValueChanged;
        }
        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Resets all the flags indicating that the corresponding formatting should be ignored. Essentially, calling this method will cause the style to change all the properties when it is applied via <b>Apply</b> method.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Gets a value indicating whether this style is built-in.
        /// </summary>
        public abstract bool IsBuiltIn { get; }

        /// <summary>
        /// Gets or sets the unique name of the style.
        /// </summary>
        public abstract string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the <see cref="IWorksheetCellFormat"/> of the style.
        /// </summary>
        public IWorksheetCellFormat StyleFormat
        {
            // Returns the internal data object itself, not a proxy, so edits go straight to the
            // style's format and trigger its change callback.
            get { return this.StyleFormatInternal; }
        }

        internal abstract StyleCategory Category { get; }

        internal virtual bool IsAutomatic
        {
            get { return false; }
        }

        internal bool IsHidden
        {
            get
            {
                return this._isHidden;
            }
            set
            {
                _isHidden = value;
            }
        }

        internal abstract bool IsNormalStyle { get; }

        /// <summary>
        /// A subclass may override this to save regardless of how many child formats are attached.
        /// </summary>
        internal virtual bool ShouldSaveIn2003
        {
            get { return this._referenceCount > 0; }
        }

        internal virtual bool ShouldSaveIn2007
        {
            get { return this._referenceCount > 0; }
        }

        internal WorksheetCellFormatData StyleFormatInternal
        {
            get { return this._styleFormat; }
        }

        internal Workbook Workbook
        {
            get
            {
                return this._workbook;
            }
        }

        #endregion // Public Properties

        #region Methods

        /// <summary>
        /// Lightweight context handed to the change info; it exposes the style as the source and
        /// reports no sheet, because a style belongs to the workbook.
        /// </summary>
        private struct StyleChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            private readonly WorkbookStyle _style;

            internal StyleChangeContext(WorkbookStyle style)
            {
                this._style = style;
            }

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return this._style.Workbook; }
            }

            public Sheet Sheet
            {
                get { return null; }
            }

            public object Source
            {
                get { return this._style; }
            }

            #endregion
        }

        /// <summary>
        /// Pairs with OnRemovedFromCollection, which undoes this increment.
        /// </summary>
        internal void OnAddedToCollection()
        {
            this._styleFormat.IncrementReferenceCount();
        }

        /// <summary>
        /// Called through the format's ValueChangeCallback; with no workbook, nothing is recomputed
        /// and no notification is raised.
        /// </summary>
        internal virtual void OnCellFormatValueChanged(WorksheetCellFormatOptions associatedStyleOption)
        {
            Workbook workbook = this.Workbook;
            if (workbook != null)
            {
                // Only border changes trigger the thickness work; other options go straight to the
                // notification.
                if ((associatedStyleOption & WorksheetCellFormatOptions.ApplyBorderFormatting) != 0)
                {
                    if (this.IsNormalStyle)
                    {
                        bool defaultRowHasThickTop;
                        bool defaultRowHasThickBottom;

                        // Each border style is reduced to a thickness category before the flags
                        // are chosen.
                        BorderThickness topThickness = Utilities.GetThickness(this.StyleFormat.TopBorderStyle);
                        BorderThickness bottomThickness = Utilities.GetThickness(this.StyleFormat.BottomBorderStyle);

                        // Thick on either edge wins over medium: top Medium with bottom Thick sets
                        // both flags, while top Medium with bottom thin sets only the bottom flag.
                        if (topThickness == BorderThickness.Thick || bottomThickness == BorderThickness.Thick)
                        {
                            defaultRowHasThickTop = true;
                            defaultRowHasThickBottom = true;
                        }
                        else if (topThickness == BorderThickness.Medium || bottomThickness == BorderThickness.Medium)
                        {
                            defaultRowHasThickTop = false;
                            defaultRowHasThickBottom = true;
                        }
                        else
                        {
                            defaultRowHasThickTop = false;
                            defaultRowHasThickBottom = false;
                        }

                        // The same pair of flags is written to every worksheet, since the Normal
                        // style applies to the whole workbook.
                        foreach (Worksheet worksheet in (IEnumerable<Worksheet>)workbook.Worksheets)
                        {
                            worksheet.DefaultRowHasThickTop = defaultRowHasThickTop;
                            worksheet.DefaultRowHasThickBottom = defaultRowHasThickBottom;
                        }
                    }

                    // Runs for any style whose border changed, not only Normal, so every row on
                    // every worksheet recomputes its thicknesses.
                    foreach (Worksheet worksheet in (IEnumerable<Worksheet>)workbook.Worksheets)
                    {
                        foreach (WorksheetRow row in (IEnumerable<WorksheetRow>)worksheet.Rows)
                        {
                            row.DirtyThicknesses(false, true);
                        }
                    }
                }

                // Raised after any thickness updates, with the style as both source and value.
                ChangeInfo anyStyleChangeInfo = _ChangeInfos[CellFormatValueChangedID];
                anyStyleChangeInfo.OnChangeProcessed(new StyleChangeContext(this), this, this);
            }
        }

        /// <summary>
        /// Counts child formats that point at this style; the count decides whether the style is
        /// saved.
        /// </summary>
        internal void OnChildFormatAttached()
        {
            this._referenceCount++;
        }

        internal void OnChildFormatDetached()
        {
            this._referenceCount--;
        }

        internal void OnRemovedFromCollection()
        {
            this._styleFormat.DecrementReferenceCount();
        }

        #region ChangeInfos

        /// <summary>
        /// Fixes the change action to WorkbookStyleCellFormat; note that permissionsRequired is
        /// passed to the constructor ahead of isTransactional.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name,
                                                           Func<StyleChangeContext, TValue> getter,
                                                           Action<StyleChangeContext, TValue> setter,
                                                           Action<StyleChangeContext, TValue> setterCore = null,
                                                           bool isUndoable = false,
                                                           bool isTransactional = false,
                                                           WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
        {
            return new ChangeInfo<StyleChangeContext, TValue>(name,
                                                              ExcelChangeAction.WorkbookStyleCellFormat,
                                                              getter,
                                                              setter,
                                                              setterCore,
                                                              isUndoable,
                                                              permissionsRequired,
                                                              isTransactional);
        }

        /// <summary>
        /// Holds one entry, which reads the style back from the context source and has no setter.
        /// </summary>
        private static ChangeInfo[] CreateChangeInfos()
        {
            var changeInfos = new ChangeInfo[NextID];

            ChangeInfo.PopulateArray(changeInfos, CellFormatValueChangedID, WorkbookStyle.CreateChangeInfo<WorkbookStyle>("CellFormatValueChanged",
                                                                                                                          context => context.Source as WorkbookStyle,
                                                                                                                          null));

            return changeInfos;
        }

        #endregion // ChangeInfos

        #endregion // Methods
    }
}
