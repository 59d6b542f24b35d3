using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BRASATEC.Data.Conjoint;
using ChoiceTaskListItem = BRASATEC.Data.CBC.CBCData.ChoiceTaskListItem;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// A choice task data file with two files - one for designs and another for responses.
	/// </summary>
	public class DualCSVChoiceFile : ICBCDataFile, IDisposable
	{
		private ConjointDesign design = new ConjointDesign();
		private RespondentFile filResponses = null;
		private String strDesignFile = String.Empty;
		private String strResponseFile = String.Empty;
		private ChoiceTaskResponseType   enumResponseType = ChoiceTaskResponseType.PerConcept;
		private ChoiceTaskNoneOption enumNoneType;
		private Boolean bDesignNasNoneOption;

		private DualCSVChoiceFile() { }

		~DualCSVChoiceFile()
		{
			Close();
		}

		/// <summary>
		/// Builds a reader over a design file and a response file. The none option is resolved
		/// before any respondent is read: a per-concept reader whose design already holds an
		/// all-zero concept is forced to Present, and dual none responses are rejected when the
		/// response type is per-concept or the design has its own none concept.
		/// </summary>
		public static DualCSVChoiceFile Open( string strDesignFile, string strResponseFile, ChoiceTaskResponseType enumResponseType, ChoiceTaskNoneOption enumNoneType, CultureInfo locale )
		{
			// Setup
			DualCSVChoiceFile fil = new DualCSVChoiceFile();

			// Determine whether the design file has a none option.
			fil.strDesignFile = strDesignFile;
			// This is checked before the full design load. DesignHasNoneOption returns false
			// rather than throwing, so a missing or unreadable file only fails at DesignFile.Open
			// below.
			fil.bDesignNasNoneOption = DualCSVChoiceFile.DesignHasNoneOption( fil.strDesignFile, locale );

			// Load the design file.
			using( DesignFile filDesign = DesignFile.Open( strDesignFile, locale ) )
			{
				ConjointDesignVersion vrs = null;
				// Every version is held in memory so that each respondent can be matched to its
				// version number later.
				while( filDesign.ReadNextVersion( out vrs ) )
				{
					fil.design.AddVersion( vrs );
				}// end loop on versions
			}// end block

			// Open the rest of the files.
			fil.strResponseFile = strResponseFile;
			fil.filResponses = RespondentFile.Open( strResponseFile, locale );
			fil.enumResponseType = enumResponseType;
			fil.enumNoneType = enumNoneType;
			// With per-concept responses, a design that has an all-zero concept counts that
			// concept as the none option. The response count then comes from the design alone,
			// with no column added per task.
			if( fil.enumResponseType == ChoiceTaskResponseType.PerConcept &&    // The none option is automatically added when using the constant sum response type.
				fil.bDesignNasNoneOption )
			{
				fil.enumNoneType = ChoiceTaskNoneOption.Present;
			}
			// The Present override above does not change an explicit DualResponse setting, so this
			// check still applies when the design has no none concept.
			if( fil.enumResponseType == ChoiceTaskResponseType.PerConcept &&
				fil.enumNoneType == ChoiceTaskNoneOption.DualResponse )
			{
				throw new System.Exception( "Dual none responses cannot be used with per-concept (constant sum) responses." );
			}
			if( fil.bDesignNasNoneOption &&
				fil.enumNoneType == ChoiceTaskNoneOption.DualResponse )
			{
				throw new System.Exception( "Dual none responses cannot be used with none concepts in the design." );
			}

			// Finished. Assume ownership and return.
			return fil;

		}// end Open()

		/// <summary>
		/// Safe to call more than once. The finalizer, Dispose and the error path in
		/// ReadNextRespondent all call it.
		/// </summary>
		public void Close()
		{
			if( this.filResponses != null )
			{
				filResponses.Close();
				this.filResponses = null;
			}
		}// end Close()

		/// <summary>
		/// Only rewinds the response file. The design stays as it was loaded in Open.
		/// </summary>
		public void SeekToBegin()
		{
			filResponses.SeekToBegin();
		}

		/// <summary>
		/// Returns false at the end of the response file. On any error the response file is closed,
		/// so the reader cannot be used again without being reopened. The error is rethrown with
		/// the file name and the inner message; the inner exception object is not kept.
		/// </summary>
		public bool ReadNextRespondent( out CBCRespondent resp )
		{
			resp = null;

			// Verify that the file has been opened.
			if( filResponses == null )
			{
				throw new System.Exception( "The file has not been opened." );
			}

			try
			{
				// Read the data line.
				String strRespondent = String.Empty;
				int iVersion = 0;
				double[] adResponses = null;
				if( !filResponses.ReadNextRespondent( out strRespondent, out iVersion, out adResponses ) )
				{
					return false;
				}

				// Look up the design.
				ConjointDesignVersion vrs = design[ iVersion ];
				if( vrs == null )
				{
					throw new Exception( String.Format( "Respondent {0} has an invalid version ({1}).", strRespondent, iVersion ) );
				}

				// Build the respondent.
				resp = new CBCRespondent();
				resp.ID = strRespondent;
				int iNumTasks = vrs.NumTasks;
				switch( enumResponseType )
				{
					
					// Per task there is one column holding the 1-based index of the chosen option,
					// plus one dual-none column when that option is on. For example, 3 tasks with
					// dual none need 6 columns, in the order choice, dual, choice, dual, choice,
					// dual.
					case ChoiceTaskResponseType.PerTask:
						{
							// Verify that there is a response for each task.
							int iNumResponses = iNumTasks;
							if( enumNoneType == ChoiceTaskNoneOption.DualResponse )
							{
								iNumResponses *= 2;
							}
							if( adResponses.Length != iNumResponses )
							{
								if( enumNoneType == ChoiceTaskNoneOption.DualResponse )
								{
									throw new System.Exception( String.Format( "The number of responses ({0}) should be twice the number of tasks ({1}) (task response and dual none response).", adResponses.Length, iNumTasks ) );
								}
								throw new System.Exception( String.Format( "The number of responses ({0}) should be equal to the number of tasks ({1}).", adResponses.Length, iNumTasks ) );
							}

							// Build the respondent by going through each task and creating a choice task.
							int iResponse = 0;
							for( int iTask = 0; iTask < iNumTasks; iTask++ )
							{
								ConjointTask tsk = vrs[ iTask ];
								int iNumConcepts = tsk.NumConcepts;
								// When the none option is Present and the design has no none
								// concept, an extra final concept is added. Its attribute row is
								// left at zero, and choosing index NumConcepts+1 selects it.
								if( !bDesignNasNoneOption && enumNoneType == ChoiceTaskNoneOption.Present )
								{
									iNumConcepts += 1;
								}
								ChoiceTask chc = new ChoiceTask();
								chc.Concepts = new double[ iNumConcepts, tsk.NumAttributes ];
								for( int iConcept = 0; iConcept < tsk.NumConcepts; iConcept++ )
								{
									for( int iAtt = 0; iAtt < tsk.NumAttributes; iAtt++ )
									{
										chc[ iConcept, iAtt ] = tsk[ iConcept, iAtt ];
									}// end loop on attributes
								}// end loop on concepts
								double[] adTaskResps = new double[ iNumConcepts ];
								// Values below 1, such as 0 from an empty cell, leave every
								// response at zero, meaning no choice. Only values above the
								// option count raise an error. A fractional value is rounded by
								// Convert.ToInt32.
								if( adResponses[ iResponse ] >= 1.0 && adResponses[ iResponse ] <= iNumConcepts )
								{
									int iNewIndex = System.Convert.ToInt32( adResponses[ iResponse ] );
									adTaskResps[ iNewIndex - 1 ] = 1.0;
								}
								else if( adResponses[ iResponse ] > iNumConcepts )
								{
									throw new System.Exception( String.Format( "The response for task {0} ({1}) is greater than the number of concepts (plus any none option).", iTask + 1, adResponses[ iResponse ] ) );
								}
								iResponse++;
								chc.Responses = adTaskResps;
								if( enumNoneType == ChoiceTaskNoneOption.DualResponse )
								{
									// Dual-none codes must be 0, 1 or 2. Any other value is an
									// error for this respondent.
									switch( System.Convert.ToInt32( adResponses[ iResponse ] ) )
									{
									case 0:
										chc.DualResponseChoice = DualNoneResponse.Missing;
										break;
									case 1:
										chc.DualResponseChoice = DualNoneResponse.WouldChoose;
										break;
									case 2:
										chc.DualResponseChoice = DualNoneResponse.WouldNotChoose;
										break;
									default:
										throw new System.Exception( String.Format( "The dual-none response for task {0} ({1}) is not valid.", iTask + 1, adResponses[ iResponse ] ) );
									}// end switch
									iResponse++;
								}// end if
								resp.AddTask( chc );
							}// end loop on tasks
						}// end block
						break;

					// There is one column per option in every task, concatenated task by task, and
					// the values are copied through unchanged. For example, tasks with 3 and 4
					// concepts and an added none need 3+1+4+1 = 9 columns.
					case ChoiceTaskResponseType.PerConcept:
						{
							// Verify that there is a response for each concept.
							int iNumResponses = 0;
							foreach( ConjointTask tsk in vrs.Tasks )
							{
								iNumResponses += tsk.NumConcepts;
							}
							if( !bDesignNasNoneOption && enumNoneType == ChoiceTaskNoneOption.Present )
							{
								iNumResponses += iNumTasks; // Add a none option to each task.
							}
							if( adResponses.Length != iNumResponses )
							{
								throw new System.Exception( String.Format( "The number of responses ({0}) is not equal to the total number of concepts (including none) for all tasks ({1}).", adResponses.Length, iNumResponses ) );
							}

							// Build the respondent by going through each task and creating a choice task.
							int iResponse = 0;
							for( int iTask = 0; iTask < iNumTasks; iTask++ )
							{
								ConjointTask tsk = vrs[ iTask ];
								int iNumConcepts = tsk.NumConcepts;
								if( !bDesignNasNoneOption && enumNoneType == ChoiceTaskNoneOption.Present )
								{
									iNumConcepts += 1;
								}
								ChoiceTask chc = new ChoiceTask();
								chc.Concepts = new double[ iNumConcepts, tsk.NumAttributes ];
								for( int iConcept = 0; iConcept < tsk.NumConcepts; iConcept++ )
								{
									for( int iAtt = 0; iAtt < tsk.NumAttributes; iAtt++ )
									{
										chc[ iConcept, iAtt ] = tsk[ iConcept, iAtt ];
									}// end loop on attributes
								}// end loop on concepts
								double[] adTaskResps = new double[ iNumConcepts ];
								// Here iNumConcepts includes the added none option, so its column
								// is read as the last value of each task.
								for( int iConcept = 0; iConcept < iNumConcepts; iConcept++ )
								{
									adTaskResps[ iConcept ] = adResponses[ iResponse++ ];
								}
								chc.Responses = adTaskResps;
								resp.AddTask( chc );
							}// end loop on tasks
						}// end block
						break;

					case ChoiceTaskResponseType.PerContext:
						{
							throw new System.NotSupportedException( "Per-context responses are not supported." );
						}

					// Per task there are a best index, then a worst index, then an optional
					// dual-none code. For example, 4 tasks need 8 columns, or 12 with dual none.
					// Best is stored as +1 and worst as -1.
					case ChoiceTaskResponseType.BestWorst:
						{
							// Verify that there is a response for each task.
							int iNumResponses = iNumTasks * 2;
							if( enumNoneType == ChoiceTaskNoneOption.DualResponse )
							{
								iNumResponses = iNumTasks * 3;
							}
							if( adResponses.Length != iNumResponses )
							{
								if( enumNoneType == ChoiceTaskNoneOption.DualResponse )
								{
									throw new System.Exception( String.Format( "The number of responses ({0}) should be three times the number of tasks ({1}) (best and worst responses, plus a dual none response).", adResponses.Length, iNumTasks ) );
								}
								throw new System.Exception( String.Format( "The number of responses ({0}) should be twice the number of tasks ({1}) (best and worst responses).", adResponses.Length, iNumTasks ) );
							}

							// Build the respondent by going through each task and creating a choice task.
							int iResponse = 0;
							for( int iTask = 0; iTask < iNumTasks; iTask++ )
							{
								ConjointTask tsk = vrs[ iTask ];
								int iNumConcepts = tsk.NumConcepts;
								if( !bDesignNasNoneOption && enumNoneType == ChoiceTaskNoneOption.Present )
								{
									iNumConcepts += 1;
								}
								ChoiceTask chc = new ChoiceTask();
								chc.Concepts = new double[ iNumConcepts, tsk.NumAttributes ];
								for( int iConcept = 0; iConcept < tsk.NumConcepts; iConcept++ )
								{
									for( int iAtt = 0; iAtt < tsk.NumAttributes; iAtt++ )
									{
										chc[ iConcept, iAtt ] = tsk[ iConcept, iAtt ];
									}// end loop on attributes
								}// end loop on concepts
								double[] adTaskResps = new double[ iNumConcepts ];
								if( adResponses[ iResponse ] >= 1.0 && adResponses[ iResponse ] <= iNumConcepts )
								{
									int iNewIndex = System.Convert.ToInt32( adResponses[ iResponse ] );
									adTaskResps[ iNewIndex - 1 ] = 1.0;
								}
								else if( adResponses[ iResponse ] > iNumConcepts )
								{
									throw new System.Exception( String.Format( "The best response for task {0} ({1}) is greater than the number of concepts (plus any none option).", iTask + 1, adResponses[ iResponse ] ) );
								}
								iResponse++;
								// If best and worst name the same option, the worst value of -1
								// overwrites the best value of +1.
								if( adResponses[ iResponse ] >= 1.0 && adResponses[ iResponse ] <= iNumConcepts )
								{
									int iNewIndex = System.Convert.ToInt32( adResponses[ iResponse ] );
									adTaskResps[ iNewIndex - 1 ] = -1.0;
								}
								else if( adResponses[ iResponse ] > iNumConcepts )
								{
									throw new System.Exception( String.Format( "The worst response for task {0} ({1}) is greater than the number of concepts (plus any none option).", iTask + 1, adResponses[ iResponse ] ) );
								}
								iResponse++;
								chc.Responses = adTaskResps;
								if( enumNoneType == ChoiceTaskNoneOption.DualResponse )
								{
									switch( System.Convert.ToInt32( adResponses[ iResponse ] ) )
									{
									case 0:
										chc.DualResponseChoice = DualNoneResponse.Missing;
										break;
									case 1:
										chc.DualResponseChoice = DualNoneResponse.WouldChoose;
										break;
									case 2:
										chc.DualResponseChoice = DualNoneResponse.WouldNotChoose;
										break;
									default:
										throw new System.Exception( String.Format( "The dual-none response for task {0} ({1}) is not valid.", iTask + 1, adResponses[ iResponse ] ) );
									}// end switch
									iResponse++;
								}// end if
								resp.AddTask( chc );
							}// end loop on tasks
						}// end block
						break;

					default:
						throw new System.Exception( "Unknown response type" );

				}// end switch
			}
			catch( System.Exception ex )
			{
				Close();
				throw new System.Exception( String.Format( "Error in '{0}':\n{1}", this.strResponseFile, ex.Message ) );
			}

			// Finished.
			return resp != null;

		}// end ReadNextRespondent()

		/// <summary>
		/// Looks for a none concept: a concept in the first task of the first version whose
		/// attributes are all zero. Any read error, or a file that does not exist, gives false.
		/// </summary>
		public static Boolean DesignHasNoneOption( String strFile, CultureInfo locale )
		{
			try
			{
				if( File.Exists( strFile ) )
				{
					using( DesignFile fil = DesignFile.Open( strFile, locale ) )
					{
						ConjointDesignVersion vrs = null;
						if( fil.ReadNextVersion( out vrs ) )
						{
							ConjointTask tsk = vrs[ 0 ];
							for( int iConcept = 0; iConcept < tsk.NumConcepts; iConcept++ )
							{
								Boolean bConstantSum = true;
								for( int iAtt = 0; iAtt < tsk.NumAttributes; iAtt++ )
								{
									if( tsk[ iConcept, iAtt ] != 0.0 )
									{
										bConstantSum = false;
										break;
									}// end if
								}// end loop on attributes
								if( bConstantSum )
								{
									return true;
								}// end if none option found
							}// end loop on concepts
						}// end if succeeded
					}// end using the filDesign
				}// end if the design file exists
			}
			catch( System.Exception ) { }
			return false;
		}// end DesignHasNoneOption()

		/// <summary>
		/// Scans every version to get each attribute's highest level. An attribute whose values are
		/// all whole numbers of zero or more keeps effects coding. Any negative or fractional value
		/// switches it to Direct for good, with a level count of 0. The arrays are replaced only if
		/// at least one version is read.
		/// </summary>
		public static void BuildAttributeTable( String strDesignFile, CultureInfo locale, ref int[] aiNumLevels, ref AttributeCodingMethod[] aenumCodings, ref string[] astrAttLabels )
		{
			// Determine the number of attributes and the maximum level of each.
			using( DesignFile fil = DesignFile.Open( strDesignFile, locale ) )
			{
				// Despite its name, this flag is true once the arrays have been sized, which
				// happens on the first version.
				Boolean bFirst = false;
				if( fil.AttributeLabels.Length > 0 )
				{
					astrAttLabels = fil.AttributeLabels;
				}
				else
				{
					astrAttLabels = null;
				}

				// Read all the design versions.
				ConjointDesignVersion vrs = null;
				while( fil.ReadNextVersion( out vrs ) )
				{
					if( !bFirst )
					{
						int iNumAtts = fil.NumAttributes;
						aiNumLevels = new int[ iNumAtts ];
						aenumCodings = new AttributeCodingMethod[ iNumAtts ];
						for( int iAtt = 0; iAtt < iNumAtts; iAtt++ )
						{
							aenumCodings[ iAtt ] = AttributeCodingMethod.DefaultEffects;
						}
						bFirst = true;
					}
					foreach( ConjointTask tsk in vrs.Tasks )
					{
						foreach( ConjointConcept chc in tsk.Concepts )
						{
							for( int iAtt = 0; iAtt < chc.NumAttributes; iAtt++ )
							{
								if( aenumCodings[ iAtt ] != AttributeCodingMethod.Direct )
								{
									double dblValue = chc[ iAtt ];
									// For example, the values 1, 3 and 2 give 3 levels, while a
									// single 2.5 makes the attribute Direct.
									if( dblValue >= 0 && dblValue % 1 == 0 )
									{
										aiNumLevels[ iAtt ] = Math.Max( aiNumLevels[ iAtt ], System.Convert.ToInt32( dblValue ) );
									}
									else
									{
										aenumCodings[ iAtt ] = AttributeCodingMethod.Direct;
										aiNumLevels[ iAtt ] = 0;
									}
								}// end if this attribute hasn't been determined to not be an attribute yet
							}// end loop on attributes
						}// end loop on concepts
					}// end loop on tasks
				}// end loop on designs
			}// end using the filDesign

			// Check for the case where all levels are 1 and all codings are direct.
			Boolean bAllDirect = true;
			// If every attribute is still effects-coded with at most 1 level, the data carries no
			// level structure, so every attribute is coded Direct instead.
			for( int iAtt = 0; iAtt < aiNumLevels.Length && bAllDirect; iAtt++ )
			{
				if( aiNumLevels[ iAtt ] > 1 || aenumCodings[ iAtt ] != AttributeCodingMethod.DefaultEffects )
				{
					bAllDirect = false;
				}
			}
			if( bAllDirect )
			{
				for( int iAtt = 0; iAtt < aenumCodings.Length; iAtt++ )
				{
					aenumCodings[ iAtt ] = AttributeCodingMethod.Direct;
				}
			}

		}// end BuildAttributeTable()

		/// <summary>
		/// Makes one random, included task for each task position, up to the largest task count of
		/// any version. For example, versions with 10 and 12 tasks give Task1 to Task12.
		/// </summary>
		public static IEnumerable<ChoiceTaskListItem> BuildTaskList( String strDesignFile, CultureInfo locale )
		{
			List<ChoiceTaskListItem> tasks = new List<ChoiceTaskListItem>();

			using( DesignFile fil = DesignFile.Open( strDesignFile, locale ) )
			{
				int iMaxTasks = 0;
				ConjointDesignVersion vrs = null;
				while( fil.ReadNextVersion( out vrs ) )
				{
					iMaxTasks = Math.Max( iMaxTasks, vrs.NumTasks );
				}
				for( int iTask = 0; iTask < iMaxTasks; iTask++ )
				{
					tasks.Add( new ChoiceTaskListItem( String.Format( "Task{0}", iTask + 1 ), ChoiceTaskType.Random, true ) );
				}
			}// end using the filDesign

			// Finished.
			return tasks;

		}// end BuildTaskList()

		public void Dispose()
		{
			this.Close();
		}
	}
}
