/*
 * Writes the workbook selection as tab-separated text and declares the tab as its only load
 * delimiter, and hands three plain-text clipboard formats to its base class.
 */
using System.Windows;
using System.IO;
using System.Text;

namespace Synetors.Controls.Grids.Primitives
{
	internal class TSVWorkbookSerializationProvider : PlainTextWorkbookSerializationProvider
	{
		#region Constructor

		internal TSVWorkbookSerializationProvider()
			: base(new string[] { DataFormats.UnicodeText, DataFormats.Text, DataFormats.StringFormat })
		{
		}

		#endregion // Constructor

		#region Base class overrides

		#region LoadDelimiters
		public override char[] LoadDelimiters { get { return new char[] { '\t' }; } }
		#endregion // LoadDelimiters

		#region Save
		public override void Save(WorkbookDataObjectSaveContext context)
		{
			StringBuilder stringBuilder = new StringBuilder();

			using (StringWriter writer = new StringWriter(stringBuilder))
			{
				// Tab separates fields, and double quote is passed to the base writer as the quote
				// character.
				this.Save(context, writer, '\t', '"');
			}

			string data = stringBuilder.ToString();
			// The same string is stored under each supported save format, so a reader asking for
			// any of them gets identical text.
			foreach (string format in this.SupportedSaveFormats)
			{
				context.AddData(format, data);
			}
		}

		#endregion // Save

		#endregion // Base class overrides
	}
}
