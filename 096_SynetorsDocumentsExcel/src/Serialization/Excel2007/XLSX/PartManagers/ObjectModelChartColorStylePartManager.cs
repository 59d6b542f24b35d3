using System;
using Synetors.Documents.Core;
using Synetors.Documents.Excel.Serialization.XLSX.ChartStyle;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// A part manager that manages the chart colorStyle part.
	/// </summary>
	internal sealed class ObjectModelChartColorStylePartManager : ChartColorStylePartManager
	{

		#region Private Constructor

		private ObjectModelChartColorStylePartManager()
		{

		}
		#endregion // Private Constructor

		#region Protected Properties

		/// <summary>
		/// Determines if the Xml declaration should be written when the part is saved.
		/// </summary>
		protected override bool ShouldWriteXmlDeclaration
		{
			get
			{
				// The color style part is saved without an XML declaration.
				return false;
			}
		}

		#endregion // Protected Properties

		#region Public Methods

		/// <summary>
		/// Loads a part.
		/// </summary>
		public override WorkItem<object> Load()
		{
			// On load the part is kept as raw bytes and not parsed into a CT_ColorStyle.
			return WorkItem.FromResult<object>(new BinaryData(Utilities.StreamToArray(this.PartStream)));
		}

		/// <summary>
		/// Saves a part.
		/// </summary>
		/// <param name="context">Some arbitrary context that is passed from the caller, represneting an already loaded part. This will differ per part manager implmentation.</param>
		public override WorkItem Save(object context)
		{
			CT_ColorStyle colorStyle = context as CT_ColorStyle;
			if (colorStyle != null)
			{
				// A parsed color style goes through the base save, which calls SaveCore to write
				// the XML.
				return base.Save(context);
			}

			Excel2007ChartData chartData = context as Excel2007ChartData;
			if (chartData == null)
			{
				return null;
			}

			
			// Chart data without a color style gives an empty write; otherwise its raw bytes are
			// written back unchanged.
			if (chartData.ColorStyle != null)
			{
				this.PartStream.Write(chartData.ColorStyle.Item2.Buffer, 0, chartData.ColorStyle.Item2.Buffer.Length);
			}

			return null;
		}

		/// <summary>
		/// Performs the save without specifying the parts that were already written
		/// </summary>
		/// <param name="context">Some arbitrary context that is passed from the caller, represneting an already loaded part. This will differ per part manager implmentation.</param>
		protected override WorkItem SaveCore(object context)
		{
			CT_ColorStyle colorStyle = context as CT_ColorStyle;
			if (colorStyle != null)
			{
				// The root element is written in the chartStyle colorStyle namespace.
				colorStyle.Save(this, this.ExcelDocumentManager.SaveManager, this.XmlWriteManager, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/colorStyle");
			}
			return null;
		}


        #endregion //public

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

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}


		#endregion // Private/Internal Methods

		#region Public Fields

		/// <summary>
		/// An instance of <see cref="ObjectModelChartColorStylePartManager"/>
		/// </summary>
		public static readonly ObjectModelChartColorStylePartManager Instance = new ObjectModelChartColorStylePartManager();

		#endregion
	}
}
