using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// A part manager that manages the xl/richData/richStyles part.
	/// </summary>
	internal sealed class ObjectModelRichStylesPartManager : RichStylesPartManager
	{

		#region Private Constructor

		private ObjectModelRichStylesPartManager()
		{

		}
		#endregion // Private Constructor

		#region Public Methods

		/// <summary>
		/// Loads a part.
		/// </summary>
		public override WorkItem<object> Load()
		{
			// The part is not parsed; it is kept as round-trip data so it can be written back
			// unchanged on save.
			return WorkItem.FromResult<object>(RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType));
		}

		/// <summary>
		/// Saves a part.
		/// </summary>
		/// <param name="context">Some arbitrary context that is passed from the caller, represneting an already loaded part. This will differ per part manager implmentation.</param>
		public override WorkItem Save(object context)
		{
			RoundTripControlData roundTripData = context as RoundTripControlData;
			if (roundTripData == null)
			{
				// Any context that is not round-trip data writes nothing.
				return null;
			}
			// No namespace definitions are passed, so only what the round-trip data holds is
			// written.
			return RoundTripDataPartManager.Save(roundTripData, this.ExcelDocumentManager, this.PartStream, false, new XmlNamespaceDefinitionBase[] { });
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
		/// An instance of <see cref="ObjectModelRichStylesPartManager"/>
		/// </summary>
		public static readonly ObjectModelRichStylesPartManager Instance = new ObjectModelRichStylesPartManager();

		#endregion
	}
}
