using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// A part manager that manages calcChain part.
	/// </summary>
	internal sealed class ObjectModelCalcChainPartManager : CalcChainPartManager
    {


		#region Private Constructor

		private ObjectModelCalcChainPartManager()
        {

        }
        #endregion // Private Constructor

		#region Protected Methods

        /// <summary>
        /// For object wtiting it does not make sense to write the calcChain. The Excel format does not require that the
        /// calcChain part is part of the xlsx file but we save a copy of the original one on read from the ECMA serialization.
        /// However, since the SaveAs functionality is at the document level we will not even copy this part from the
        /// original document and simply don't save it into the new document.
        /// </summary>
        /// <param name="context">null</param>
        protected override WorkItem SaveCore(object context)
        {
			// Nothing is written whatever the context is, so saved files never contain a
			// calculation chain.
			return null;
        }
        #endregion // Protected Methods

        #region Public Fields

        /// <summary>
        /// An instance of <see cref="ObjectModelCalcChainPartManager"/>
        /// </summary>
        public static readonly ObjectModelCalcChainPartManager Instance = new ObjectModelCalcChainPartManager();

        #endregion
    }
}
