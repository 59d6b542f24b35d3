/*
 * Writes an ACBC estimation build file as a series of tagged sections behind a 32-byte header
 * whose uint slots hold the section offsets. Create opens the file and writes the header, the
 * PROJDATA attribute model and the optional ENGNDATA settings. AddRespondent then appends each
 * respondent under RESPDATA and remembers its offset and ID. EndBuild patches the RESPDATA length
 * and count, appends the RESPOFST offset table and the RESPDTID ID list, fills the screener byte,
 * closes the file and may run the deficiency test. GetReport summarises the counters afterwards.
 * Calls must follow this order, because each step seeks back into bytes written earlier.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.ACBC
{
	public class ACBCBuildFileWriter : IDisposable
	{
        /// <summary>
        /// Open from Create until Close; Close sets it to null, so no write method can be used
        /// afterwards.
        /// </summary>
        BinaryWriter writer;

        /// <summary>
        /// Kept so EndBuild can hand the finished file to the deficiency test and GetReport can
        /// name it.
        /// </summary>
        string strFileName = String.Empty;

		IAttributeModel AttributeModel;
		/// <summary>
		/// Holds one entry per attribute and is indexed by attribute number in WriteProjectData and
		/// EndBuild, so it needs at least AttributeCount entries.
		/// </summary>
		List<OmittedLevelOption> lstOmissions = new List<OmittedLevelOption>();
		int iSummedAttribute = -1;
        /// <summary>
        /// Starts from the Create argument and may be switched on by the first respondent. EndBuild
        /// writes it into the reserved PROJDATA byte and counts it as one extra variable.
        /// </summary>
        bool bScreenerParameter;
        VariableCodingMethod enumCoding = VariableCodingMethod.Binary;
		double dBYOLevelTaskWeight = 1.0;
		List<int> lstBYOExcludedAtts;

		/// <summary>
		/// Holds the stream position of each written respondent's record, parallel to
		/// lstRespondentIDs; EndBuild writes these positions as RESPOFST.
		/// </summary>
		List<uint> lstRespondentOffsets = new List<uint>();
		List<string> lstRespondentIDs = new List<string>();
		EstimationMethod enumEngine;
        byte[] abytEngineSettings;
		/// <summary>
		/// Start of the RESPDATA tag, set when the first respondent is added; EndBuild derives the
		/// section length from it.
		/// </summary>
		uint uiRespondentDataOffset;
		int iRespondentsWritten = 0;
		/// <summary>
		/// Sum of the task counts over all written respondents.
		/// </summary>
		int iExpandedTasksWritten = 0;

        /// <summary>
        /// Position of the one-byte screener flag inside PROJDATA, recorded by WriteProjectData and
        /// overwritten by EndBuild.
        /// </summary>
        int iScreenerParameterOffset;
        /// <summary>
        /// Set only by EndBuild when the deficiency test runs, and read by GetReport.
        /// </summary>
        bool bDeficient = false;

        /// <summary>
        /// Private, so instances come only from Create, which opens the file and writes the leading
        /// sections.
        /// </summary>
        private ACBCBuildFileWriter() { }

		/// <summary>
		/// The finalizer closes the writer if the caller never called Close or Dispose.
		/// </summary>
		~ACBCBuildFileWriter() { Close(); }


        /// <summary>
        /// Indicates the result of the EndBuild method.
        /// </summary>
        public enum BuildResult
        {
            /// <summary>
            /// The build was successful.
            /// </summary>
            Success,

            /// <summary>
            /// The build was canceled.
            /// </summary>
            Canceled,

            /// <summary>
            /// The build was completed but with warnings.
            /// </summary>
            Warn,

            /// <summary>
            /// The build could not be completed due to an error.
            /// </summary>
            Error
        }


		/// <summary>
		/// Fields are assigned before the three writes because WriteProjectData reads the attribute
		/// model, the omissions and the summed attribute. The file is created with a 128 MiB buffer
		/// and the random-access hint, because header offsets are later patched by seeking back.
		/// </summary>
		public static ACBCBuildFileWriter Create(string strFile, IAttributeModel modelinfo, IEnumerable<OmittedLevelOption> omissions, int iSummedAttribute, 
					IEnumerable<int> byoexcludedattributes, double dBYOLevelTaskWeight, bool bScreenerTasksPresent, EstimationMethod estmethod, byte[] abytEngineSettings)
		{
			var builder = new ACBCBuildFileWriter();
            builder.strFileName = strFile;
			builder.writer = new BinaryWriter(File.Create(strFile, 134217728, FileOptions.RandomAccess));
			builder.AttributeModel = modelinfo;
			builder.lstOmissions = omissions.ToList();
            //Since omitted options have no impact on pure Monotone Regression, we convert them to not omitted. 
            //If this isn't done, the deficiency test will fail.
            if (estmethod == EstimationMethod.MonotoneRegression) {
                for (int i = 0; i < builder.lstOmissions.Count; i++) {
                    if (builder.lstOmissions[i] == OmittedLevelOption.WorstLevelsOmitted) builder.lstOmissions[i] = OmittedLevelOption.LevelsOmitted;
                }
            }
			builder.iSummedAttribute = iSummedAttribute;
			// Monotone regression uses full-profile coding and every other engine uses binary
			// coding; EndBuild counts variables under this same coding.
			if (estmethod == EstimationMethod.MonotoneRegression)
				builder.enumCoding = VariableCodingMethod.FullProfile;
			else
			{
				builder.enumCoding = VariableCodingMethod.Binary;
			}
			builder.lstBYOExcludedAtts = byoexcludedattributes.ToList();
			builder.dBYOLevelTaskWeight = dBYOLevelTaskWeight;
            builder.bScreenerParameter = bScreenerTasksPresent;
			builder.enumEngine = estmethod;
            builder.abytEngineSettings = abytEngineSettings;			

			builder.WriteFileHeader();
			builder.WriteProjectData();
            builder.WriteEngineSettings();

			return builder;
		}


		/// <summary>
		/// Returns true when the respondent was converted and written. Returns false when it had no
		/// eligible tasks or the conversion threw, and strResults then holds the reason. On
		/// success, anything ToBuildResp wrote into strResults is kept.
		/// </summary>
		public bool AddRespondent(Respondent resp, ref string strResults)
		{
			BuildRespondent buildresp;

			try
			{
                // A screener task in the first respondent written turns the flag on for the whole file
                // (while it is off, screener tasks are not coded); EndBuild writes the final value
                // into the byte reserved in PROJDATA.
                if (iRespondentsWritten == 0 && resp.Tasks.Any(t => t.Type == TaskType.Screener)) bScreenerParameter = true;

				// When no respondent has been written yet, RESPDATA is opened with its tag, a zero
				// length and a zero count (EndBuild patches both later), and the per-respondent
				// lists are cleared.
				if (iRespondentsWritten == 0)
				{
					uiRespondentDataOffset = Convert.ToUInt32(writer.BaseStream.Position);
					WriteSectionHeader("RESPDATA");
					writer.Write((int)0);
					writer.Write((int)0);

					lstRespondentOffsets.Clear();
					lstRespondentIDs.Clear();
				}

				// The shared bScreenerParameter is passed in, so every written respondent is
				// coded with the same flag value.
				buildresp = resp.ToBuildResp(AttributeModel, lstOmissions, enumCoding, iSummedAttribute,
					lstBYOExcludedAtts, dBYOLevelTaskWeight, bScreenerParameter, enumEngine, ref strResults);

				// Each record is an int running number from 1, followed by the body without an ID,
				// and the recorded offset points at that number. The number fills the four-byte
				// slot that the accessor Deserialize skips when the ID is excluded.
				if (buildresp.Tasks.Length > 0)
				{
					lstRespondentIDs.Add(buildresp.ID);
					lstRespondentOffsets.Add(Convert.ToUInt32(writer.BaseStream.Position));
					iExpandedTasksWritten += buildresp.Tasks.Length;
					writer.Write(++iRespondentsWritten);
					buildresp.Serialize(writer, false);
				}
				else
				{
					// A skipped respondent adds no offset, ID or count, so the running numbers
					// stay consecutive.
					strResults = String.Format("**Respondent '{0}' was skipped because there were no eligible tasks for estimation.", resp.ID);
					return false;
				}
			}
			catch (IndexOutOfRangeException)
			{
				// An index past an attribute's levels during conversion is reported as a level
				// missing from the current attribute model.
				strResults = "A level was encountered in the respondent which does not exist.  The attributes may have been changed after data was collected.";
				return false;
			}
			catch (Exception exc)
			{
				strResults = exc.Message;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Finishes the file and reports the totals through the ref arguments. Returns Error when
		/// no respondent or no task was written, or when any step throws (strResults then gets the
		/// message); otherwise returns Success.
		/// </summary>
		public BuildResult EndBuild(bool bRunDeficiencyTest, ref int iNumRespondentsBuilt, ref int iTotalTasks, ref int iNumVariables, ref string strResults)
		{
			var buildstatus = BuildResult.Success;

			try {
				// The RESPDATA length counts the bytes after its length field, which are the count
				// field plus all records. Example: a tag at 1000 and an end at 5016 give 5016 -
				// 1000 - 12 = 4004.
				uint i = Convert.ToUInt32(writer.BaseStream.Position) - uiRespondentDataOffset - 12;
				// Header slot 0x10 holds the RESPDATA offset; the section's length and count
				// follow its tag at offset+8 and offset+12.
				writer.Seek(0x10, SeekOrigin.Begin);
				writer.Write(uiRespondentDataOffset);
				writer.Seek(Convert.ToInt32(uiRespondentDataOffset + 8), SeekOrigin.Begin);
				writer.Write(i);
				writer.Write(iRespondentsWritten);
				writer.Seek(0, SeekOrigin.End);

				// RESPOFST has no length field. It holds one uint per written respondent, the same
				// number stored as the RESPDATA count, and its offset goes in header slot 0x18.
				uint uiRespondentOffsetsOffset = Convert.ToUInt32(writer.BaseStream.Position);
				WriteSectionHeader("RESPOFST");
				for (int j = 0; j < iRespondentsWritten; j++) writer.Write(lstRespondentOffsets[j]);
				writer.Seek(0x18, SeekOrigin.Begin);
				writer.Write(uiRespondentOffsetsOffset);
				writer.Seek(0, SeekOrigin.End);

				// RESPDTID lists each ID in write order as an int byte length followed by its
				// UTF-8 bytes; its offset goes in header slot 0x1C.
				uint uiRespondentIDsOffset = Convert.ToUInt32(writer.BaseStream.Position);
				WriteSectionHeader("RESPDTID");
				for (int j = 0; j < iRespondentsWritten; j++) Write(lstRespondentIDs[j]);
				writer.Seek(0x1C, SeekOrigin.Begin);
				writer.Write(uiRespondentIDsOffset);

                // The screener byte can only be filled now, because the first respondent may have
                // switched the flag on after PROJDATA was written.
                writer.Seek(iScreenerParameterOffset, SeekOrigin.Begin);
                writer.Write(bScreenerParameter ? (byte)1 : (byte)0);
				// The file is closed before the deficiency test, which receives the file name
				// rather than the writer.
				Close();

                // The test runs only when something was written and the caller asks for it;
                // otherwise bDeficient stays false.
                if ((iRespondentsWritten > 0) & (iExpandedTasksWritten > 0) & bRunDeficiencyTest) {
                    bDeficient = DeficiencyTest.Run(strFileName, AttributeModel.GetCodedParameterCount(enumCoding, false, false));
                }

				iNumRespondentsBuilt = iRespondentsWritten;
				iTotalTasks = iExpandedTasksWritten;
				// The variable count is the coded parameter count, plus one for each non-price,
				// unranked attribute with its worst levels omitted, plus one for the screener
				// flag. Example: 20 coded parameters, two such attributes and the flag on give 23.
				iNumVariables = AttributeModel.GetCodedParameterCount(enumCoding, false, false);
				for (int k = 0; k < AttributeModel.AttributeCount; k++)
				{
					if (AttributeModel.GetAttributeCodingMethod(k) != AttributeCodingMethod.PriceFunction)
					{
						if (AttributeModel.GetAttributeRankOrder(k) == AttributeRankOrder.None)
						{
							if (lstOmissions[k] == OmittedLevelOption.WorstLevelsOmitted)
								iNumVariables++;
						}
					}
				}
	            if (bScreenerParameter)
	            {
	                iNumVariables++;
	            }

				if (iRespondentsWritten == 0)
					buildstatus = BuildResult.Error;
				else if (iExpandedTasksWritten == 0)
					buildstatus = BuildResult.Error;
			}
			catch (Exception exc)
			{
				strResults = exc.Message;
				buildstatus = BuildResult.Error;
			}

			return buildstatus;
		}


		/// <summary>
		/// Picks a message from the counters, so it reflects the data only after respondents were
		/// added. The deficiency warning appears only if EndBuild ran the test.
		/// </summary>
		public void GetReport(IReportGrid reportgrid)
		{
			if ((iRespondentsWritten > 0) && (iExpandedTasksWritten > 0))
			{
				reportgrid.Write(String.Format("Build includes {0} respondents.", iRespondentsWritten));
				reportgrid.LineFeed(2);

                if (bDeficient)
                {
                    reportgrid.Write("**Warning: The design is deficient and will not converge.  Please check the model before continuing.");
                    reportgrid.LineFeed(2);
                }

				// Example: 300 expanded tasks over 20 respondents report an average of 15.0 tasks
				// per respondent.
				double dAverageTasks = 0.0;
				if (iRespondentsWritten > 0)
					dAverageTasks = (double)iExpandedTasksWritten / (double)iRespondentsWritten;
				reportgrid.Write(String.Format("There are {0} expanded tasks in total, or an average of {1:F1} tasks per respondent.", iExpandedTasksWritten, dAverageTasks));
				reportgrid.LineFeed(1);
				reportgrid.Write(String.Format("The build file '{0}' was built successfully.", strFileName));
				reportgrid.LineFeed(1);
			}
			else if (iRespondentsWritten == 0)
			{
				reportgrid.Write("There were no qualified respondents.  The data file may be corrupt, or all respondents were disqualified using respondent filters.");
				reportgrid.LineFeed(1);
			}
			else if (iExpandedTasksWritten == 0)
			{
				reportgrid.Write("There were no tasks written for any of the respondents.  The data file may be corrupt, or all tasks were excluded using task filters.");
				reportgrid.LineFeed(1);
			}
		}


		/// <summary>
		/// Safe to call repeatedly: the null check lets Dispose, the finalizer and EndBuild all
		/// call it.
		/// </summary>
		public void Close()
		{
			if (writer != null)
			{
				writer.Close();
				writer = null;
			}
		}


		public void Dispose() { Close(); }

		/// <summary>
		/// Writes an int byte count followed by the UTF-8 bytes; labels and IDs are stored this way
		/// throughout the file.
		/// </summary>
		private void Write(string str)
		{
			byte[] buffer = Encoding.UTF8.GetBytes(str);
			writer.Write(buffer.Length);
			writer.Write(buffer);
		}

		/// <summary>
		/// Writes the tag's ASCII bytes with no length prefix. Each tag used is eight characters,
		/// which the offset+8 and -12 arithmetic relies on.
		/// </summary>
		private void WriteSectionHeader(string str)
		{
			byte[] buffer = Encoding.ASCII.GetBytes(str);
			writer.Write(buffer);
		}


		/// <summary>
		/// Header layout: eight tag bytes and a fixed uint constant, then five uint slots at 12,
		/// 16, 20, 24 and 28 for the PROJDATA, RESPDATA, ENGNDATA, RESPOFST and RESPDTID offsets.
		/// Each slot stays zero until its section exists.
		/// </summary>
		private void WriteFileHeader()
		{
			WriteSectionHeader("ACBCBILD");
			writer.Write((uint)0x00010100);
			writer.Write((uint)0);
			writer.Write((uint)0);
			writer.Write((uint)0);
			writer.Write((uint)0);
			writer.Write((uint)0);
		}

		/// <summary>
		/// For each attribute, writes its label, then its rank order, coding method and omission as
		/// Int16 codes, then each level's label and value. After the attributes come the
		/// interaction pairs, the reserved screener byte and the summed attribute index.
		/// </summary>
		private void WriteProjectData()
		{
			uint uiProjectOffset = Convert.ToUInt32(writer.BaseStream.Position);
			uint i;

			WriteSectionHeader("PROJDATA");
			writer.Write((uint)0);
			// Counts and codes are written as Int16, so Convert.ToInt16 throws an
			// OverflowException for values above 32767.
			writer.Write(Convert.ToInt16(AttributeModel.AttributeCount));

			for (int i1 = 0; i1 < AttributeModel.AttributeCount; i1++)
			{
				Write(AttributeModel.GetAttributeLabel(i1));
				switch (AttributeModel.GetAttributeRankOrder(i1))
				{
					case AttributeRankOrder.None:
						writer.Write(Convert.ToInt16(0));
						break;
					case AttributeRankOrder.ReverseAscending:
						writer.Write(Convert.ToInt16(1));
						break;
					case AttributeRankOrder.Descending:
						writer.Write(Convert.ToInt16(2));
						break;
				}
				switch (AttributeModel.GetAttributeCodingMethod(i1))
				{
					case AttributeCodingMethod.CategoricalVariable:
						writer.Write((Int16)0);
						break;
					case AttributeCodingMethod.NumericVariable:
						writer.Write((Int16)1);
						break;
					case AttributeCodingMethod.EffectsCode:
						writer.Write((Int16)2);
						break;
					case AttributeCodingMethod.PriceFunction:
						writer.Write((Int16)3);
						break;
					case AttributeCodingMethod.Interaction:
						writer.Write((Int16)4);
						break;
					case AttributeCodingMethod.ALTSpecificConstant:
						writer.Write((Int16)5);
						break;
				}
				switch (lstOmissions[i1])
				{
					case OmittedLevelOption.NoLevelsOmitted:
						writer.Write((Int16)0);
						break;
					case OmittedLevelOption.LevelsOmitted:
						writer.Write((Int16)1);
						break;
					case OmittedLevelOption.WorstLevelsOmitted:
						writer.Write((Int16)2);
						break;
					case OmittedLevelOption.NotAvailableOmitted:
						writer.Write((Int16)3);
						break;
				}

				writer.Write(Convert.ToInt16(AttributeModel.GetAttributeLevelCount(i1)));
				for (int i2 = 0; i2 < AttributeModel.GetAttributeLevelCount(i1); i2++)
				{
					Write(AttributeModel.GetAttributeLevelLabel(i1, i2));
					writer.Write(AttributeModel.GetAttributeLevelValue(i1, i2, false));
				}
			}

			writer.Write(Convert.ToInt16(AttributeModel.InteractionCount));
			for (int i1 = 0; i1 < AttributeModel.InteractionCount; i1++)
			{
				int iInteractee1 = 0, iInteractee2 = 0;
				AttributeModel.GetInteraction(i1, ref iInteractee1, ref iInteractee2);
				writer.Write(Convert.ToInt16(iInteractee1));
				writer.Write(Convert.ToInt16(iInteractee2));
			}

            iScreenerParameterOffset = Convert.ToInt32(writer.BaseStream.Position);
            writer.Write((byte)0);
			writer.Write(iSummedAttribute);

			// The section length excludes the eight tag bytes and the four-byte length field, the
			// same rule EndBuild uses for RESPDATA.
			i = Convert.ToUInt32(writer.BaseStream.Position - uiProjectOffset - 12);
			writer.Seek(12, SeekOrigin.Begin);                                              // Go back and write section length    
			writer.Write(uiProjectOffset);
			writer.Seek(Convert.ToInt32(uiProjectOffset + 8), SeekOrigin.Begin);
			writer.Write(i);                                          
			writer.Seek(0, SeekOrigin.End);
		}

		/// <summary>
		/// Writes ENGNDATA only when settings bytes are given; otherwise header slot 20 stays zero.
		/// The section is the tag, an int byte count and the raw bytes.
		/// </summary>
		private void WriteEngineSettings()
		{
			if ((abytEngineSettings != null) && (abytEngineSettings.Length > 0))
			{
				uint uiProjectOffset = Convert.ToUInt32(writer.BaseStream.Position);

				WriteSectionHeader("ENGNDATA");
				writer.Write(abytEngineSettings.Length);
				writer.Write(abytEngineSettings);

				writer.Seek(20, SeekOrigin.Begin);
				writer.Write(uiProjectOffset);
				writer.Seek(0, SeekOrigin.End);
			}
		}
	}
}
