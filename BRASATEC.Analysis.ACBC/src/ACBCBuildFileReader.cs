/*
 * Reads a binary build file through a read-only memory-mapped view and turns its sections into
 * project settings and per-respondent data. Open maps the file and parses the 32-byte header,
 * which gives the file version and the start offset of each section. For the extended version, the
 * header step also loads the respondent offset table and then the respondent id table.
 * ReadProjectData fills an attribute model and sets the total level count that GetRespondent needs
 * when it parses original-format respondents. For original-format files, respondent offsets are
 * found one after another as respondents are read, so respondents must be read in index order.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Collections.Generic;
using System.Text;

using BRASATEC.Data;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.ACBC
{
    /// <summary>
    /// Owns the memory-mapped file until Close, Dispose or the finalizer releases it. Any read
    /// after that fails because mmf is null.
    /// </summary>
    public class ACBCBuildFileReader : IDisposable
    {
        /// <summary>
        /// These are the only two version values ReadBuildFileHeader accepts. Comparisons with
        /// &gt;= FileVersionExtended therefore mean exactly the extended format.
        /// </summary>
        private const uint FileVersionOriginal = 0x10000;
        private const uint FileVersionExtended = 0x10100;

        /// <summary>
        /// Creates a reader that treats respondent ids as numeric until a non-numeric id is read.
        /// </summary>
        private ACBCBuildFileReader()
        {
            NumericRespondentIDs = true;
        }

        /// <summary>
        /// Releases the mapping if the caller never disposed the reader.
        /// </summary>
        ~ACBCBuildFileReader()
        {
            Close();
        }

        /// <summary>
        /// Opens the specified build file and reads its header for reading data.
        /// </summary>
        /// <param name="strFile">Path of the build file to open.</param>
        /// <returns>The reader for the opened file.</returns>
        public static ACBCBuildFileReader Open(string strFile)
        {
            // The check happens before mapping, so a missing path gives a clear
            // FileNotFoundException that names the path.
            if (!File.Exists(strFile))
                throw new FileNotFoundException("The following file does not exist: " + strFile);

            FileInfo info = new FileInfo(strFile);
            ACBCBuildFileReader r = new ACBCBuildFileReader();
            r.strFile = strFile;
            // The file length is kept to size the last respondent entry and to bound the id
            // section.
            r.ulFileLength = Convert.ToUInt64(info.Length);
            // The map capacity equals the file length. A generated map name keeps separate readers
            // of the same file from sharing one named map.
            r.mmf = MemoryMappedFile.CreateFromFile(strFile, FileMode.Open, BRASATEC.UniqueIdentifier.Generate(), info.Length, MemoryMappedFileAccess.Read);

            // Load the appropriate parts of the build file, so the file can be closed.
            r.ReadBuildFileHeader();

            return r;
        }

        /// <summary>
        /// Reads the project data section of the data file.
        /// </summary>
        /// <param name="model">The attribute model that receives the attributes, levels and interactions of the section.</param>
        /// <param name="omissions">The list of omitted level options loaded from the section.</param>
        /// <param name="bScreenerParameter">The screener parameter value loaded from the section.</param>
        /// <param name="iSummedAttribute">The summed attribute loaded from the section.</param>
        public void ReadProjectData(ref IAttributeModel model, ref List<OmittedLevelOption> omissions, ref bool bScreenerParameter, ref int iSummedAttribute)
        {
            // The section ends at the nearest following section start. If the engine offset is 0,
            // the respondent offset is the end. For example, project 32, engine 0 and respondent
            // 500 give a length of 468.
            uint uiLength = uiEngineDataOffset;
            if (uiLength == 0 || ((uiRespondentDataOffset < uiLength) && (uiRespondentDataOffset > uiProjectDataOffset)))
                uiLength = uiRespondentDataOffset;
            // In the extended format the respondent offset table may also sit between sections.
            // The table only bounds the section when it starts after the project offset.
            if (uiDataFileVersion >= FileVersionExtended && ((uiRespOffsetOffset < uiLength) && (uiRespOffsetOffset > uiProjectDataOffset)))
                uiLength = uiRespOffsetOffset;

            // Views are relative, so every read below starts from 0 at the project section.
            uiLength -= uiProjectDataOffset;
            using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(uiProjectDataOffset, uiLength, MemoryMappedFileAccess.Read))
            {
                // Read in the project data header string
                byte[] bytTemp = new byte[8];
                // The section begins with the 8-byte ASCII tag, then a 4-byte length that is
                // skipped, then a 16-bit attribute count.
                accessor.ReadArray(0, bytTemp, 0, 8);
                if (string.Compare(Encoding.ASCII.GetString(bytTemp), "PROJDATA") != 0)
                    throw new Exception("The project data header was not found at the project data offset.");

                int dataOffset = 8;

                // Skip the data length
                accessor.ReadUInt32(dataOffset);
                dataOffset += 4;

                int iAttributeCount = accessor.ReadInt16(dataOffset);
                dataOffset += 2;

                // The caller's list is replaced, not appended to. An entry is added only for
                // omission codes 0 to 3.
                omissions = new List<OmittedLevelOption>();
                
                // The total level count across all attributes sizes each original-format
                // respondent's IncludedLevels array. That is why this method must run before
                // GetRespondent on such files.
                iNumIncludedLevels = 0;
                for (int i = 0; i < iAttributeCount; ++i)
                {
                    int iLength = accessor.ReadInt32(dataOffset);
                    dataOffset += 4;

                    // The name length is checked against what is left of the view before
                    // allocating, so a corrupt length throws instead of reading past the section.
                    CheckSectionSize(accessor, dataOffset, iLength, 1);
                    byte[] temp = new byte[iLength];
                    accessor.ReadArray(dataOffset, temp, 0, iLength);
                    dataOffset += iLength;

                    string attributeName = Encoding.UTF8.GetString(temp);

                    // 
                    // Rank order
                    //
                    ushort attributeRankOrder = accessor.ReadUInt16(dataOffset);
                    dataOffset += 2;

                    // Codes other than 0 to 2 leave the default Best.
                    AttributeRankOrder rankOrder = AttributeRankOrder.Best;
                    switch (attributeRankOrder)
                    {
                        case 0: rankOrder = AttributeRankOrder.Best; break;    // Best
                        case 1: rankOrder = AttributeRankOrder.Worst; break;    // Worst
                        case 2: rankOrder = AttributeRankOrder.BestWorst; break;    // BestWorst
                    }

                    // 
                    // Coding method
                    //
                    ushort attributeCodingMethod = accessor.ReadUInt16(dataOffset);
                    dataOffset += 2;

                    // Codes other than 0 to 5 leave Nominal coding with Text data.
                    AttributeCodingMethod codingMethod = AttributeCodingMethod.Nominal;
                    VariableDataType dataType = VariableDataType.Text;
                    switch (attributeCodingMethod)
                    {
                        case 0:
                            codingMethod = AttributeCodingMethod.Nominal;
                            dataType = VariableDataType.Text;
                            break; // Categorical
                        case 1:
                            codingMethod = AttributeCodingMethod.Ordinal;
                            dataType = VariableDataType.Numeric;
                            break; // Ordinal
                        case 2:
                            codingMethod = AttributeCodingMethod.Numeric;
                            dataType = VariableDataType.Integer;
                            break; // Numeric
                        case 3:
                            codingMethod = AttributeCodingMethod.Polynomial;
                            dataType = VariableDataType.Text;
                            break; // Anchor Polynomial
                        case 4:
                            codingMethod = AttributeCodingMethod.Logarithmic;
                            dataType = VariableDataType.Numeric;
                            break; // Anchored Log
                        case 5:
                            codingMethod = AttributeCodingMethod.Exponential;
                            dataType = VariableDataType.Numeric;
                            break; // Anchored Exponential
                    }

                    ushort omissionLevel = accessor.ReadUInt16(dataOffset);
                    dataOffset += 2;

                    // Codes outside 0 to 3 add nothing. The omissions list then gets shorter than
                    // the attribute count.
                    switch (omissionLevel)
                    {
                        case 0:
                            omissions.Add(OmittedLevelOption.NoLevelsOmitted);
                            break;
                        case 1:
                            omissions.Add(OmittedLevelOption.LevelsOmitted);
                            break;
                        case 2:
                            omissions.Add(OmittedLevelOption.WorstLevelsOmitted);
                            break;
                        case 3:
                            omissions.Add(OmittedLevelOption.NotAvailableOmitted);
                            break;
                    }

                    // Attributes are added in file order, so index i below refers to this
                    // attribute when its levels are added.
                    model.AddAttribute(attributeName, dataType, codingMethod, rankOrder, false);
                     
                    // 
                    // Levels
                    //
                    int iLevelCount = accessor.ReadInt16(dataOffset);
                    dataOffset += 2;

                    // Each level is a 32-bit length, that many UTF-8 bytes, then an 8-byte double
                    // value.
                    for (int j = 0; j < iLevelCount; ++j)
                    {
                        iLength = accessor.ReadInt32(dataOffset);
                        dataOffset += 4;

                        CheckSectionSize(accessor, dataOffset, iLength, 1);
                        temp = new byte[iLength];
                        accessor.ReadArray(dataOffset, temp, 0, iLength);
                        dataOffset += iLength;

                        string levelName = Encoding.UTF8.GetString(temp);
                        double value = accessor.ReadDouble(dataOffset);
                        dataOffset += 8;

                        model.AddAttributeLevel(i, levelName, value);
                    }

                    // This adds the full level count of every attribute, whatever its omission
                    // code.
                    iNumIncludedLevels += iLevelCount;
                }

                //
                // Interactions
                //
                int iInteractionCount = accessor.ReadInt16(dataOffset);
                dataOffset += 2;

                for (int i = 0; i < iInteractionCount; ++i)
                {
                    // Each interaction is a pair of 16-bit attribute indices passed straight to
                    // the model.
                    int iAttr1 = accessor.ReadInt16(dataOffset);
                    dataOffset += 2;
                    int iAttr2 = accessor.ReadInt16(dataOffset);
                    dataOffset += 2;

                    model.AddInteraction(iAttr1, iAttr2);
                }

                //
                // Skip the SVD, which only the original file format holds.
                //
                int iEigenvalues = 0;
                // For the original version, the block is skipped by position only. It is a 16-bit
                // count, 12 bytes per entry, then 2 more bytes. For 3 entries that is 2 + 36 + 2 =
                // 40 bytes.
                if (uiDataFileVersion == FileVersionOriginal)
                {
                    iEigenvalues = accessor.ReadInt16(dataOffset);
                    dataOffset += 2;

                    for (int i = 0; i < iEigenvalues; ++i)
                    {
                        dataOffset += 12;
                    }

                    dataOffset += 2;
                }

                // Any nonzero byte means true.
                byte bytValue = accessor.ReadByte(dataOffset);
                dataOffset++;
                bScreenerParameter = (bytValue == 0) ? false : true;

                // The last field is a 32-bit summed-attribute value, read as stored.
                iSummedAttribute = accessor.ReadInt32(dataOffset);
                dataOffset += 4;
            }
        }

        /// <summary>
        /// Reads the information loaded in the file for the respondent at the specified index.
        /// </summary>
        /// <param name="idx">Zero-based index of the respondent.</param>
        /// <param name="resp">Receives the respondent read from the file.</param>
        public void GetRespondent(int idx, ref BuildRespondent resp)
        {
            // For extended files every entry already exists from MapRespondentOffsets. For
            // original files entries are made here, one at a time.
            if (!dicOffsets.ContainsKey(idx))
            {
                RespondentOffsetInfo info = new RespondentOffsetInfo();

                // The first respondent starts 16 bytes into the respondent section: the 8-byte
                // tag, a uint, and the int count that NumRespondents reads. A later respondent
                // starts where the previous one ended, so entry idx-1 must already exist or the
                // lookup throws.
                if (idx == 0)
                    info.Offset = uiRespondentDataOffset + sizeof(long) + sizeof(uint) + sizeof(int);
                else
                    info.Offset = dicOffsets[idx - 1].Offset + dicOffsets[idx - 1].Length;

                // A zero length makes CreateViewAccessor map from the offset to the end of the
                // file. The real length is stored once the respondent has been parsed.
                info.Length = 0;

                dicOffsets[idx] = info;
            }

            // Extended respondents carry their id in the id table. The record's own bytes are
            // decoded by BuildRespondent.Deserialize.
            if (this.uiDataFileVersion >= FileVersionExtended)
            {
                using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(Convert.ToInt64(dicOffsets[idx].Offset), Convert.ToInt64(dicOffsets[idx].Length), MemoryMappedFileAccess.Read))
                {
                    long offset = 0;
                    // A leading 32-bit value is skipped before the serialized respondent.
                    accessor.ReadInt32(offset);
                    offset += 4L;

                    resp = new BuildRespondent();
                    resp.ID = this.lstIDs[idx];
                    // Deserialize returns the bytes it consumed, which moves offset to the
                    // record's end.
                    offset += resp.Deserialize(accessor, false);

                    // This applies only when the length was still 0. Otherwise the length taken
                    // from the offset table is kept.
                    if (dicOffsets[idx].Length == 0)
                        dicOffsets[idx].Length = Convert.ToUInt32(offset);
                }
            }
            else
            {
                // Original layout: an int32 id, a double weight, one included flag per level,
                // constraints, then tasks.
                using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(Convert.ToInt64(dicOffsets[idx].Offset), Convert.ToInt64(dicOffsets[idx].Length), MemoryMappedFileAccess.Read))
                {
                    long offset = 0;

                    resp = new BuildRespondent();
                    // The numeric id becomes text, so these files always have numeric ids.
                    resp.ID = accessor.ReadInt32(offset).ToString();
                    offset += sizeof(int);

                    resp.Weight = accessor.ReadDouble(offset);
                    offset += sizeof(double);

                    resp.Demographics = null;

                    // The array length comes from ReadProjectData. With 12 levels the cursor moves
                    // 12 positions.
                    resp.IncludedLevels = new bool[this.iNumIncludedLevels];
                    accessor.ReadArray(offset, resp.IncludedLevels, 0, iNumIncludedLevels);
                    offset += resp.IncludedLevels.Length;

                    // A 16-bit constraint count. Zero or a negative value leaves Constraints null.
                    int iCount = accessor.ReadInt16(offset);
                    int constraintCount = iCount;
                    constraintCount = iCount;
                    offset += sizeof(short);
                    if (constraintCount > 0)
                    {
                        resp.Constraints = new Constraint[constraintCount];
                        for (int i = 0; i < constraintCount; ++i)
                        {
                            // Every constraint starts with a 16-bit type and a 16-bit attribute.
                            // Its tail depends on the type.
                            short type = accessor.ReadInt16(offset);
                            offset += sizeof(short);

                            int attribute = accessor.ReadInt16(offset);
                            offset += sizeof(short);

                            // Type 0 is a level constraint: its two levels follow as 16-bit
                            // fields, Level1 then Level2.
                            if (type == 0)
                            {
                                resp.Constraints[i] = new Constraint();
                                resp.Constraints[i].Type = ConstraintType.Level;
                                resp.Constraints[i].Comparator = ConstraintComparator.GreaterThan;
                                resp.Constraints[i].Attribute = attribute;
                                resp.Constraints[i].Level1 = accessor.ReadInt16(offset);
                                offset += sizeof(short);
                                resp.Constraints[i].Level2 = accessor.ReadInt16(offset);
                                offset += sizeof(short);
                            }
                            else
                            {
                                resp.Constraints[i] = new Constraint();
                                resp.Constraints[i].Type = ConstraintType.LinearZero;
                                resp.Constraints[i].Attribute = attribute;

                                int linearType = accessor.ReadInt16(offset);
                                offset += sizeof(short);

                                // A linear type of 0 gives LessThan, and any other value gives
                                // GreaterThan.
                                resp.Constraints[i].Comparator = (linearType == 0) ? ConstraintComparator.LessThan : ConstraintComparator.GreaterThan;
                            }
                        }
                    }
                    else
                        resp.Constraints = null;

                    // A 32-bit task count. Zero or a negative value leaves Tasks null.
                    int iTasks = accessor.ReadInt32(offset);
                    offset += sizeof(int);

                    if (iTasks > 0)
                    {
                        // Each task takes at least 18 bytes (2 + 4 + 4 + 8), so a count that
                        // cannot fit in the rest of the view throws before allocation.
                        CheckSectionSize(accessor, offset, iTasks, sizeof(short) + sizeof(int) + sizeof(int) + sizeof(double));
                        resp.Tasks = new BuildRespondent.Task[iTasks];
                        for (int i = 0; i < iTasks; ++i)
                        {
                            resp.Tasks[i] = new BuildRespondent.Task();

                            // Types other than 0 to 2 leave the task's default type.
                            int iType = accessor.ReadInt16(offset);
                            offset += sizeof(short);

                            switch (iType)
                            {
                                case 0: resp.Tasks[i].Type = TaskType.BYO; break;
                                case 1: resp.Tasks[i].Type = TaskType.Screener; break;
                                case 2: resp.Tasks[i].Type = TaskType.Standard; break;
                            }

                            int iRows = accessor.ReadInt32(offset);
                            offset += sizeof(int);

                            int iCols = accessor.ReadInt32(offset);
                            offset += sizeof(int);

                            // Negative dimensions are rejected outright. The row check below then
                            // ensures every row fits.
                            if (iRows < 0 || iCols < 0)
                                throw new Exception("The build file contains an invalid task size.");
                            // One row is iCols doubles plus a 4-byte choice value. With 3 columns
                            // that is 28 bytes per row. The multiply is done in long so a large
                            // column count cannot overflow.
                            if (iRows > 0)
                                CheckSectionSize(accessor, offset, iRows, (long)iCols * sizeof(double) + sizeof(int));

                            resp.Tasks[i].X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(iRows, iCols);
                            resp.Tasks[i].Y = new double[iRows];
                            for (int j = 0; j < iRows; ++j)
                            {
                                for (int k = 0; k < iCols; ++k)
                                {
                                    resp.Tasks[i].X[j][k] = accessor.ReadDouble(offset);
                                    offset += sizeof(double);
                                }

                                // The stored 32-bit value is widened into the double Y array.
                                resp.Tasks[i].Y[j] = accessor.ReadInt32(offset);
                                offset += sizeof(int);
                            }

                            // Skip the task probability value
                            offset += sizeof(double);
                        }
                    }
                    else
                        resp.Tasks = null;

                    // Recording the consumed length lets the next index find its start offset and
                    // lets later reads map exactly this record.
                    if (dicOffsets[idx].Length == 0)
                        dicOffsets[idx].Length = Convert.ToUInt32(offset);
                }
            }
        }

        /// <summary>
        /// Returns the id from the id table when one exists for idx. Otherwise it reads the leading
        /// int32 of the original-format record.
        /// </summary>
        public string GetRespondentID(int idx)
        {
            // For original files lstIDs is empty, so every lookup falls through to the record
            // read.
            if ((lstIDs.Count > 0) && (idx < lstIDs.Count))
                return lstIDs[idx];

            // This uses the same chaining as GetRespondent. Without a stored length, the view runs
            // to the end of the file, which is still enough for the 4-byte id.
            if (!dicOffsets.ContainsKey(idx))
            {
                RespondentOffsetInfo info = new RespondentOffsetInfo();

                if (idx == 0)
                    info.Offset = uiRespondentDataOffset + sizeof(long) + sizeof(uint) + sizeof(int);
                else
                    info.Offset = dicOffsets[idx - 1].Offset + dicOffsets[idx - 1].Length;

                info.Length = 0;

                dicOffsets[idx] = info;
            }

            // Only the first 4 bytes are read. The record's length stays as stored, so it may
            // still be 0 after this call.
            using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(Convert.ToInt64(dicOffsets[idx].Offset), Convert.ToInt64(dicOffsets[idx].Length), MemoryMappedFileAccess.Read))
            {
                int iID = accessor.ReadInt32(0);
                return iID.ToString();
            }
        }

        /// <summary>
        /// Setting mmf to null makes a second Close, from Dispose and then the finalizer, do
        /// nothing.
        /// </summary>
        public void Close()
        {
            if (mmf != null)
            {
                mmf.Dispose();
                mmf = null;
            }
        }

        /// <summary>
        /// Gets whether or not respondent ids are numeric.
        /// </summary>
        public bool NumericRespondentIDs { get; private set; }

        /// <summary>
        /// Extended files count the offset table entries. Original files read the count stored 12
        /// bytes into the respondent section header.
        /// </summary>
        public int NumRespondents
        {
            get
            {
                if (this.uiDataFileVersion >= FileVersionExtended)
                    return this.dicOffsets.Count;
                else
                {
                    // Only 32 bytes are mapped, which covers the tag at 0 and the count at 12.
                    using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor((long)uiRespondentDataOffset, 32, MemoryMappedFileAccess.Read))
                    {
                        // Read in the respondent data header string
                        byte[] bytTemp = new byte[8];
                        accessor.ReadArray(0, bytTemp, 0, 8);
                        if (string.Compare(Encoding.ASCII.GetString(bytTemp), "RESPDATA") != 0)
                            throw new Exception("The respondent data header was not found at the proper location.");

                        return accessor.ReadInt32(12);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the raw bytes of the engine section, or null when the header gives no engine
        /// offset.
        /// </summary>
        public byte[] EngineSettings
        {
            get
            {
                if (this.uiEngineDataOffset == 0)
                    return null;

                // The section runs to the respondent section, or to the offset table when that
                // table starts between the two.
                uint uiLength = uiRespondentDataOffset;
                if (((uiRespOffsetOffset < uiLength) && (uiRespOffsetOffset > uiEngineDataOffset)))
                    uiLength = uiRespOffsetOffset;

                uiLength -= this.uiEngineDataOffset;
                using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(this.uiEngineDataOffset, uiLength, MemoryMappedFileAccess.Read))
                {
                    // The array matches the computed section size exactly.
                    byte[] bytValue = new byte[uiLength];
                    accessor.ReadArray(0, bytValue, 0, Convert.ToInt32(uiLength));

                    return bytValue;
                }
            }
        }

        /// <summary>
        /// Reads through the file header, performing quick validation and loading information on what's in the file.
        /// </summary>
        private void ReadBuildFileHeader()
        {
            // The header is 32 bytes
            using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(0, 32, MemoryMappedFileAccess.Read))
            {
                // Read in the header string
                byte[] bytTemp = new byte[8];
                // The 32-byte header is an 8-byte ASCII tag, a uint version at 8, then uint
                // offsets at 12, 16 and 20. Extended files also have offsets at 24 and 28.
                accessor.ReadArray(0, bytTemp, 0, 8);
                if (string.Compare(Encoding.ASCII.GetString(bytTemp), "ACBCBILD") != 0)
                    throw new Exception("The build file contains an invalid header.");

                // Any version other than the two constants stops the open with an exception.
                this.uiDataFileVersion = accessor.ReadUInt32(8);
                if ((this.uiDataFileVersion != FileVersionOriginal) && (this.uiDataFileVersion != FileVersionExtended))
                    throw new Exception("The build file is an unsupported version.");

                this.uiProjectDataOffset = accessor.ReadUInt32(12);
                this.uiRespondentDataOffset = accessor.ReadUInt32(16);
                this.uiEngineDataOffset = accessor.ReadUInt32(20);
                // Original files leave the two table offsets at 0. dicOffsets and lstIDs then stay
                // empty until respondents are read.
                if (this.uiDataFileVersion >= FileVersionExtended)
                {
                    this.uiRespOffsetOffset = accessor.ReadUInt32(24);
                    this.uiRespIDOffset = accessor.ReadUInt32(28);

                    // The order matters: MapRespondentIDs reads as many ids as
                    // MapRespondentOffsets found entries.
                    MapRespondentOffsets();
                    MapRespondentIDs();
                }
            }
        }

        /// <summary>
        /// Fills dicOffsets with the absolute file offset and byte length of every respondent from
        /// the offset table.
        /// </summary>
        private void MapRespondentOffsets()
        {
            if (this.uiRespOffsetOffset == 0)
                throw new Exception("There is no respondent offset section.");

            // The table ends at the id section, or at the nearest other section that starts after
            // the table and before that.
            uint uiLength = this.uiRespIDOffset;
            if ((this.uiEngineDataOffset > this.uiRespOffsetOffset) && (this.uiEngineDataOffset < uiLength))
                uiLength = this.uiEngineDataOffset;
            if ((this.uiRespondentDataOffset > this.uiRespOffsetOffset) && (this.uiRespondentDataOffset < uiLength))
                uiLength = this.uiRespondentDataOffset;
            if ((this.uiProjectDataOffset > this.uiRespOffsetOffset) && (this.uiProjectDataOffset < uiLength))
                uiLength = this.uiProjectDataOffset;

            // The length becomes relative to the table start before mapping.
            uiLength -= this.uiRespOffsetOffset;
            using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(this.uiRespOffsetOffset, uiLength, MemoryMappedFileAccess.Read))
            {
                // Read in the respondent offset header string
                byte[] bytTemp = new byte[8];
                accessor.ReadArray(0, bytTemp, 0, 8);
                if (string.Compare(Encoding.ASCII.GetString(bytTemp), "RESPOFST") != 0)
                    throw new Exception("The respondent offset header was not found at the proper location.");

                this.dicOffsets.Clear();

                uint uiOffset = 8;
                // After the 8-byte tag, each entry is a uint32 absolute offset. A 48-byte table
                // holds (48 - 8) / 4 = 10 entries.
                int iNum = Convert.ToInt32(uiLength - 8) / 4;
                for (int i = 0; i < iNum; ++i)
                {
                    this.dicOffsets[i] = new RespondentOffsetInfo() { Offset = accessor.ReadUInt32(uiOffset) };
                    uiOffset += sizeof(uint);
                }

                // Each length is the gap to the next offset, so offsets must be in ascending
                // order. The last entry runs to the end of the file.
                for (int i = 0; i < (iNum - 1); ++i)
                    this.dicOffsets[i].Length = Convert.ToUInt32(this.dicOffsets[i + 1].Offset - this.dicOffsets[i].Offset);

                // Set the last entry's length
                this.dicOffsets[iNum - 1].Length = Convert.ToUInt32(this.ulFileLength - this.dicOffsets[iNum - 1].Offset);
            }
        }

        /// <summary>
        /// Fills lstIDs from the id table and clears NumericRespondentIDs if any id is not a
        /// uint32.
        /// </summary>
        private void MapRespondentIDs()
        {
            if (this.uiRespIDOffset == 0)
                throw new Exception("There is no respondent id section.");

            // Starting from the file length, the table end is cut to the nearest section that
            // starts after the id table.
            ulong uiLength = this.ulFileLength;
            if ((this.uiEngineDataOffset > this.uiRespIDOffset) && (this.uiEngineDataOffset < uiLength))
                uiLength = this.uiEngineDataOffset;
            if ((this.uiRespondentDataOffset > this.uiRespIDOffset) && (this.uiRespondentDataOffset < uiLength))
                uiLength = this.uiRespondentDataOffset;
            if ((this.uiProjectDataOffset > this.uiRespIDOffset) && (this.uiProjectDataOffset < uiLength))
                uiLength = this.uiProjectDataOffset;
            if ((this.uiRespOffsetOffset > this.uiRespIDOffset) && (this.uiRespOffsetOffset < uiLength))
                uiLength = this.uiRespOffsetOffset;

            // The size is converted to uint32, so an id section over uint32 range throws on
            // conversion.
            uint uiSize = Convert.ToUInt32(uiLength - this.uiRespIDOffset);
            using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(this.uiRespIDOffset, uiSize, MemoryMappedFileAccess.Read))
            {
                // Read in the respondent id header string
                byte[] bytTemp = new byte[8];
                accessor.ReadArray(0, bytTemp, 0, 8);
                if (string.Compare(Encoding.ASCII.GetString(bytTemp), "RESPDTID") != 0)
                    throw new Exception("The respondent offset header was not found at the proper location.");

                this.lstIDs.Clear();

                // Entries begin right after the 8-byte tag.
                uint uiOffset = sizeof(double);

                // The number of ids read follows the offset table, not the section size.
                int iNum = this.dicOffsets.Count;
                for (int i = 0; i < iNum; ++i)
                {
                    uint uiLenOffset = accessor.ReadUInt32(uiOffset);
                    uiOffset += sizeof(uint);

                    // Each id is a uint32 length followed by that many UTF-8 bytes. The length is
                    // checked to fit in the view before allocating.
                    CheckSectionSize(accessor, uiOffset, uiLenOffset, 1);
                    byte[] temp = new byte[uiLenOffset];
                    accessor.ReadArray(uiOffset, temp, 0, Convert.ToInt32(uiLenOffset));
                    uiOffset += uiLenOffset;

                    this.lstIDs.Add(Encoding.UTF8.GetString(temp));

                    // One non-numeric id clears the flag for good. Nothing sets it back to true.
                    uint iValue = 0;
                    if (!UInt32.TryParse(this.lstIDs[i], out iValue))
                        this.NumericRespondentIDs = false;
                }
            }
        }

        /// <summary>
        /// Throws when count elements of elementSize bytes starting at offset do not fit in the
        /// view. Dividing avoids overflow. With a capacity of 100, an offset of 20 and 8-byte
        /// elements, at most 10 fit.
        /// </summary>
        private static void CheckSectionSize(MemoryMappedViewAccessor accessor, long offset, long count, long elementSize)
        {
            if (count < 0 || offset < 0 || offset > accessor.Capacity || count > (accessor.Capacity - offset) / elementSize)
                throw new Exception("The build file contains a size that exceeds its section.");
        }

        #region IDisposable Members

        public void Dispose()
        {
            Close();
        }

        #endregion

        /// <summary>
        /// This is a class, so setting Length through a dictionary lookup updates the stored entry
        /// in place.
        /// </summary>
        private class RespondentOffsetInfo
        {
            public ulong Offset
            {
                get;
                set;
            }

            /// <summary>
            /// 0 means not yet known. It is also how GetRespondent maps a record to the end of the
            /// file.
            /// </summary>
            public uint Length
            {
                get;
                set;
            }
        }

        /// <summary>
        /// The file length as read at Open.
        /// </summary>
        private ulong ulFileLength;
        private MemoryMappedFile mmf;
        private string strFile = string.Empty;
        private uint uiDataFileVersion;
        private uint uiProjectDataOffset;
        private uint uiRespondentDataOffset;
        private uint uiEngineDataOffset;
        private uint uiRespOffsetOffset;
        private uint uiRespIDOffset;
        /// <summary>
        /// Maps a zero-based respondent index to its absolute offset and length.
        /// </summary>
        private Dictionary<int, RespondentOffsetInfo> dicOffsets = new Dictionary<int, RespondentOffsetInfo>();
        /// <summary>
        /// Respondent ids in file order, filled only for extended files.
        /// </summary>
        private List<string> lstIDs = new List<string>();
        /// <summary>
        /// Set by ReadProjectData and used only for parsing original-format respondents.
        /// </summary>
        private int iNumIncludedLevels;
    }
}
