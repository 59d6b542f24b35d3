/*
 * Writes and reads a single-record aggregate utility file: an Int32 count, then that many
 * utilities stored as 32-bit floats, then a flag for the none parameter, then a length-prefixed
 * UTF-8 XML copy of the attribute model. CreateAsync pulls one record from another provider and
 * writes these fields in that order. The constructor reads them back in the same order, so the two
 * must change together. CompatibilityAttributeModel is the XML-serializable shape of the model and
 * converts to and from AttributeModel. Once loaded, the provider serves a single respondent whose
 * record holds the loaded utility array.
 */
namespace BRASATEC.Analysis.Utilities.Providers.Aggregate.Binary
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Serialization;
    using BRASATEC.Analysis.Utilities.Abstractions;
    using BRASATEC.Data.Abstractions;
    using BRASATEC.Data.Conjoint.Attributes.Abstractions;
    using BRASATEC.Data.Conjoint.Attributes.Core;
    using BRASATEC.Data.XmlSerializers.Core;
    using BRASATEC.Diagnostics.Core;
    using BRASATEC.Shared.SpecializedCollections;

    public class BinaryFileAggregateUtilitiesProvider : IUtilityProviderFileInfo, IUtilityProviderInfo, IConjointUtilityProvider, IUtilityProvider
    {
        private readonly AttributeModel model;
        private readonly bool containsNone;
        /// <summary>
        /// Values are widened back from single precision on load, so they carry the rounding
        /// applied when the file was written.
        /// </summary>
        private readonly double[] utilities;

        public static async Task CreateAsync(string fileName, IConjointUtilityProvider utilities)
        {
            try
            {
                using (var trace = new TraceTimer($"Create {fileName}", false))
                {
                    using (var writer = new BinaryWriter(File.Create(fileName)))
                    {
                        // Asks the source for the record under a null id with no cancellation;
                        // only this one record reaches the file.
                        UtilityRecord utilityRecord = await utilities.GetUtilitiesAsync(null, CancellationToken.None).ConfigureAwait(false);
                        // The count goes first so the reader can size its array before reading the
                        // values.
                        writer.Write(utilityRecord.Utilities.Length);

                        for (int i = 0; i < utilityRecord.Utilities.Length; i++)
                        {
                            // Each double is narrowed to a float, so precision is lost; for
                            // example 0.1 reads back as about 0.100000001490116.
                            writer.Write(System.Convert.ToSingle(utilityRecord.Utilities[i]));
                        }

                        writer.Write(utilities.ContainsNoneParameter);

                        string serializedModel =
                            XmlSerializer<CompatibilityAttributeModel>.WriteToString(
                                new CompatibilityAttributeModel(utilities.Model), "");
                        byte[] serializedModelBytes = Encoding.UTF8.GetBytes(serializedModel);
                        // The byte count is written rather than the string length, because UTF-8
                        // can use several bytes per character; the reader passes this count to
                        // ReadBytes.
                        writer.Write(serializedModelBytes.Length);
                        writer.Write(serializedModelBytes);
                    }

                    trace.Finish();
                }
            }
            catch (Exception ex)
            {
                // Any failure, IO included, becomes a plain Exception; only the caught exception's
                // message is kept, and it is not attached as the inner exception.
                throw new Exception(string.Format("An error occurred writing the utility file.\n\nMore information: {0}",
                    ex.Message));
            }
        }

        /// <summary>
        /// XmlType makes this class serialize under the element name "AttributeModel".
        /// </summary>
        [XmlType("AttributeModel")]
        public class CompatibilityAttributeModel
        {
            /// <summary>
            /// XmlSerializer needs a parameterless constructor to rebuild the object from XML.
            /// </summary>
            public CompatibilityAttributeModel()
            {
            }

            public CompatibilityAttributeModel(IAttributeModel model)
            {
                this.Attributes = new Attribute[model.Count];
                this.Codings = new SerializableDictionary<int, AttributeCodingMethod>();
                
                for (int i = 0; i < model.Count; i++)
                {
                    this.Attributes[i] = new Attribute
                    {
                        Label = model[i].Label,
                        VariableType = model[i].VariableType,
                        RankOrder = model[i].RankOrder,
                        IsPrice = model[i].IsPrice,
                        Levels = new AttributeLevel[model[i].Count],
                    };

                    for (int j = 0; j < model[i].Count; j++)
                    {
                        this.Attributes[i].Levels[j] = new AttributeLevel
                        {
                            Label = model[i][j].Label,
                            Value = model[i][j].Value
                        };
                    }

                    // Codings are keyed by attribute position, and ToAttributeModel looks them up
                    // by the same index.
                    this.Codings[i] = model.AttributeCodingMethods[i];
                }

                this.Interactions = new AttributeInteraction[model.Interactions.Count];
                for (int i = 0; i < model.Interactions.Count; i++)
                {
                    Data.Conjoint.Attributes.Abstractions.AttributeInteraction interaction = model.Interactions[i];
                    this.Interactions[i] = new AttributeInteraction
                    {
                        Attribute1 = interaction.Attribute1,
                        Attribute2 = interaction.Attribute2
                    };
                }
            }

            /// <summary>
            /// Rebuilds the attributes in stored order, so each index, coding key and interaction
            /// reference still points at the same attribute as when it was written.
            /// </summary>
            internal AttributeModel ToAttributeModel()
            {
                AttributeModel model = new AttributeModel();

                for (int i = 0; i < this.Attributes.Count(); i++)
                {
                    var attribute = new Data.Conjoint.Attributes.Abstractions.Attribute
                    {
                        Label = this.Attributes[i].Label,
                        VariableType = this.Attributes[i].VariableType,
                        RankOrder = this.Attributes[i].RankOrder,
                        IsPrice = this.Attributes[i].IsPrice
                    };

                    for (int j = 0; j < this.Attributes[i].Levels.Count(); j++)
                    {
                        attribute.Add(new Data.Conjoint.Attributes.Abstractions.AttributeLevel(this.Attributes[i].Levels[j].Label,
                            this.Attributes[i].Levels[j].Value));
                    }

                    model.Add(attribute);
                    // This runs after model.Add, so index i refers to the attribute just added.
                    model.AttributeCodingMethods[i] = this.Codings[i];
                }

                // Interactions are restored only after every attribute exists, because they name
                // attributes by index.
                foreach (AttributeInteraction interaction in this.Interactions)
                {
                    model.Interactions.Add(new Data.Conjoint.Attributes.Abstractions.AttributeInteraction(
                        interaction.Attribute1, interaction.Attribute2));
                }

                return model;
            }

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

            public class AttributeInteraction
            {
                public int Attribute1 { get; set; }
                public int Attribute2 { get; set; }
            }
        }

        /// <summary>
        /// Loads the whole file eagerly; after construction the provider never touches the file
        /// again.
        /// </summary>
        public BinaryFileAggregateUtilitiesProvider(string fileName)
        {
            try
            {
                using (var trace = new TraceTimer(string.Format("Open {0}", fileName), false))
                {
                    // FileShare.Read lets other readers keep the file open while it is read here.
                    using (var reader = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)))
                    {
                        int utilityCount = reader.ReadInt32();
                        this.utilities = new double[utilityCount];
                        for (int i = 0; i < utilityCount; i++)
                        {
                            this.utilities[i] = reader.ReadSingle();
                        }

                        this.containsNone = reader.ReadBoolean();

                        int modelLength = reader.ReadInt32();
                        // At the end of the stream ReadBytes can return fewer bytes than
                        // requested; a truncated model then fails XML parsing and is reported by
                        // the general catch below.
                        byte[] serializedModelBytes = reader.ReadBytes(modelLength);
                        string serializedModel = Encoding.UTF8.GetString(serializedModelBytes);
                        CompatibilityAttributeModel compatibleModel =
                            XmlSerializer<CompatibilityAttributeModel>.ReadFromString(serializedModel, "");
                        this.model = compatibleModel.ToAttributeModel();
                    }

                    trace.Finish();
                }
            }
            catch (IOException ex)
            {
                // EndOfStreamException derives from IOException, so a file cut short before the
                // model also reaches this "could not be opened" message.
                throw new IOException(string.Format("The file '{0}' could not be opened.  It may be open in another application.", fileName), ex);
            }
            catch (Exception ex)
            {
                // Non-IO failures, such as malformed XML, are rewrapped with only their message.
                throw new Exception(string.Format("An error occurred reading the utility file.  The file may be corrupted.\n\nMore information: {0}", ex.Message));
            }
        }

        #region Interface Members (IUtilityProviderInfo)

        public string Name => "Binary Aggregate Utilities";
        public UtilityType UtilityType => UtilityType.Aggregate;
        /// <summary>
        /// Explicit implementation that forwards to the public property, so both interfaces report
        /// the same value.
        /// </summary>
        UtilityType IUtilityProvider.UtilityType => this.UtilityType;
        public bool SupportsFitStatistic => false;
        /// <summary>
        /// The filter accepts any extension, because the format has no fixed suffix.
        /// </summary>
        public string FileFilter => "Binary utility files (*.*)|*.*";

        #endregion

        #region Interface Members (IUtilityProvider)

        /// <summary>
        /// Aggregate data is exposed as one respondent.
        /// </summary>
        public int RespondentCount => 1;

        public int UtilityCount
        {
            get { return this.utilities.Length; }
        }

        /// <summary>
        /// new string[1] yields one id whose value is null, which matches the null id CreateAsync
        /// uses when it asks for a record.
        /// </summary>
        public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken) => 
            Task.FromResult((IEnumerable<string>)new string[1]);

        /// <summary>
        /// Any id is accepted and echoed back. Utilities is the provider's own array, not a copy,
        /// so writes by a caller change what later calls return.
        /// </summary>
        public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken) =>
            Task.FromResult(new UtilityRecord
            {
                ID = id,
                Utilities = this.utilities
            });

        public IAttributeModel Model
        {
            get { return this.model; }
        }

        public bool ContainsNoneParameter
        {
            get { return containsNone; }
        }

        #endregion
    }
}
