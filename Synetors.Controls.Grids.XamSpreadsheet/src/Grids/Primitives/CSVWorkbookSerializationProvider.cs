using System.IO;
using System.Text;
using System.Windows;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	#region CSVWorkbookSerializationProvider

	/// <summary>
	/// Load/Save CSV clipboard support
	/// </summary>
	internal class CSVWorkbookSerializationProvider : PlainTextWorkbookSerializationProvider
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the CSVWorkbookSerializationProvider
		/// </summary>
		internal CSVWorkbookSerializationProvider()
			: base(DataFormats.CommaSeparatedValue)
		{
		}
		#endregion // Constructor

		#region LoadDelimiters

		/// <summary>
		/// Gets an array of characters which is used when loading plain text.
		/// </summary>
		/// <value>The load delimiters.</value>
		public override char[] LoadDelimiters
		{
			// Only commas separate fields when CSV is loaded.
			get { return new char[] { ',' }; }
		}

		#endregion // LoadDelimiters

		#region Methods

		#region Overrides

            #region Save

		/// <summary>
		/// Saves a workbook as CSV file data
		/// </summary>
		/// <param name="context">Details during a save operation</param>
		public override void Save(WorkbookDataObjectSaveContext context)
		{
			MemoryStream data = new MemoryStream();
			// The writer is not disposed, because disposing it would close the stream handed to
			// the clipboard.
			StreamWriter sw = new StreamWriter(data, Encoding.UTF8);

			this.Save(context, sw, ',' );

			// Flush before rewinding, or buffered text would be missing from the stream.
			sw.Flush();

			// Rewinds the stream so consumers read from the start.
			data.Position = 0;
			context.AddData(DataFormats.CommaSeparatedValue, data);

		}

            #endregion // Save

		#endregion // Overrides

		#endregion // Methods
	}

	#endregion // CSVWorkbookSerializationProvider
}
