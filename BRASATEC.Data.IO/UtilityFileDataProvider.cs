/*
 * Writes a utility run to a binary file and opens one back, choosing the aggregate or the
 * individual binary provider by the utility type. Open wraps that provider in a private Run
 * subclass. The subclass exposes both the provider's attribute model and an older model converted
 * from it, and passes counts, respondent ids and utility lookups straight through. The individual
 * and aggregate subclasses add synchronous accessors that block on the provider's asynchronous
 * calls, as Create also does for the write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Utilities.Providers.Aggregate.Binary;
using BRASATEC.Analysis.Utilities.Providers.Individual.Binary;
using BRASATEC.Data.Conjoint;
using NewModel = BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Data.IO
{
    /// <summary>
    /// A utility run kept as a binary utilities file (the formats of 008 and 009), as a project
    /// file stores its runs: written from any run, opened as individual or aggregate utilities.
    /// </summary>
    public static class UtilityFileDataProvider
    {
        /// <summary>
        /// Blocks until the asynchronous write finishes; any utility type other than Aggregate is
        /// written in the individual format.
        /// </summary>
        public static void Create(string file, IUtilityDataProvider run)
        {
            if (run.UtilityType == UtilityType.Aggregate)
            {
                BinaryFileAggregateUtilitiesProvider.CreateAsync(file, run).GetAwaiter().GetResult();
            }
            else
            {
                BinaryFileIndividualUtilitiesProvider.CreateAsync(file, run).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Only Aggregate selects the aggregate reader and every other type opens as individual
        /// utilities; the returned wrapper disposes the provider in its own Dispose.
        /// </summary>
        public static IUtilityAttributeModelProvider Open(string file, UtilityType type)
        {
            if (type == UtilityType.Aggregate)
            {
                return new AggregateUtilities(new BinaryFileAggregateUtilitiesProvider(file));
            }

            return new IndividualUtilities(new BinaryFileIndividualUtilitiesProvider(file));
        }

        /// <summary>
        /// Shared wrapper for both kinds: it holds the provider and forwards its members, adding
        /// only the older model view and disposal.
        /// </summary>
        private abstract class Run : IUtilityAttributeModelProvider
        {
            protected readonly IConjointUtilityProvider Inner;
            private readonly AttributeModel model;

            protected Run(IConjointUtilityProvider inner)
            {
                Inner = inner;
                // The conversion runs once, at construction, and GetAttributeModel hands back that
                // same converted object on every call.
                model = AttributeModelConversion.ToOlderModel(inner.Model);
            }

            public IAttributeModel GetAttributeModel() => model;

            public NewModel.IAttributeModel Model => Inner.Model;

            public bool ContainsNoneParameter => Inner.ContainsNoneParameter;

            public UtilityType UtilityType => Inner.UtilityType;

            public int UtilityCount => Inner.UtilityCount;

            public int RespondentCount => Inner.RespondentCount;

            public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken) => Inner.GetRespondentIdsAsync(cancellationToken);

            public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken = default(CancellationToken)) => Inner.GetUtilitiesAsync(id, cancellationToken);

            /// <summary>
            /// The provider is disposed only when it implements IDisposable; otherwise nothing
            /// happens.
            /// </summary>
            public void Dispose()
            {
                (Inner as System.IDisposable)?.Dispose();
            }
        }

        private class IndividualUtilities : Run, IIndividualUtilities
        {
            public IndividualUtilities(IConjointUtilityProvider inner) : base(inner)
            {
            }

            /// <summary>
            /// Each read blocks on a new call to the provider, so the ids are fetched again every
            /// time.
            /// </summary>
            public IEnumerable<string> RespondentIDs => Inner.GetRespondentIdsAsync(CancellationToken.None).GetAwaiter().GetResult();

            /// <summary>
            /// An id not among the respondent ids returns null without asking the provider for
            /// utilities; checking membership enumerates every id on each call.
            /// </summary>
            public UtilityRecord GetRespondent(string id) => RespondentIDs.Contains(id) ? Inner.GetUtilitiesAsync(id, CancellationToken.None).GetAwaiter().GetResult() : null;
        }

        private class AggregateUtilities : Run, IAggregateUtilities
        {
            public AggregateUtilities(IConjointUtilityProvider inner) : base(inner)
            {
            }

            /// <summary>
            /// Blocks on the provider's record for a null id and returns that record's Utilities
            /// array.
            /// </summary>
            public double[] Utilities => Inner.GetUtilitiesAsync(null, CancellationToken.None).GetAwaiter().GetResult().Utilities;
        }
    }
}
