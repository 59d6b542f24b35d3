/*
 * Stores respondent-level utilities in a compact binary file and reads them back through a
 * read-only memory-mapped view. CreateAsync pulls ids and records from another provider and writes
 * a header, fixed-length float records, length-prefixed UTF-8 ids, the none flag and the attribute
 * model as XML, in that order. The constructor reads everything except the records, then maps the
 * file, and GetUtilitiesAsync finds a record by the position of its id and caches the decoded
 * result. CompatibilityAttributeModel is the XML shape of the attribute model, converting to and
 * from AttributeModel.
 */
namespace BRASATEC.Analysis.Utilities.Providers.Individual.Binary
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.IO.MemoryMappedFiles;
    using System.Linq;
    using System.Runtime.Caching;
    using System.Text;
    using System.Xml.Serialization;
    using System.Threading;
    using System.Threading.Tasks;
    using BRASATEC.Analysis.Utilities.Abstractions;
    using BRASATEC.Data.Abstractions;
    using BRASATEC.Data.Conjoint.Attributes.Abstractions;
    using BRASATEC.Data.Conjoint.Attributes.Core;
    using BRASATEC.Data.XmlSerializers.Core;
    using BRASATEC.Diagnostics.Core;
    using BRASATEC.Extensions.Core;
    using BRASATEC.Shared.SpecializedCollections;

    public class BinaryFileIndividualUtilitiesProvider : IUtilityProviderFileInfo, IConjointUtilityProvider, IDisposable
    {
        /// <summary>
        /// Writes the layout that the constructor reads back field by field, so any change to the
        /// order or widths here must be matched there.
        /// </summary>
        public static async Task CreateAsync(string fileName, IConjointUtilityProvider utilityProvider)
        {
            try
            {
                using (var trace = new TraceTimer("Create " + fileName))
                {
                    using (var writer = new BinaryWriter(File.Create(fileName)))
                    {
                        // The ids are taken once into an array so that the written count, the
                        // record order and the id order all come from the same sequence; record i
                        // belongs to id i.
                        var respIds = (await utilityProvider.GetRespondentIdsAsync(CancellationToken.None).ConfigureAwait(false)).AsArray();

                        // write record count and utility count at start of the file
                        writer.Write(respIds.Length);
                        writer.Write(utilityProvider.UtilityCount);

                        // firstly write all the respondent utilities
                        for (int i = 0; i < respIds.Length; i++)
                        {
                            // Each record is a fit followed by UtilityCount values, all as 4-byte
                            // singles, so with 10 utilities every record is 44 bytes; Utilities
                            // must hold at least UtilityCount entries.
                            var recordData = await utilityProvider.GetUtilitiesAsync(respIds[i]).ConfigureAwait(false);

                            writer.Write(Convert.ToSingle(recordData.Fit));

                            for (int j = 0; j < utilityProvider.UtilityCount; j++)
                                writer.Write(Convert.ToSingle(recordData.Utilities[j]));
                        }

                        // next write all of the respondent ids
                        foreach (var respId in respIds)
                        {
                            // The prefix is the byte count, not the character count, because UTF-8
                            // can use several bytes for one character.
                            byte[] respIDByteArray = UTF8Encoding.UTF8.GetBytes(respId);
                            writer.Write(respIDByteArray.Length);
                            writer.Write(respIDByteArray);
                        }

                        // BinaryWriter stores the bool as one byte, which the reader consumes
                        // between the ids and the model XML.
                        writer.Write(utilityProvider.ContainsNoneParameter);

                        // lastly write the attribute model xml
                        string attrModelXML = XmlSerializer<CompatibilityAttributeModel>.WriteToString(new CompatibilityAttributeModel(utilityProvider.Model));
                        // The model is wrapped in CompatibilityAttributeModel so XmlSerializer can
                        // write it, then stored like the ids as a byte length plus UTF-8 bytes.
                        byte[] attrModelXMLByteArray = UTF8Encoding.UTF8.GetBytes(attrModelXML);
                        writer.Write(attrModelXMLByteArray.Length);
                        writer.Write(attrModelXMLByteArray);
                    }

                    trace.Finish();
                }
            }
            catch (Exception ex)
            {
                // Any failure while writing surfaces as a plain Exception that carries only the
                // message of the underlying error.
                throw new Exception("An error occurred writing the utility file.\n\nMore information: " + ex.Message);
            }
        }

        readonly List<string> _respIDs = new List<string>();
        readonly int _dataOffset = 8; // first int is the record count, second is the utility count
        MemoryMappedFile _mmf;
        /// <summary>
        /// Bytes per respondent record: 4 for the fit plus 4 for each utility.
        /// </summary>
        readonly int _recordLength;
        readonly int _utilityCount;
        readonly AttributeModel _model;
        readonly bool _containsNone;

        /// <summary>
        /// Decoded records keyed by respondent id; _policy sets no expiration, so entries leave
        /// only when the memory limit forces eviction.
        /// </summary>
        MemoryCache _cache;
        readonly CacheItemPolicy _policy = new CacheItemPolicy();

        /// <summary>
        /// maxCacheInMB becomes the memory limit of the record cache; the file itself is read once
        /// for its metadata and then mapped.
        /// </summary>
        public BinaryFileIndividualUtilitiesProvider(string fileName, int maxCacheInMB = 32)
        {
            try
            {
                using (var trace = new TraceTimer("Open " + fileName))
                {
                    int recordCount = 0;
                    int utilityCount = 0;
                    int recordLength = 0;
                    var respIds = new List<string>();
                    bool containsNone = false;
                    CompatibilityAttributeModel attrModel = null;

                    using (var reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)))
                    {
                        // read record count and utility count from start of the file
                        recordCount = reader.ReadInt32();
                        utilityCount = reader.ReadInt32();

                        // record length = fit (4 byte float) + utility values array
                        recordLength = (utilityCount+1) * 4;

                        // offset by length of the utilities
                        reader.BaseStream.Seek(recordLength*recordCount, SeekOrigin.Current);

                        // read respondent ids
                        for (int i = 0; i < recordCount; i++)
                        {
                            // Ids are read in file order, so the position of an id in the list is
                            // also the position of its record.
                            int respIDLength = reader.ReadInt32();
                            byte[] respIDByteArray = reader.ReadBytes(respIDLength);
                            respIds.Add(UTF8Encoding.UTF8.GetString(respIDByteArray));
                        }

                        // These reads follow the order CreateAsync wrote: none flag, then the
                        // model XML length and bytes.
                        containsNone = reader.ReadBoolean();

                        // read attribute Model Info
                        int attrModelXMLLength = reader.ReadInt32();
                        byte[] attrModelXMLByteArray = reader.ReadBytes(attrModelXMLLength);
                        attrModel = XmlSerializer<CompatibilityAttributeModel>.ReadFromString(UTF8Encoding.UTF8.GetString(attrModelXMLByteArray));
                    }

                    // A fresh name per instance keeps several open providers from sharing one
                    // named mapping.
                    string mmfID = Guid.NewGuid().ToString();
                    // The reader above is closed before mapping; the mapping covers the whole file
                    // read-only and holds it open until Dispose.
                    _mmf = MemoryMappedFile.CreateFromFile(fileName, FileMode.Open, mmfID, new FileInfo(fileName).Length, MemoryMappedFileAccess.Read);

                    _utilityCount = utilityCount;
                    _recordLength = recordLength;
                    _respIDs = respIds;

                    _containsNone = containsNone;
                    _model = attrModel.ToAttributeModel();

                    var config = new NameValueCollection();
                    config["CacheMemoryLimitMegabytes"] = maxCacheInMB.ToString();
                    // The cache checks its memory use against the limit every ten seconds.
                    config["PollingInterval"] = "00:00:10";
                    _cache = new MemoryCache("UtilityCache", config);

                    trace.Finish();
                }
            }
            catch (IOException ex)
            {
                // I/O failures keep the original exception as the inner one; any other failure
                // below is reported as possible corruption with only its message.
                throw new IOException("The file '" + fileName + "' could not be opened.  It may be open in another application.", ex);
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred reading the utility file.  The file may be corrupted.\n\nMore information: " + ex.Message);
            }
        }

        public string Name => "Binary Individual Utilities";

        public UtilityType UtilityType => UtilityType.Individual;

        UtilityType IUtilityProvider.UtilityType => this.UtilityType;

        public int RespondentCount => _respIDs.Count;

        public bool SupportsFitStatistic => true;

        public int UtilityCount => _utilityCount;

        public string FileFilter => "Binary utility files (*.*)|*.*";

        public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken)
        {
            // Returns the internal list itself, in file order.
            return Task.FromResult((IEnumerable<string>)_respIDs);
        }

        /// <summary>
        /// Completes synchronously: a cached record is returned as is, otherwise one record is read
        /// from the mapping and cached.
        /// </summary>
        public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken)
        {
            var result = _cache.Get(id) as UtilityRecord;

            if (result == null)
            {
                result = new UtilityRecord { ID = id, Weight = 1 };

                // A linear search; the index found is the record's position in the data block.
                int respIndex = _respIDs.IndexOf(id);
                // For index 2 with 44-byte records the view starts at 8 + 2 * 44 = 96.
                long recordOffset = _dataOffset + respIndex * _recordLength;

                using (var accessor = _mmf.CreateViewAccessor(recordOffset, _recordLength, MemoryMappedFileAccess.Read))
                {
                    float fit = accessor.ReadSingle(0);
                    var utilities = new float[_utilityCount];
                    // Utilities start 4 bytes into the record, right after the fit.
                    accessor.ReadArray(4, utilities, 0, _utilityCount);

                    result.Fit = fit;
                    // Values are widened back to double; precision lost when they were written as
                    // singles is not recovered.
                    result.Utilities = (from u in utilities select (double)u).ToArray();
                }

                // If the id was cached by another call in the meantime, Add keeps that entry and
                // this result is still returned.
                _cache.Add(id, result, _policy);
            }

            return Task.FromResult(result);
        }

        public IAttributeModel Model => _model;

        public bool ContainsNoneParameter => _containsNone;

        /// <summary>
        /// Fields are set to null after disposal so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_mmf != null)
            {
                _mmf.Dispose();
                _mmf = null;
            }

            if (_cache != null)
            {
                _cache.Dispose();
                _cache = null;
            }
        }

        /// <summary>
        /// The XML type name is AttributeModel, so the stored XML uses that root name.
        /// </summary>
        [XmlType(TypeName = "AttributeModel")]
        public class CompatibilityAttributeModel
        {
            /// <summary>
            /// XmlSerializer needs a parameterless constructor to rebuild the object when reading.
            /// </summary>
            public CompatibilityAttributeModel() { }

            /// <summary>
            /// Copies each attribute with its levels and coding method, and each interaction as a
            /// pair of attribute positions.
            /// </summary>
            public CompatibilityAttributeModel(IAttributeModel model)
            {
                Attributes = new Attribute[model.Count];
                Codings = new SerializableDictionary<int, AttributeCodingMethod>();

                for (int iAttribute = 0; iAttribute < model.Count; iAttribute++)
                {
                    Attributes[iAttribute] = new Attribute
                    {
                        Label = model[iAttribute].Label,
                        VariableType = model[iAttribute].VariableType,
                        RankOrder = model[iAttribute].RankOrder,
                        IsPrice = model[iAttribute].IsPrice,
                        Levels = new AttributeLevel[model[iAttribute].Count]
                    };

                    for (int lvl = 0; lvl < model[iAttribute].Count; lvl++)
                    {
                        Attributes[iAttribute].Levels[lvl] = new AttributeLevel
                        {
                            Label = model[iAttribute][lvl].Label,
                            Value = model[iAttribute][lvl].Value
                        };
                    }

                    // Coding methods are keyed by attribute position, which ToAttributeModel uses
                    // to restore them.
                    Codings[iAttribute] = model.AttributeCodingMethods[iAttribute];
                }

                Interactions = new AttributeInteraction[model.Interactions.Count];

                for (int iInter = 0; iInter < model.Interactions.Count; iInter++)
                {
                    var inter = model.Interactions[iInter];

                    Interactions[iInter] = new AttributeInteraction
                    {
                        Attribute1 = inter.Attribute1,
                        Attribute2 = inter.Attribute2
                    };
                }
            }

            /// <summary>
            /// Rebuilds attributes, levels, coding methods and interactions in the stored order, so
            /// positions match those in the source model.
            /// </summary>
            internal AttributeModel ToAttributeModel()
            {
                var result = new AttributeModel();
                for (int iAttribute = 0; iAttribute < Attributes.Count(); iAttribute++)
                {
                    var attr = new BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute
                    {
                        Label = Attributes[iAttribute].Label,
                        VariableType = Attributes[iAttribute].VariableType,
                        RankOrder = Attributes[iAttribute].RankOrder,
                        IsPrice = Attributes[iAttribute].IsPrice
                    };
                    for (int lvl = 0; lvl < Attributes[iAttribute].Levels.Count(); lvl++)
                    {
                        attr.Add(new BRASATEC.Data.Conjoint.Attributes.Abstractions.AttributeLevel(Attributes[iAttribute].Levels[lvl].Label, Attributes[iAttribute].Levels[lvl].Value));
                    }

                    result.Add(attr);
                    // Assigned after the attribute is added, at the same position as in the stored
                    // model.
                    result.AttributeCodingMethods[iAttribute] = Codings[iAttribute];
                }
                foreach (var i in Interactions)
                {
                    result.Interactions.Add(new BRASATEC.Data.Conjoint.Attributes.Abstractions.AttributeInteraction(i.Attribute1, i.Attribute2));
                }

                return result;
            }

            /// <summary>
            /// Plain arrays and settable properties so XmlSerializer can read and write them.
            /// </summary>
            public Attribute[] Attributes { get; set; }
            public AttributeInteraction[] Interactions { get; set; }
            public SerializableDictionary<int, AttributeCodingMethod> Codings { get; set; }

            public class AttributeLevel
			{
                public string Label { get; set; }
                public double Value { get; set; }
            }

            public class Attribute
			{
                public string Label { get; set; }
                public VariableType VariableType { get; set; }
                public AttributeRankOrder RankOrder { get; set; }
                public bool IsPrice { get; set; }
                public AttributeLevel[] Levels { get; set; }
            }

            /// <summary>
            /// Both values are attribute positions within Attributes, not labels.
            /// </summary>
            public class AttributeInteraction
			{
                public int Attribute1 { get; set; }
                public int Attribute2 { get; set; }
            }
        }
    }
}
