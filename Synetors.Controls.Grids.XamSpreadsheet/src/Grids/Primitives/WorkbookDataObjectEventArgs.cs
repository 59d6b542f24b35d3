/*
 * Event argument types raised while copying to or pasting from a data object, plus one for
 * serialization failures. The three data-object kinds share a Cancel flag and a drag-drop flag,
 * and the manager reads Cancel after each handler returns to stop the operation. The pasting
 * arguments are writable, so a handler can substitute the data object or the format to load.
 */
using System;
using System.Windows;
namespace Synetors.Controls.Grids.Primitives
{
	internal abstract class WorkbookDataObjectEventArgs : EventArgs
	{
		#region Constructor

		internal WorkbookDataObjectEventArgs(bool isDragDrop)
		{
			this.IsDragDrop = isDragDrop;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Handlers set this to abort, and the raiser checks it only after all handlers have run.
		/// </summary>
		public bool Cancel { get; set; }
		public bool IsDragDrop { get; private set; }

		#endregion // Properties
	}

	internal class WorkbookDataObjectSettingDataEventArgs : WorkbookDataObjectEventArgs
	{
		#region Constructor

		/// <summary>
		/// Raised once per clipboard format before that format is written, and both arguments pass
		/// through a not-null check.
		/// </summary>
		internal WorkbookDataObjectSettingDataEventArgs(IDataObject dataObject, string format, bool isDragDrop)
			: base(isDragDrop)
		{
			CoreUtilities.ValidateNotNull(dataObject, "dataObject");
			CoreUtilities.ValidateNotNull(format, "format");

			this.DataObject = dataObject;
			this.Format = format;
		}

		#endregion // Constructor

		#region Properties

		public IDataObject DataObject { get; private set; }
		public string Format { get; private set; }

		#endregion // Properties
	}

	internal class WorkbookDataObjectCopyingEventArgs : WorkbookDataObjectEventArgs
	{
		#region Constructor

		internal WorkbookDataObjectCopyingEventArgs(IDataObject dataObject, bool isDragDrop)
			: base(isDragDrop)
		{
			CoreUtilities.ValidateNotNull(dataObject, "dataObject");

			this.DataObject = dataObject;
		}

		#endregion // Constructor

		#region Properties

		public IDataObject DataObject { get; private set; }

		#endregion // Properties
	}

	internal class WorkbookDataObjectPastingEventArgs : WorkbookDataObjectEventArgs
	{
		#region Member Variables
		private IDataObject _dataObject;
		private string _formatToApply;
		#endregion // Member Variables

		#region Constructor
		internal WorkbookDataObjectPastingEventArgs(IDataObject dataObject, string formatToApply, bool isDragDrop)
			: base(isDragDrop)
		{
			_dataObject = dataObject;
			_formatToApply = formatToApply;
		}
		#endregion // Constructor

		#region Properties
		public IDataObject DataObject
		{
			get { return _dataObject; }
			// Assigning the same reference does nothing, while a different null value throws, so
			// this setter never turns the data object into null.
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

		public string FormatToApply
		{
			get { return _formatToApply; }
			// No check is made here: a null or whitespace value makes the paste return false
			// later, when the manager tests the format.
			set { _formatToApply = value; }
		}
		#endregion // Properties
	}

	internal class WorkbookSerializationErrorEventArgs : EventArgs
	{
		#region Constructor

		/// <summary>
		/// The exception is stored as given, without a null check.
		/// </summary>
		internal WorkbookSerializationErrorEventArgs(bool isLoading, Exception exception)
		{
			this.IsLoading = isLoading;
			this.Exception = exception;
		}

		#endregion // Constructor

		#region Properties

		public Exception Exception { get; private set; }
		public bool IsLoading { get; private set; }

		#endregion // Properties
	}
}
