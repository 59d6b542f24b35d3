/*
 * Gives code that loads workbook content from a data object a single place to read the data
 * object's formats, the target workbook and the load option values. When no options are given,
 * CategoriesToLoad reports all categories, SkipBlanks is false, and fixed decimal is off with two
 * places. It also serves as an ISpreadsheetEditInfo, reporting the same workbook and fixed decimal
 * settings through that interface. Load errors become exceptions through OnError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
    internal class WorkbookDataObjectLoadContext : ISpreadsheetEditInfo
    {
        private IDataObject _dataObject;
        private WorkbookSerializationLoadOptions _loadOptions;

        internal WorkbookDataObjectLoadContext(Workbook workbook, IDataObject dataObject, WorkbookSerializationLoadOptions loadOptions)
        {
            CoreUtilities.ValidateNotNull(workbook, "workbook");

            this.Workbook = workbook;
            this.DataObject = dataObject;
            _loadOptions = loadOptions;
        }

        public WorkbookSerializationLoadCategories CategoriesToLoad
        {
            get
            {
                if (_loadOptions == null)
                {
                    return WorkbookSerializationLoadCategories.AllGroup;
                }

                return _loadOptions.CategoriesToLoad;
            }
        }

        internal IDataObject DataObject
        {
            get { return _dataObject; }
            // Null is rejected only when it differs from the stored value. The constructor runs
            // while the field is still null, so passing null there stores nothing and does not
            // throw.
            set 
            {
                if (_dataObject != value)
                {
                    if (value == null)
                        throw new ArgumentNullException();

                    _dataObject = value; 
                }
            }
        }

        internal string Format
        {
            get;
            set;
        }

        /// <summary>
        /// True only when the selected worksheet has a selection whose active pane holds more than
        /// one range. With no selected worksheet, no display options or no selection, the result is
        /// false.
        /// </summary>
        public bool HasMultipleSelectedCellRanges
        {
            get
            {
                Worksheet worksheet = this.Workbook.WindowOptions.SelectedWorksheet;
                WorksheetDisplayOptions displayOptions = worksheet != null ? worksheet.DisplayOptions : null;

                if (displayOptions != null && displayOptions.HasSelection)
                {
                    WorksheetPaneSelection selection = displayOptions.Selection.GetSelection(displayOptions.ActivePane);

                    if (selection != null && selection.Ranges.Count > 1)
                        return true;
                }

                return false;
            }
        }

        public bool SkipBlanks
        {
            get { return _loadOptions != null && _loadOptions.SkipBlanks; }
        }

        public Workbook Workbook { get; private set; }

        internal object GetData(string dataformat)
        {
            return _dataObject.GetData(dataformat);
        }

        /// <summary>
        /// Returns null for a missing format, for data that is neither a Stream nor a string, and
        /// for empty text. A stream is read to its end as text.
        /// </summary>
        public string GetDataAsString(string format)
        {
            var formatInDataObject = GetDataPresent(format)
                ? GetData(format)
                : null;
            if (formatInDataObject == null)
                return null;

            var dataStream = formatInDataObject as Stream;

            string data = null;

            if (dataStream != null)
            {
                // Disposing the StreamReader also disposes the data object's stream, so that
                // stream can't be read a second time.
                using (StreamReader sr = new StreamReader(dataStream))
                {
                    data = sr.ReadToEnd();
                }
            }
            else
            {
                data = formatInDataObject as string;
            }

            if (string.IsNullOrEmpty(data))
                return null;

            return data;
        }

        internal bool GetDataPresent(string dataformat)
        {
            return _dataObject.GetDataPresent(dataformat);
        }

        internal void OnError(WorkbookSerializationLoadError error)
        {
            // Never returns, so every reported load error ends the load with a
            // WorkbookSerializationLoadException.
            throw new WorkbookSerializationLoadException(error);
        }

        internal bool ValidateTarget(IList<Worksheet> targetWorksheets, IList<WorksheetRegionAddress> targetRanges, bool canPromptForPassword)
        {
            // With no ValidateTargetAction handler every target is accepted.
            var handler = _loadOptions.ValidateTargetAction;
            if (handler == null)
                return true;

            return handler.Invoke(targetWorksheets, targetRanges, canPromptForPassword);
        }

        Workbook ISpreadsheetEditInfo.Workbook
        {
            get { return this.Workbook; }
        }

        bool ISpreadsheetEditInfo.IsFixedDecimalEnabled
        {
            get
            {
                if (_loadOptions == null)
                    return false;

                return _loadOptions.IsFixedDecimalEnabled;
            }
        }

        int ISpreadsheetEditInfo.FixedDecimalPlaceCount
        {
            get 
            {
                // Without options, two decimal places are reported even though fixed decimal is
                // reported as disabled.
                if (_loadOptions == null)
                    return 2;

                return _loadOptions.FixedDecimalPlaceCount;
            }
        }
    }
}
