/*
 * Serves in-memory utilities by respondent id through the provider interface, using a fixed model
 * of a three-level text Brand and a two-level Price coded linearly. Tests build it from a
 * dictionary, pass it to writers or rescalers, and use CreateModel alone wherever only the model
 * is needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core;
using Attribute = BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute;

namespace BRASATEC.Shared.Tests
{
    /// <summary>
    /// Test data: a two-attribute model (3 part-worth levels, one linear price) with utilities
    /// held in memory by respondent id.
    /// </summary>
    internal class MemoryUtilities : IConjointUtilityProvider
    {
        private readonly Dictionary<string, double[]> _utilities;

        public MemoryUtilities(Dictionary<string, double[]> utilities, bool none)
        {
            _utilities = utilities;
            ContainsNoneParameter = none;
            // Each instance builds its own model, so changes a test makes to one model do not
            // reach another.
            Model = CreateModel();
        }

        /// <summary>
        /// Brand takes three part-worths and linear Price one slope, so a record has 4 utilities,
        /// or 5 with a None parameter.
        /// </summary>
        public static AttributeModel CreateModel()
        {
            var model = new AttributeModel();
            var brand = new Attribute("Brand", AttributeRankOrder.NotRanked, true, VariableType.Text);
            brand.Add(new AttributeLevel("A", 1));
            brand.Add(new AttributeLevel("B", 2));
            brand.Add(new AttributeLevel("C", 3));
            var price = new Attribute("Price", AttributeRankOrder.NotRanked, true, VariableType.Numeric) { IsPrice = true };
            price.Add(new AttributeLevel("$10", 10));
            price.Add(new AttributeLevel("$20", 20));
            model.Add(brand);
            model.Add(price);
            model.AttributeCodingMethods[1] = AttributeCodingMethod.Numerical_Linear;
            return model;
        }

        /// <summary>
        /// Returns a unique path only; no file is created until a writer uses it.
        /// </summary>
        public static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), "brasatec-" + Guid.NewGuid().ToString("N") + ".bin");
        }

        public IAttributeModel Model { get; }
        public bool ContainsNoneParameter { get; }
        public UtilityType UtilityType => UtilityType.Individual;
        /// <summary>
        /// Taken from the first respondent's array, so the dictionary must not be empty, and all
        /// arrays are expected to share that length.
        /// </summary>
        public int UtilityCount => _utilities.Values.First().Length;
        public int RespondentCount => _utilities.Count;

        public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult<IEnumerable<string>>(_utilities.Keys.ToArray());
        }

        public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null id falls back to the first respondent, which is how aggregate (single-record)
            // reads are served. Fit is fixed at 0.5.
            return Task.FromResult(new UtilityRecord { ID = id, Fit = 0.5, Utilities = _utilities[id ?? _utilities.Keys.First()] });
        }
    }
}
