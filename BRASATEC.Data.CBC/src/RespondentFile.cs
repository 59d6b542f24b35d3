using System;
using System.Globalization;
using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// A CSV file of choice-task respondents.  The first column of the file should be the
	/// respondent IDs.  Each additional column is the response of that respondent to a particular task.  The
	/// format for the response depends on whether the CBC data is constant sum, full profile, etc.
	/// 
	/// If the first line of the file contains no numbers, it is presumed to be the header line containing
	/// task names and will be read and discarded.
	/// </summary>
	public class RespondentFile : IDisposable
	{
		private CSVFileReader filData = null;
		private String strFileName = String.Empty;
		private CultureInfo cultLocale;

		private RespondentFile()
		{
		}

		~RespondentFile()
		{
			Close();
		}

		/// <summary>
		/// The header check runs here, so the first read returns the first respondent whether or
		/// not a header line is present.
		/// </summary>
		public static RespondentFile Open( String strFileName, CultureInfo locale )
		{
			RespondentFile fil = new RespondentFile();
			fil.strFileName = strFileName;
			fil.cultLocale = locale;
			fil.filData = CSVFileReader.Open( strFileName, locale );
			fil.ReadHeader();
			return fil;
		}
			
		public void Close()
		{
			if( this.filData != null )
			{
				this.filData.Close();
				this.filData = null;
			}
		}// end Close()
		
		/// <summary>
		/// Runs the header check again so that a header line is skipped after rewinding.
		/// </summary>
		public void SeekToBegin()
		{
			filData.SeekToBegin();
			ReadHeader();
		}

		/// <summary>
		/// Each row holds the ID, the version, then the responses. Empty cells become 0. A row with
		/// fewer than 2 tokens, or a version or value that does not parse, raises an error that
		/// names the file and line. A blank ID returns false, which ends reading just as end of
		/// file does.
		/// </summary>
		public bool ReadNextRespondent( out String strRespondent, out int iVersion, out double[] adResponses )
		{
			strRespondent = String.Empty;
			iVersion = -1;
			adResponses = null;

			// Verify that the file has been opened.
			if( filData == null )
			{
				throw new System.Exception( "The file has not been opened." );
			}

			try
			{
				// Read the data line.
				string[] astrTokens = filData.ReadLine();
				if( astrTokens == null ||
					astrTokens.Length == 0 )
				{
					return false;
				}

				// Set the respondent ID.
				int iToken = 0;
				strRespondent = astrTokens[ iToken++ ];

				// Read the version.
				iVersion = int.Parse( astrTokens[ iToken++ ] );

				// Copy the responses.
				adResponses = new double[ astrTokens.Length - 2 ];
				for( int iResponse = 0; iResponse < adResponses.Length; iResponse++ )
				{
					adResponses[ iResponse ] = 0;
					if( astrTokens[ iToken ].Trim().Length > 0 )
					{
						adResponses[ iResponse ] = double.Parse( astrTokens[ iToken ], cultLocale );
					}
					iToken++;
				}// end loop on tokens
				if( iToken != astrTokens.Length )
				{
					throw new System.Exception();
				}

			}
			catch( System.Exception ex )
			{
				throw new System.Exception( String.Format( "Error in '{0}' on line {1}:\n{2}", this.strFileName, this.filData.Line, ex.Message ) );
			}

			// Finished.
			return strRespondent.Length > 0;

		}// end ReadNextRespondent()

		/// <summary>
		/// A line counts as a header if any field fails to parse as a number; otherwise the reader
		/// rewinds so the line is read as data. An empty file is an error.
		/// </summary>
		private void ReadHeader()
		{
			try
			{
				var flds = filData.ReadLine();
				if( flds == null )
				{
					throw new System.Exception();
				}

				Boolean bHeaderLine = false;
				foreach( string fld in flds )
				{
					double value = 0;
					if( !Double.TryParse( fld, NumberStyles.Float | NumberStyles.AllowThousands, cultLocale, out value ) )
					{
						bHeaderLine = true;
						break;
					}
				}
				if( !bHeaderLine )
				{
					filData.SeekToBegin();
				}
			}
			catch
			{
				throw new System.Exception( "There was an error attempting to read the header line." );
			}
		}// end ReadHeader()

        public void Dispose()
        {
            this.Close();
        }
    }
}
