using System;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
	/// A part manager that manages the activeX binary.
	/// </summary>
	internal sealed class ObjectModelActiveXBinaryPartManager : ActiveXBinaryPartManager
	{
		#region Private Constructor

		private ObjectModelActiveXBinaryPartManager()
		{

		}
		#endregion // Private Constructor

		#region Public Methods

		/// <summary>
		/// Loads a part.
		/// </summary>
		public override WorkItem<object> Load()
		{
			// The binary part is kept as raw bytes, read to the end of the stream, and never
			// interpreted.
			return WorkItem.FromResult<object>(new BinaryData(Utilities.StreamToArray(this.PartStream)));
		}

		/// <summary>
		/// Saves a part.
		/// </summary>
		/// <param name="context">Some arbitrary context that is passed from the caller, represneting an already loaded part. This will differ per part manager implmentation.</param>
		public override WorkItem Save(object context)
		{
			BinaryData binaryData = context as BinaryData;
			if (binaryData == null)
			{
				// Any context that is not BinaryData writes nothing.
				return null;
			}

			// The saved bytes are written back unchanged, so the part is a byte-for-byte copy of
			// what was loaded.
			this.PartStream.Write(binaryData.Buffer, 0, binaryData.Buffer.Length);
			return null;
		}

		#endregion // Public Methods

		#region Public Properties

		#region ExcelDocumentManager

		/// <summary>
		/// Gets an instance of <see cref="ObjectModelExcelDocumentManager"/>
		/// </summary>
		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get
			{
				return GetExcelDocumentManager(this);
			}
		}
		#endregion //ExcelDocumentManager

		#endregion // Public Properties

		#region Private/Internal Methods

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}


		#endregion // Private/Internal Methods

		#region Public Fields

		/// <summary>
		/// An instance of <see cref="ObjectModelActiveXBinaryPartManager"/>
		/// </summary>
		public static readonly ObjectModelActiveXBinaryPartManager Instance = new ObjectModelActiveXBinaryPartManager();

		#endregion
	}
}
