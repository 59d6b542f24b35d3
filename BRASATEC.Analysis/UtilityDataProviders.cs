using System;
using System.Collections.Generic;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis
{
    /// <summary>
    /// One utility run of an exercise, as the simulator opens, reads and disposes it. It is a
    /// conjoint utility provider, so the simulation engine reads it directly.
    /// </summary>
    public interface IUtilityDataProvider : IConjointUtilityProvider, IDisposable
    {
    }

    /// <summary>
    /// A utility run that carries its attributes in the older model (codings, levels and
    /// interactions as the utilities are laid out).
    /// </summary>
    public interface IUtilityAttributeModelProvider : IUtilityDataProvider
    {
        IAttributeModel GetAttributeModel();
    }

    /// <summary>
    /// Individual-level utilities: one utility vector for each respondent id.
    /// </summary>
    public interface IIndividualUtilities : IUtilityAttributeModelProvider
    {
        IEnumerable<string> RespondentIDs { get; }

        /// <summary>
        /// The respondent's utilities and fit, or null for an unknown id.
        /// </summary>
        UtilityRecord GetRespondent(string id);
    }

    /// <summary>
    /// Aggregate utilities: one utility vector for the whole sample.
    /// </summary>
    public interface IAggregateUtilities : IUtilityAttributeModelProvider
    {
        double[] Utilities { get; }
    }
}
