using System;
using System.IO;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	#region BIFF8SerializationProvider

	/// <summary>
	/// Load/Save (BIFF) clipboard formats support
	/// </summary>
	internal class BIFF8SerializationProvider : ExcelWorkbookSerializationProvider
	{
        internal const string Format = "BIFF8";

		#region Constructor

		/// <summary>
		/// Creates a new instance of the BIFF8SerializationProvider
		/// </summary>
		internal BIFF8SerializationProvider()
            : base(new string[] { BIFF8SerializationProvider.Format }, null)
		{
		}

		#endregion // Constructor

		#region Overrides

            #region GetPreferredLoadFormat

        /// <summary>
        /// Gets the preferred load format.
        /// </summary>
        /// <param name="context">The workbook load context.</param>
        /// <returns>The FORMAT which the DataObject (context)'s Workbook prefers to load.</returns>
        public override string GetPreferredLoadFormat(WorkbookDataObjectLoadContext context)
        {
            // Ignore this request if we skipped over this clipboard provider.
            if (base.GetPreferredLoadFormat(context) == null)
            {
                return null;
            }

            // get the link
            string link = context.GetDataAsString("Link");
            // Without a link there is no address to check, so the base provider decides alone.
            if (string.IsNullOrEmpty(link))
            {
                return base.GetPreferredLoadFormat(context);
            }

            // Note: for now, we assume all the links in the list use the same reference style - this may or may not be valid.
            WorkbookFormat workbookReferenceStyle = WorkbookFormat.Excel2007;
            // a link is a list of comma delimited address
            string[] DDELinkArray = link.Split(new []{ ',' });
            foreach (string linkStr in DDELinkArray)
            {
                if (string.IsNullOrWhiteSpace(linkStr))
                {
                    continue;
                }

                string str = linkStr.Trim();

                // Note: For now using this method, I believe that in order to support R1C1 references, the calling method's
                // <R,C> need to be passed in and support provided.
                if (str.StartsWith("R", StringComparison.CurrentCultureIgnoreCase) ||
                    str.StartsWith("C", StringComparison.CurrentCultureIgnoreCase))
                {
                    int r1 = -1;
                    int r2 = -1;
                    short c1 = -1;
                    short c2 = -1;
                    Utilities.ParseR1C1RegionAddress(str, workbookReferenceStyle, null, 0, ref r1, ref c1, ref r2, ref c2);

                    // A region parsed in full counts only when both corners fit the legacy grid
                    // limits: rows 0 to 65535 and columns 0 to 255.
                    if ((r1 >= 0 && r1 < 65536) && 
                        (r2 >= 0 && r2 < 65536) &&
                        (c1 >= 0 && c1 < 256) &&
                        (c2 >= 0 && c2 < 256))
                    {
                        return base.GetPreferredLoadFormat(context);
                    }

                    // check for anything else which might be R1C1 normalized by Utilities.NormalizeReferenceStyleDuringLoad
                    if (str.StartsWith("R", StringComparison.CurrentCultureIgnoreCase))
                    {
                        int r_0 = 0;
                        int r_1 = 0;
                        bool ambiguous = false;
                        int index = 0;
                        if (!FormulaUtilities.FormulaParser.ParseRowAddressR1C1(str, 0, workbookReferenceStyle, ref r_0, ref ambiguous, ref index) || ambiguous)
                        {
                            continue;
                        }

                        // When the parser consumed the whole string, the link names a single row
                        // and the end row equals the start row.
                        if (str.Length == index)
                        {
                            // It is only 1 row reference
                            r_1 = r_0;
                        }
                        else
                        {
                            // See if the next delimiter is a colon, if it is parse the end row
                            if ((str.Length == index + 1) || // out of bounds
                                (str[index] != ':') || // wrong delimiter
                                !FormulaUtilities.FormulaParser.ParseRowAddressR1C1(str, index + 1, workbookReferenceStyle, ref r_1, ref ambiguous, ref index) || // failed to parse the row addresses
                                ambiguous)
                            {
                                // A trailing colon, a different delimiter or an unparsable or
                                // ambiguous end row rejects only this link, and the loop moves on
                                // to the next one.
                                continue;
                            }
                        }

                        if (r_0 < 0 || r_0 >= 65536 || r_1 < 0 || r_1 >= 65536)
                        {
                            continue;
                        }

                        return base.GetPreferredLoadFormat(context);
                    }
                    else if (str.StartsWith("C", StringComparison.CurrentCultureIgnoreCase))
                    {
                        short c_0 = 0;
                        short c_1 = 0;
                        bool ambiguous = false;
                        int index = 0;
                        if (!FormulaUtilities.FormulaParser.ParseColumnAddressR1C1(str, 0, workbookReferenceStyle, ref c_0, ref ambiguous, ref index) || ambiguous)
                        {
                            continue;
                        }

                        if (str.Length == index)
                        {
                            // It is only 1 column reference
                            c_1 = c_0;
                        }
                        else
                        {
                            // See if the next delimiter is a colon, if it is parse the end column
                            if ((str.Length == index + 1) || // out of bounds
                                (str[index] != ':') || // wrong delimiter
                                !FormulaUtilities.FormulaParser.ParseColumnAddressR1C1(str, index + 1, workbookReferenceStyle, ref c_1, ref ambiguous, ref index) || // failed to parse the column addresses
                                ambiguous)
                            {
                                continue;
                            }
                        }

                        // Whole-column references are accepted only within the legacy column limit.
                        if (c_0 < 0 || c_0 >= 256 || c_1 < 0 || c_1 >= 256)
                        {
                            continue;
                        }

                        return base.GetPreferredLoadFormat(context);
                    }
                }
            }

            // Ignore this request if the addresses were not in the range supported by BIFF8.
            return null;
        }

            #endregion // GetPreferredLoadFormat

		#region Load

		/// <summary>
		/// Loads a workbook from the Excel file data
		/// </summary>
		/// <param name="context">Details during a load operation</param>
		public override bool Load(WorkbookDataObjectLoadContext context)
		{
			// If this is a Load from BIFF8 file data, then we may permit Load from the Stream.
			if (context.GetDataPresent(BIFF8SerializationProvider.Format))
			{
				Stream data = context.GetData(BIFF8SerializationProvider.Format) as Stream;
				// A BIFF8 payload that is not a Stream is treated as unloadable rather than as an
				// error.
				if (data != null)
				{
					// BIFF permits anything to be loaded.
					Workbook wbSource = Workbook.Load(data);

					return this.LoadFromWorkbook(context, wbSource, true);
				}
			}

			return false;
		}

		#endregion // Load

		#region Save

		/// <summary>
		/// Saves a workbook in BIFF8 format
		/// </summary>
		/// <param name="context">Details during a save operation</param>
		public override void Save(WorkbookDataObjectSaveContext context)
		{
			// Writing BIFF8 to the clipboard is not supported; only loading is.
			throw new NotSupportedException();
		}

		#endregion // Save

		#endregion // Overrides
	}

	#endregion // BIFF8SerializationProvider
}
