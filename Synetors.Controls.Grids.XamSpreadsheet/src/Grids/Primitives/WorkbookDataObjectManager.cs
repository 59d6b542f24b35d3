/*
 * Moves workbook data between the workbook and a system data object through an ordered list of
 * serialization providers. Copying builds a save context, lets each provider with save formats
 * write into one data object, raises Copying, then places the object on the clipboard, and
 * SettingData can veto single formats. Pasting asks the providers in order for a preferred format,
 * raises Pasting so handlers may cancel or swap data and format, then loads with the first
 * provider whose load formats include that format. Exceptions from clipboard access, context
 * creation and provider loading go to Error, and the methods return false.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Synetors.Documents.Excel;
using Synetors.Windows.Helpers;

namespace Synetors.Controls.Grids.Primitives
{
	internal class WorkbookDataObjectManager
	{
		#region Member Variables

		/// <summary>
		/// Order matters: it decides whose preferred load format wins and which provider handles a
		/// format listed by more than one.
		/// </summary>
		private IList<WorkbookSerializationProviderBase> _providers;

		#endregion // Member Variables

		#region Constructor

		internal WorkbookDataObjectManager(Workbook workbook)
		{
			CoreUtilities.ValidateNotNull(workbook, "workbook");

			this.Workbook = workbook;

			_providers = new List<WorkbookSerializationProviderBase>();
			// Listed first, these two get the first chance to name a load format, ahead of the tab
			// and comma text providers.
			_providers.Add(new IGExcelSerializationProvider());
			_providers.Add(new BIFF8SerializationProvider());
			_providers.Add(new TSVWorkbookSerializationProvider());
			_providers.Add(new CSVWorkbookSerializationProvider());
		}

		#endregion // Constructor

		#region Properties

		public Workbook Workbook { get; private set; }

		#endregion // Properties

		#region Methods

		#region CopyToClipboard

		internal bool CopyToClipboard()
		{
			// Null means the helper created no object or a Copying handler cancelled.
			IDataObject dataObject = this.CreateDataObject(isDragDrop: false);

			if (dataObject == null)
				return false;

			try
			{
				return ClipboardHelper.SetDataObject(dataObject, true); 
			}
			catch (Exception ex)
			{
				this.RaiseSerializationError(isLoading: false, exception: ex);
				return false;
			}
		}

		#endregion // CopyToClipboard

		#region HasAnyPasteFormat

		/// <summary>
		/// Returns true if any of six text or workbook formats is present, and a null object gives
		/// false without being touched.
		/// </summary>
		internal static bool HasAnyPasteFormat(IDataObject dataObject)
		{
			return dataObject != null && 
				(dataObject.GetDataPresent(DataFormats.Text) ||
				 dataObject.GetDataPresent(DataFormats.UnicodeText) ||
				 dataObject.GetDataPresent(DataFormats.StringFormat) ||
				 dataObject.GetDataPresent(DataFormats.CommaSeparatedValue) ||
				 dataObject.GetDataPresent("IGExcel") ||
				 dataObject.GetDataPresent("BIFF8"));
		}

		#endregion // HasAnyPasteFormat

		#region PerformPaste

		internal bool PerformPaste(WorkbookSerializationLoadOptions loadOptions)
		{
			IDataObject dataObject = null;

			try
			{
				dataObject = ClipboardHelper.GetDataObject();
			}
			catch (Exception ex)
			{
				this.RaiseSerializationError(isLoading: true, exception: ex);
				return false;
			}

			return this.PerformPaste(loadOptions, dataObject);
		}

		/// <summary>
		/// A non-null target cell only marks the paste as drag-drop for handlers, and the cell is
		/// not otherwise used here.
		/// </summary>
		internal bool PerformPaste(WorkbookSerializationLoadOptions loadOptions, IDataObject dataObject, WorksheetCell dragDropTargetCell = null)
		{
			bool isDragDrop = dragDropTargetCell != null;
			if (dataObject == null)
				return false;

			// Find the preferred format to load the data object contents
			WorkbookDataObjectLoadContext context = new WorkbookDataObjectLoadContext(this.Workbook, dataObject, loadOptions);
			string preferredLoadFormat = this.GetPreferredLoadFormat(context);
			if (string.IsNullOrEmpty(preferredLoadFormat))
				return false;

			context.Format = preferredLoadFormat;

			// Raise the Pasting event
			var handler = this.Pasting;
			if (handler != null)
			{
				WorkbookDataObjectPastingEventArgs args = new WorkbookDataObjectPastingEventArgs(dataObject, preferredLoadFormat, isDragDrop);
				handler(this, args);

				if (args.Cancel)
					return false;

				if (args.DataObject == null)
					return false;

				dataObject = args.DataObject;
				context.DataObject = dataObject;

				// Whatever the handler left in FormatToApply is used, so switching it to a
				// comma-separated format can change which provider loads below.
				preferredLoadFormat = args.FormatToApply;
				context.Format = preferredLoadFormat;
			}

			// Checked again because a handler may have set the format to empty, or to one the data
			// object does not hold.
			if (string.IsNullOrWhiteSpace(preferredLoadFormat) ||
				!context.GetDataPresent(preferredLoadFormat))
			{
				return false;
			}

			// The lookup goes by load formats, so the loading provider may differ from the one
			// that proposed the format.
			WorkbookSerializationProviderBase provider = this.GetProvider(preferredLoadFormat, isLoading: true);
			if (provider == null)
				return false;

			try
			{
				return provider.Load(context);
			}
			catch (Exception ex)
			{
				this.RaiseSerializationError(isLoading: true, exception: ex);
				return false;
			}
		}

		#endregion // PerformPaste

		#region Private

		#region CreateDataObject

		private IDataObject CreateDataObject(bool isDragDrop)
		{
			IDataObject dataObject = ClipboardHelper.CreateDataObject();
			if (dataObject == null)
				return null;

			WorkbookDataObjectSaveContext context;
			try
			{
				// The callback goes through ShouldAddFormat so SettingData handlers can drop
				// formats, and the context caches each answer.
				context = new WorkbookDataObjectSaveContext(this.Workbook, dataObject, (format) => this.ShouldAddFormat(dataObject, format));
			}
			catch (Exception ex)
			{
				this.RaiseSerializationError(isLoading: true, exception: ex);
				return null;
			}

			// Every provider with save formats writes into the same data object, so one copy
			// carries all formats at once, and exceptions from Save are not caught here.
			foreach (WorkbookSerializationProviderBase provider in _providers)
			{
				if (provider.SupportedSaveFormats.Count > 0)
					provider.Save(context);
			}

			var handler = this.Copying;
			if (handler != null)
			{
				WorkbookDataObjectCopyingEventArgs args = new WorkbookDataObjectCopyingEventArgs(dataObject, isDragDrop);
				handler(this, args);

				// Cancelling discards the filled object, so nothing reaches the clipboard.
				if (args.Cancel)
					return null;
			}

			return dataObject;
		}

		#endregion // CreateDataObject

		#region GetPreferredLoadFormat

		private string GetPreferredLoadFormat(WorkbookDataObjectLoadContext context)
		{
			foreach (WorkbookSerializationProviderBase provider in _providers)
			{
				// The first non-null answer wins, so an empty string from an earlier provider also
				// stops the search and then makes PerformPaste return false.
				var preferredLoadFormat = provider.GetPreferredLoadFormat(context);
				if (preferredLoadFormat != null)
					return preferredLoadFormat;
			}

			return null;
		}

		#endregion // GetPreferredLoadFormat

		#region GetProvider

		private WorkbookSerializationProviderBase GetProvider(string format, bool isLoading)
		{
			foreach (WorkbookSerializationProviderBase provider in _providers)
			{
				IList<string> supportedFormats = isLoading ? provider.SupportedLoadFormats : provider.SupportedSaveFormats;

				if (supportedFormats.Contains(format))
					return provider;
			}

			return null;
		}

		#endregion // GetProvider

		#region RaiseSerializationError

		/// <summary>
		/// With no Error subscriber the exception is dropped, and callers still return false.
		/// </summary>
		private void RaiseSerializationError(bool isLoading, Exception exception)
		{
			var handler = this.Error;
			if (handler != null)
			{
				WorkbookSerializationErrorEventArgs args = new WorkbookSerializationErrorEventArgs(isLoading, exception);
				handler(this, args);
			}
		}

		#endregion // RaiseSerializationError

		#region ShouldAddFormat

		private bool ShouldAddFormat(IDataObject dataObject, string clipboardFormat)
		{
			var handler = this.SettingData;
			if (handler != null)
			{
				WorkbookDataObjectSettingDataEventArgs args = new WorkbookDataObjectSettingDataEventArgs(dataObject, clipboardFormat, false);
				handler(this, args);

				// Any handler setting Cancel removes the format, and with no handlers every format
				// is kept.
				return !args.Cancel;
			}

			return true;
		} 

		#endregion // ShouldAddFormat

		#endregion // Private

		#endregion // Methods

		#region Events

		internal event EventHandler<WorkbookDataObjectSettingDataEventArgs> SettingData;
		internal event EventHandler<WorkbookDataObjectPastingEventArgs> Pasting;
		internal event EventHandler<WorkbookDataObjectCopyingEventArgs> Copying;
		internal event EventHandler<WorkbookSerializationErrorEventArgs> Error;

		#endregion // Events
	}
}
