/*
 * Turns one worksheet of a workbook stream into a list of objects of a type built at run time,
 * with one property per header cell, for use as a flat-data OLAP source. Setting FileStream loads
 * the workbook and starts a background worker. DoWork picks the worksheet by name or index and
 * calls BuildFlatData, and RunWorkerCompleted stores the list in ItemsSource and raises
 * ItemsSourceChanged. The static constructor registers this class with the OLAP containers and
 * fills the built-in Excel-to-.NET format tables; the static methods manage custom tables that are
 * checked first. WorksheetName, WorksheetIndex and GeneratedTypeName should be set before
 * FileStream, because the worker reads them on its own thread soon after the setter returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap.FlatData;

namespace Synetors.Olap.Excel
{
    /// <summary>
    /// Represents a provider of Dynamic LINQ Data, which can be used in FlatData OLAP providers.
    /// </summary>
    public class ExcelDataConnectionSettings : IFlatDataConnectionSettings
    {
        #region Members

        #region Private Members

        /// <summary>
        /// Used as the generated type's name whenever GeneratedTypeName is null or empty.
        /// </summary>
        private const string ExcelDynamicDataTypeName = "ExcelData"; //prefix the Type with something to prevent reference conflicts.
        /// <summary>
        /// Passed to DynamicTypeBuilder as the name of the dynamic assembly that holds the
        /// generated type.
        /// </summary>
        private const string ExcelDynamicDataAssemblyName = "ExcelData";
        /// <summary>
        /// Named property of DisplayFormatAttribute that BuildFlatData sets on every generated
        /// property to the .NET format found for its column.
        /// </summary>
        private const string DataFormatStringPropertyName = "DataFormatString";
        /// <summary>
        /// Static, so entries are shared by every instance. Lookups try this table before
        /// ExcelToSystemFormats, so an entry here overrides a built-in one with the same key.
        /// </summary>
        private static readonly Dictionary<string, string> CustomExcelToSystemFormats = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> ExcelToSystemFormats = new Dictionary<string, string>();
        /// <summary>
        /// Date/time counterpart of CustomExcelToSystemFormats, checked before
        /// ExcelDateTimeToSystemFormats.
        /// </summary>
        private static readonly Dictionary<string, string> CustomExcelDateTimeToSystemFormats = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> ExcelDateTimeToSystemFormats = new Dictionary<string, string>();

        /// <summary>
        /// Last stream assigned. The setter compares against it by reference to decide whether to
        /// reload.
        /// </summary>
        private Stream _fileStream;
        /// <summary>
        /// Written only in RunWorkerCompleted, so it stays null until the first background build
        /// finishes.
        /// </summary>
        private IEnumerable _itemsSource;
        /// <summary>
        /// Created lazily by the first CreateData call and reused for every later load.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Loaded on the caller's thread in the FileStream setter and read by DoWork on the worker
        /// thread.
        /// </summary>
        private Workbook _excelWorkbook;

        #endregion Private Members

        #endregion Members

        #region Static Constructor

        /// <summary>
        /// Registers four compositions keyed by this type: a view-model composition and a
        /// data-provider composition, plus filter and measure compositions that also carry Cube and
        /// either Hierarchy or Measure parts. Each one pairs FlatDataModelProvider with this class
        /// as the connection settings.
        /// </summary>
        static ExcelDataConnectionSettings()
        {
            // Register Excel Filter module
            OlapComposition filterComposition = new OlapComposition();
            filterComposition.AddOlapPart<FlatDataSource>(typeof(IDataProvider));
            filterComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            filterComposition.AddOlapPart<ExcelDataConnectionSettings>();
            OlapContainer<IOlapViewModel>.Instance.Register(typeof(ExcelDataConnectionSettings), filterComposition);

            OlapComposition dataProviderComposition = new OlapComposition();
            dataProviderComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            dataProviderComposition.AddOlapPart<ExcelDataConnectionSettings>();
            OlapContainer<IDataProvider>.Instance.Register(typeof(ExcelDataConnectionSettings), dataProviderComposition);

            OlapComposition comp = new OlapComposition();
            comp.AddOlapPart<FlatDataFilterViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IHierarchy));
            comp.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            comp.AddOlapPart<ExcelDataConnectionSettings>();
            comp.AddOlapPart<Cube>();
            comp.AddOlapPart<Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(ExcelDataConnectionSettings), comp);

            comp = new OlapComposition();
            comp.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            comp.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            comp.AddOlapPart<ExcelDataConnectionSettings>();
            comp.AddOlapPart<Cube>();
            comp.AddOlapPart<Measure>();
            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(ExcelDataConnectionSettings), comp);

            // "General" maps to an empty format, which gives such columns the same
            // DataFormatString as a format with no mapping at all.
            ExcelToSystemFormats.Add("General", string.Empty);
            // Excel writes months as lowercase m, while .NET custom formats use M for months and m
            // for minutes. Each month token is therefore uppercased; for example, "m/d/yy" becomes
            // "M/d/yyyy", which also widens the year.
            ExcelDateTimeToSystemFormats.Add("m/d/yy", "M/d/yyyy");
            ExcelDateTimeToSystemFormats.Add("[$-F800]dddd\\,\\ mmmm\\ dd\\,\\ yyyy", "dddd\\,\\ MMMM\\ dd\\,\\ yyyy");
            ExcelDateTimeToSystemFormats.Add("m/d;@", "M/d");
            ExcelDateTimeToSystemFormats.Add("m/d/yy;@", "M/d/yy");
            ExcelDateTimeToSystemFormats.Add("mm/dd/yy;@", "MM/dd/yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]d\\-mmm;@", "d\\-MMM");
            ExcelDateTimeToSystemFormats.Add("[$-409]d\\-mmm\\-yy;@", "d\\-MMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]dd\\-mmm\\-yy;@", "dd\\-MMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmm\\-yy;@", "MMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmmm\\-yy;@", "MMMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmmm\\ d\\,\\ yyyy;@", "MMMM\\ d\\,\\ yyyy");
            // The AM/PM marker maps to the .NET "tt" designator, so the hour is shown as
            // 12-hour "h" with a designator.
            ExcelDateTimeToSystemFormats.Add("[$-409]m/d/yy\\ h:mm\\ AM/PM;@", "M/d/yy\\ h:mm\\ tt");
            // With no AM/PM marker, the hour maps to the 24-hour "H" instead of "h".
            ExcelDateTimeToSystemFormats.Add("m/d/yy\\ h:mm;@", "M/d/yy\\ H:mm");
            // Excel's five-letter month token maps to the full .NET month name "MMMM".
            ExcelDateTimeToSystemFormats.Add("[$-409]mmmmm;@", "MMMM");
            ExcelDateTimeToSystemFormats.Add("[$-409]mmmmm\\-yy;@", "MMMM\\-yy");
            ExcelDateTimeToSystemFormats.Add("m/d/yyyy;@", "M/d/yyyy");
            ExcelDateTimeToSystemFormats.Add("[$-409]d\\-mmm\\-yyyy;@", "d\\-MMM\\-yyyy");
        }

        #endregion Static Constructor

        #region IFlatDataConnectionSettings Members

        /// <summary>
        /// Occurs when the value of the ItemsSource Property changes.
        /// </summary>
        public event EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;

        /// <summary>
        /// Gets the IEnumerable representing the Source of the Data.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get
            {
                return _itemsSource;
            }
        }

        #endregion IFlatDataConnectionSettings Members

        #region Public Properties

        /// <summary>
        /// Gets or sets the file stream.
        /// </summary>
        public Stream FileStream
        {
            get
            {
                return _fileStream;
            }
            set
            {
                // Assigning the same stream instance again does nothing. A different instance
                // loads the workbook synchronously here, so load exceptions come out of the
                // setter, and then the data is built in the background.
                if (_fileStream != value)
                {
                    _fileStream = value;
                    _excelWorkbook = Workbook.Load(_fileStream);
                    CreateData();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the worksheet from which excel data is read.
        /// </summary>
        public string WorksheetName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the worksheet from which excel data is read.
        /// The first worksheet has an index equal to 0.
        /// </summary>
        public int WorksheetIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets generated type name. It cannot contain any interpunction.
        /// </summary>
        public string GeneratedTypeName
        {
            get;
            set;
        }

        #endregion Public properties

        #region Public Static methods

        /// <summary>
        /// Adds or update a new mapping: Excel Cell Format="..." - Converter String Format.
        /// </summary>
        /// <param name="excelCellFormat">The excel cell format. (The attribute of the Cell Format)</param>
        /// <param name="systemValueFormat">System.Convert.ToString(object (o), string (format)) - formating of the string value.</param>
        public static void AddExcelCellFormatMapping(string excelCellFormat, string systemValueFormat)
        {
            // Adds the key or overwrites its value. A second call with the same key replaces the
            // earlier format.
            if (CustomExcelToSystemFormats.ContainsKey(excelCellFormat))
            {
                CustomExcelToSystemFormats[excelCellFormat] = systemValueFormat;
            }
            else
            {
                CustomExcelToSystemFormats.Add(excelCellFormat, systemValueFormat);
            }
        }

        /// <summary>
        /// Adds or update a new mapping: Excel Cell Format="..." - Converter String Format. (for DateTime converter format.)
        /// </summary>
        /// <param name="excelCellFormat">The excel cell format. (The attribute of the Cell Format)</param>
        /// <param name="systemValueFormat">System.Convert.ToDateTime(object (o), string (format)) - formating of the string value.</param>
        public static void AddExcelDateTimeCellFormatMapping(string excelCellFormat, string systemValueFormat)
        {
            if (CustomExcelDateTimeToSystemFormats.ContainsKey(excelCellFormat))
            {
                CustomExcelDateTimeToSystemFormats[excelCellFormat] = systemValueFormat;
            }
            else
            {
                CustomExcelDateTimeToSystemFormats.Add(excelCellFormat, systemValueFormat);
            }
        }

        /// <summary>
        /// Gets the value format - the Converter String Format associated with the specified excelCellFormat.
        /// </summary>
        /// <param name="excelCellFormat">The excel cell format.</param>
        /// <returns>The new format - associated with the specified excelCellFormat.</returns>
        public static string GetValueFormat(string excelCellFormat)
        {
            // GetValueFormat checks the custom table first, then the built-in one. If neither has
            // the key, TryGetValue leaves null, which becomes string.Empty. For example, "General"
            // gives "" from the built-in table, and an unmapped format also gives "".
            string valueFormat;
            if (!CustomExcelToSystemFormats.TryGetValue(excelCellFormat, out valueFormat))
            {
                ExcelToSystemFormats.TryGetValue(excelCellFormat, out valueFormat);
            }

            return valueFormat ?? string.Empty;
        }

        /// <summary>
        /// Gets the value format - the Converter String Format associated with the specified excelCellDateTimeFormat.
        /// </summary>
        /// <param name="excelCellDateTimeFormat">The excel cell date time format.</param>
        /// <returns>The new format - associated with the specified excelCellDateTimeFormat.</returns>
        public static string GetDateTimeValueFormat(string excelCellDateTimeFormat)
        {
            // BuildFlatData reads a non-empty result from this lookup as the signal that a numeric
            // column may hold dates.
            string valueFormat;
            if (!CustomExcelDateTimeToSystemFormats.TryGetValue(excelCellDateTimeFormat, out valueFormat))
            {
                ExcelDateTimeToSystemFormats.TryGetValue(excelCellDateTimeFormat, out valueFormat);
            }

            return valueFormat ?? string.Empty;
        }

        /// <summary>
        /// Removes the excel to system format mapping.
        /// </summary>
        /// <param name="excelCellFormat">The excel cell format.</param>
        public static void RemoveExcelCellFormatMapping(string excelCellFormat)
        {
            // Only custom entries can be removed. Removing a custom key that shadows a built-in
            // one brings the built-in mapping back into effect.
            if (CustomExcelToSystemFormats.ContainsKey(excelCellFormat))
            {
                CustomExcelToSystemFormats.Remove(excelCellFormat);
            }
        }

        /// <summary>
        /// Removes the excel date time cell format mapping.
        /// </summary>
        /// <param name="excelCellFormat">The excel cell format.</param>
        public static void RemoveExcelDateTimeCellFormatMapping(string excelCellFormat)
        {
            if (CustomExcelDateTimeToSystemFormats.ContainsKey(excelCellFormat))
            {
                CustomExcelDateTimeToSystemFormats.Remove(excelCellFormat);
            }
        }

        #endregion Public Static Methods

        #region Protected Methods

        /// <summary>
        /// Called when the ItemsSource Property Changes.
        /// </summary>
        protected virtual void OnItemsSourceChanged()
        {
            // The event carries the whole new list with a Reset action, so listeners rebuild from
            // scratch rather than apply incremental changes.
            if (ItemsSourceChanged != null)
            {
                ItemsSourceChanged(this, new ItemsSourceChangedEventArgs(_itemsSource, ItemsSourceChangedAction.Reset, null));
            }
        }
        #endregion Protected Methods

        #region Private methods

        private void CreateData()
        {

            // Handlers are attached only when the worker is first created, so repeated loads don't
            // subscribe them twice.
            if (_backgroundWorker == null)
            {
                _backgroundWorker = new BackgroundWorker()
                {
                    WorkerReportsProgress = false,
                    WorkerSupportsCancellation = false
                };

                _backgroundWorker.DoWork += DoWork;
                _backgroundWorker.RunWorkerCompleted += RunWorkerCompleted;
            }

            // BackgroundWorker throws InvalidOperationException if it is still busy. Assigning a
            // new stream before the previous build completes therefore fails here.
            _backgroundWorker.RunWorkerAsync();
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancellation is disabled, so Cancelled stays false on success. When the workbook has
            // no worksheets, DoWork sets no Result, so ItemsSource becomes null and the event
            // still fires.
            if (e.Error == null)
            {
                if (!e.Cancelled)
                {
                    _itemsSource = (IEnumerable)e.Result;
                    OnItemsSourceChanged();
                }
            }
            else
            {
                // The worker's exception is rethrown where the completion handler runs, and
                // ItemsSource keeps its previous value.
                throw e.Error;
            }
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // A non-empty WorksheetName that exists in the workbook wins. Otherwise WorksheetIndex
            // is used, so an unknown name falls back to the index, which defaults to 0.
            if (_excelWorkbook.Worksheets.Count > 0)
            {
                Worksheet worksheet = (!string.IsNullOrEmpty(WorksheetName) && _excelWorkbook.Worksheets.Exists(WorksheetName)) ? _excelWorkbook.Worksheets[WorksheetName]
                    : _excelWorkbook.Worksheets[WorksheetIndex];
                
                e.Result = BuildFlatData(worksheet);
            }
        }

        /// <summary>
        /// BuildFlatData treats row 0 as headers. For each column, the type comes from the first
        /// non-null value below the header, and the property is named by the header text. The
        /// method then generates the type and turns each later row into one instance.
        /// </summary>
        private IEnumerable BuildFlatData(Worksheet worksheet)
        {
            List<DynamicTypePropertyInfo> dynamicProperties = new List<DynamicTypePropertyInfo>();

            var generatedTypeName = GeneratedTypeName;
            if (string.IsNullOrEmpty(generatedTypeName))
                generatedTypeName = ExcelDynamicDataTypeName;
            var typeBuider = new DynamicTypeBuilder()
            {
                DynamicAssemblyName = ExcelDynamicDataAssemblyName,
                DynamicTypeName = generatedTypeName
            };

            WorksheetRow headRow = worksheet.Rows[0];
            Dictionary<int, string> columnMapping = new Dictionary<int, string>();
            ICollection<WorksheetRow> rows = worksheet.Rows;
            ICollection<WorksheetCell> headCells = headRow.Cells;
            if (headCells != null)
                for (int i = 0; i < headCells.Count; i++)
                {
                    WorksheetCell workingCell = null;
                    Type workingCellType = null;
                    // Scans downward from row 1 and stops at the first non-null value. For
                    // example, a column holding null, null, 5.0 becomes a double column.
                    for (int j = 1; j < rows.Count; j++)
                    {
                        workingCell = worksheet.Rows[j].Cells[i];
                        if (workingCell.Value != null)
                        {
                            workingCellType = workingCell.Value.GetType();
                            break;
                        }
                    }

                    // With no non-null value below the header, the column is typed object so its
                    // cells can still be assigned.
                    if (workingCellType == null)
                        workingCellType = typeof(object); //ensure data is passed along for DataSets that have null columns.

                    var excelCellFormat = string.Empty;
                    var valueFormat = string.Empty;
                    // workingCell is null only when the sheet has no rows below the header, and
                    // then both formats stay empty. If every value was null, workingCell is the
                    // last row's cell, and its format is used.
                    if (workingCell != null)
                    {
                        if (!string.IsNullOrEmpty(workingCell.CellFormat.FormatString))
                        {
                            excelCellFormat = workingCell.CellFormat.FormatString;
                        }

                        valueFormat = GetValueFormat(excelCellFormat);

                        // Excel stores dates as doubles. A double column whose format has a
                        // date/time mapping, and whose sample value converts, is retyped DateTime
                        // and takes the date/time format instead. For example, a double cell
                        // formatted "m/d/yy" gives a DateTime property with DataFormatString
                        // "M/d/yyyy".
                        if (workingCellType == typeof(double))
                        {
                            var valueDateTimeFormat = GetDateTimeValueFormat(excelCellFormat);
                            if (valueDateTimeFormat != string.Empty)
                            {
                                var workingValue = (double)workingCell.Value;
                                var excelDateToDateTime = ExcelCalcValue.ExcelDateToDateTime(worksheet.Workbook, workingValue);
                                if (excelDateToDateTime.HasValue)
                                {
                                    workingCellType = typeof(DateTime);
                                    valueFormat = valueDateTimeFormat;
                                }
                            }
                        }
                    }

                    // Attaches DisplayFormatAttribute with DataFormatString set to the format
                    // chosen above, so consumers can format the column's values.
                    var myAttributeBuilder = new DynamicCustomAttributeBuilder(typeof(DisplayFormatAttribute))
                    {
                        NamedProperties = new[] { DataFormatStringPropertyName },
                        NamedPropertiesValues = new object[] { valueFormat }
                    };

                    // Each header cell needs a value, because its ToString text becomes the
                    // property name.
                    DynamicTypePropertyInfo info = new DynamicTypePropertyInfo()
                    {
                        PropertyName = headRow.Cells[i].Value.ToString(),
                        PropertyType = workingCellType
                    };
                    
                    info.DynamicCustomAttributeBuilders.Add(myAttributeBuilder);

                    dynamicProperties.Add(info);
                    // Maps column index to property name; the fill loop below uses it to copy
                    // cells into properties.
                    columnMapping.Add(i, info.PropertyName);
                }

            // create the actual type
            Type newType = typeBuider.GenerateType(dynamicProperties);

            // The List<T> of the generated type is built through reflection, because that type
            // exists only at run time. Consumers get a strongly typed list rather than a list of
            // object.
            Type dataListType = typeof(List<>);
            Type flatDataListType = dataListType.MakeGenericType(newType);

            object data = Activator.CreateInstance(flatDataListType);
            IList flatDataData = (IList)data;

            // Starts at row 1 so the header row doesn't become a data item.
            for (int i = 1; i < rows.Count; i++)
            {
                var instanceToAdd = Activator.CreateInstance(newType);

                // Keys run 0 to n-1 in column order, so j is both the dictionary key and the cell
                // index.
                for (int j = 0; j < columnMapping.Keys.Count; j++)
                {
                    object value = worksheet.Rows[i].Cells[j].Value;
                    var propertyName = columnMapping[j];
                    // A null PropertyInfo leaves that property at its default.
                    var propertyInfo = newType.GetProperty(propertyName);
                    if (propertyInfo != null)
                    {
                        // Cells in DateTime columns still hold doubles, so each one is converted
                        // with the workbook's date settings before assignment. Values in other
                        // columns are set as read.
                        if(value != null && propertyInfo.PropertyType == typeof(DateTime) && value.GetType() == typeof(double))
                            value = ExcelCalcValue.ExcelDateToDateTime(worksheet.Workbook, (double)value);
                        propertyInfo.SetValue(instanceToAdd, value, null);
                    }
                }

                flatDataData.Add(instanceToAdd);
            }

            return flatDataData;
        }

        #endregion Private methods
    }
}
